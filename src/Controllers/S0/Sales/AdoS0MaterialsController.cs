/*
 * Serves CRUD HTTP endpoints for material master rows kept in a SqlSugar repository of
 * AdoS0ItemMaster. The list endpoint builds a filtered query, counts it, then pages it
 * newest-first. Create and update both reject an item number already used in the same company and
 * factory, copy the request DTO field by field, then settle Status through ResolveStatus. The
 * enable toggle writes IsActive and Status together, and both read endpoints fill LocationDescr
 * before responding.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Sales;

/// <summary>S0 物料主档 — /api/s0/sales/materials</summary>
[ApiController]
[Route("api/s0/sales/materials")]
[NonUnify]
public class AdoS0MaterialsController : ControllerBase
{
    /// <summary>
    /// Repository for the material table; every endpoint here reads and writes through it.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0ItemMaster> _rep;

    public AdoS0MaterialsController(SqlSugarRepository<AdoS0ItemMaster> rep) => _rep = rep;

    /// <summary>
    /// Returns total, page, pageSize and items, where total is the count of every row matching the
    /// filters and items is one page of them.
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ItemMasterQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Each WhereIF adds its predicate only when that query field is supplied, and the added
        // predicates combine with AND. Contains fields match substrings and the rest match
        // exactly. The nullable Descr1 and Location columns are null-checked first. Keyword
        // matches when either ItemNum or Descr contains it.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode!)
            .WhereIF(!string.IsNullOrWhiteSpace(q.ItemNum), x => x.ItemNum.Contains(q.ItemNum!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Descr), x => x.Descr.Contains(q.Descr!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Descr1), x => x.Descr1 != null && x.Descr1.Contains(q.Descr1!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.ItemType), x => x.ItemType == q.ItemType!)
            .WhereIF(!string.IsNullOrWhiteSpace(q.PurMfg), x => x.PurMfg == q.PurMfg!)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Location), x => x.Location != null && x.Location.Contains(q.Location!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Status), x => x.Status == q.Status!)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(q.IsConfirm.HasValue, x => x.IsConfirm == q.IsConfirm!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.ItemNum.Contains(q.Keyword!) || x.Descr.Contains(q.Keyword!));

        // Counted before Skip/Take so total covers all matches, not just this page.
        var total = await query.CountAsync();
        // Newest materials come first; with Page 3 and PageSize 20 the skip is (3-1)*20 = 40 rows.
        var items = await query
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // Only this page's rows are formatted; with no master description passed, LocationDescr
        // becomes the trimmed Location (" A01 " gives "A01"), or an empty string when Location is
        // null or blank.
        foreach (var row in items)
            row.LocationDescr = FormatLocationDescr(row.Location, null);

        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var m = await _rep.GetByIdAsync(id);
        // A missing id gives 404; otherwise LocationDescr is filled the same way as in the list.
        if (m == null)
            return NotFound();
        m.LocationDescr = FormatLocationDescr(m.Location, null);
        return Ok(m);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ItemMasterUpsertDto dto)
    {
        // ItemNum must be unique within one CompanyRefId and FactoryRefId pair, so the same number
        // under another factory is accepted; a hit returns a MaterialCodeExists conflict and
        // nothing is inserted.
        var dup = await _rep.IsAnyAsync(x =>
            x.CompanyRefId == dto.CompanyRefId && x.FactoryRefId == dto.FactoryRefId
            && x.ItemNum == dto.ItemNum);
        if (dup)
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.MaterialCodeExists, "物料编码已存在");

        // CreateTime takes the server clock, while UpdateTime stays null until the first update.
        var entity = MapDtoToNewEntity(dto, DateTime.Now);
        // Set after mapping because MapDtoToNewEntity does not copy Status.
        entity.Status = ResolveStatus(dto);
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ItemMasterUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();

        // The x.Id != id term excludes the row being edited, so saving a material with an
        // unchanged item number does not conflict with itself.
        var dup = await _rep.IsAnyAsync(x =>
            x.Id != id && x.CompanyRefId == dto.CompanyRefId && x.FactoryRefId == dto.FactoryRefId
            && x.ItemNum == dto.ItemNum);
        if (dup)
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.MaterialCodeExists, "物料编码已存在");

        // ApplyDtoToEntity leaves CreateUser and CreateTime untouched, so the original creation
        // data survives; UpdateTime is stamped here instead.
        ApplyDtoToEntity(entity, dto);
        entity.Status = ResolveStatus(dto);
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleActiveAsync(long id, [FromBody] AdoS0ItemMasterToggleActiveDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();
        // Both fields come from the same flag, so the toggle replaces any Status given explicitly
        // on create or update.
        entity.IsActive = dto.IsActive;
        entity.Status = AdoS0SalesRules.ForbidStatusFromIsEnabled(dto.IsActive);
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first lets an unknown id answer 404 instead of reporting a deletion that did not
        // happen.
        var m = await _rep.GetByIdAsync(id);
        if (m == null)
            return NotFound();
        await _rep.DeleteAsync(m);
        return Ok(new { message = "删除成功" });
    }

    /// <summary>
    /// A non-blank Status in the request is used exactly as sent; otherwise it is derived from
    /// IsActive by the same rule the toggle endpoint uses.
    /// </summary>
    private static string ResolveStatus(AdoS0ItemMasterUpsertDto dto)
    {
        if (!string.IsNullOrWhiteSpace(dto.Status))
            return dto.Status!;
        return AdoS0SalesRules.ForbidStatusFromIsEnabled(dto.IsActive);
    }

    /// <summary>
    /// Joins a trimmed location and a trimmed master description with one space, falling back to
    /// whichever is non-empty: (" A01 ", "Shelf") gives "A01 Shelf", (null, " Shelf ") gives
    /// "Shelf", and (null, null) gives an empty string.
    /// </summary>
    private static string FormatLocationDescr(string? location, string? locationMasterDescr)
    {
        var loc = location?.Trim();
        var mdesc = locationMasterDescr?.Trim();
        if (string.IsNullOrEmpty(loc))
            return mdesc ?? string.Empty;
        if (string.IsNullOrEmpty(mdesc))
            return loc;
        return $"{loc} {mdesc}".Trim();
    }

    /// <summary>
    /// Status is not set here and is assigned by the caller; CreateUser and UpdateUser come from
    /// the request body.
    /// </summary>
    private static AdoS0ItemMaster MapDtoToNewEntity(AdoS0ItemMasterUpsertDto dto, DateTime now) => new()
    {
        CompanyRefId = dto.CompanyRefId,
        FactoryRefId = dto.FactoryRefId,
        DomainCode = dto.DomainCode,
        ItemNum = dto.ItemNum,
        Descr = dto.Descr,
        Descr1 = dto.Descr1,
        PkgCode = dto.PkgCode,
        UM = dto.UM,
        PurMfg = dto.PurMfg,
        Drawing = dto.Drawing,
        ItemType = dto.ItemType,
        Location = dto.Location,
        DefaultShelf = dto.DefaultShelf,
        KeyItem = dto.KeyItem,
        NetWeight = dto.NetWeight,
        NetWeightUM = dto.NetWeightUM,
        Inspect = dto.Inspect,
        PurLT = dto.PurLT,
        InsLT = dto.InsLT,
        MfgLT = dto.MfgLT,
        Length = dto.Length,
        Size = dto.Size,
        SizeUM = dto.SizeUM,
        IssuePolicy = dto.IssuePolicy,
        MfgMttr = dto.MfgMttr,
        LocationType = dto.LocationType,
        CommodityCode = dto.CommodityCode,
        Rev = dto.Rev,
        MaxOrd = dto.MaxOrd,
        MinOrd = dto.MinOrd,
        OrdMult = dto.OrdMult,
        MinOrdSales = dto.MinOrdSales,
        AutoLotNums = dto.AutoLotNums,
        Install = dto.Install,
        SafetyStk = dto.SafetyStk,
        DaysBetweenPM = dto.DaysBetweenPM,
        ExpireAlarmDay = dto.ExpireAlarmDay,
        StockTurnOver = dto.StockTurnOver,
        LotSerialControl = dto.LotSerialControl,
        AllocateSingleLot = dto.AllocateSingleLot,
        Planner = dto.Planner,
        TraceDetail = dto.TraceDetail,
        IsMainMas = dto.IsMainMas,
        Remark = dto.Remark,
        EMTType = dto.EMTType,
        OwnerApplication = dto.OwnerApplication,
        BOMDesign = dto.BOMDesign,
        RoutingDes = dto.RoutingDes,
        IsActive = dto.IsActive,
        IsConfirm = dto.IsConfirm,
        CreateUser = dto.CreateUser,
        CreateTime = now,
        UpdateUser = dto.UpdateUser,
        UpdateTime = null
    };

    /// <summary>
    /// Copies the same editable fields as MapDtoToNewEntity onto a loaded entity but skips the
    /// creation fields; Status and UpdateTime are left for the caller.
    /// </summary>
    private static void ApplyDtoToEntity(AdoS0ItemMaster entity, AdoS0ItemMasterUpsertDto dto)
    {
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode;
        entity.ItemNum = dto.ItemNum;
        entity.Descr = dto.Descr;
        entity.Descr1 = dto.Descr1;
        entity.PkgCode = dto.PkgCode;
        entity.UM = dto.UM;
        entity.PurMfg = dto.PurMfg;
        entity.Drawing = dto.Drawing;
        entity.ItemType = dto.ItemType;
        entity.Location = dto.Location;
        entity.DefaultShelf = dto.DefaultShelf;
        entity.KeyItem = dto.KeyItem;
        entity.NetWeight = dto.NetWeight;
        entity.NetWeightUM = dto.NetWeightUM;
        entity.Inspect = dto.Inspect;
        entity.PurLT = dto.PurLT;
        entity.InsLT = dto.InsLT;
        entity.MfgLT = dto.MfgLT;
        entity.Length = dto.Length;
        entity.Size = dto.Size;
        entity.SizeUM = dto.SizeUM;
        entity.IssuePolicy = dto.IssuePolicy;
        entity.MfgMttr = dto.MfgMttr;
        entity.LocationType = dto.LocationType;
        entity.CommodityCode = dto.CommodityCode;
        entity.Rev = dto.Rev;
        entity.MaxOrd = dto.MaxOrd;
        entity.MinOrd = dto.MinOrd;
        entity.OrdMult = dto.OrdMult;
        entity.MinOrdSales = dto.MinOrdSales;
        entity.AutoLotNums = dto.AutoLotNums;
        entity.Install = dto.Install;
        entity.SafetyStk = dto.SafetyStk;
        entity.DaysBetweenPM = dto.DaysBetweenPM;
        entity.ExpireAlarmDay = dto.ExpireAlarmDay;
        entity.StockTurnOver = dto.StockTurnOver;
        entity.LotSerialControl = dto.LotSerialControl;
        entity.AllocateSingleLot = dto.AllocateSingleLot;
        entity.Planner = dto.Planner;
        entity.TraceDetail = dto.TraceDetail;
        entity.IsMainMas = dto.IsMainMas;
        entity.Remark = dto.Remark;
        entity.EMTType = dto.EMTType;
        entity.OwnerApplication = dto.OwnerApplication;
        entity.BOMDesign = dto.BOMDesign;
        entity.RoutingDes = dto.RoutingDes;
        entity.IsActive = dto.IsActive;
        entity.IsConfirm = dto.IsConfirm;
        entity.UpdateUser = dto.UpdateUser;
    }
}
