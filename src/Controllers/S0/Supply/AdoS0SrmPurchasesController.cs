/*
 * Serves supplier purchase-price records over HTTP, with paged filtered listing, lookup by id,
 * create, update and delete. Create and update first check the date range and then confirm that
 * the referenced item and supplier rows exist, before copying the request onto the entity. Each
 * endpoint that returns rows passes them through ApplyItemAndSupplierDisplayAsync, which fills
 * display-only fields from the item master. The three repositories are shared by all endpoints,
 * and the item repository serves both keyword search and display enrichment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Supply;
using Admin.NET.Plugin.DradaVo.Dto.S0.Supply;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Admin.NET.Core;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Supply;

[ApiController]
[Route("api/s0/supply/srm-purchases")]
[NonUnify]
public class AdoS0SrmPurchasesController : ControllerBase
{
    /// <summary>
    /// The main repository holds purchase rows; the item and supplier repositories are only read,
    /// for reference checks, keyword matching and display fields.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0SrmPurchase> _rep;
    private readonly SqlSugarRepository<AdoS0ItemMaster> _itemRep;
    private readonly SqlSugarRepository<AdoS0SuppMaster> _suppRep;
    public AdoS0SrmPurchasesController(SqlSugarRepository<AdoS0SrmPurchase> rep, SqlSugarRepository<AdoS0ItemMaster> itemRep, SqlSugarRepository<AdoS0SuppMaster> suppRep) { _rep = rep; _itemRep = itemRep; _suppRep = suppRep; }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0SrmPurchaseQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        var baseQuery = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.SupplierType), x => x.SupplierType != null && x.SupplierType.Contains(q.SupplierType!))
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.SupplierName), x => x.SupplierName != null && x.SupplierName.Contains(q.SupplierName!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.SupplierNumber), x => x.SupplierNumber != null && x.SupplierNumber.Contains(q.SupplierNumber!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.CurrencyType), x => x.CurrencyType != null && x.CurrencyType.Contains(q.CurrencyType!));

        // The keyword search makes two queries: it first collects ids of item-master rows whose
        // number or descriptions match, then ORs those ids with text matches on the purchase row's
        // own name and supplier columns.
        if (!string.IsNullOrWhiteSpace(q.Keyword))
        {
            var kw = q.Keyword;
            var itemIds = await _itemRep.AsQueryable()
                .Where(it => it.ItemNum.Contains(kw!) || it.Descr.Contains(kw!) || (it.Descr1 != null && it.Descr1.Contains(kw!)))
                .Select(it => it.Id)
                .ToListAsync();
            baseQuery = baseQuery.Where(x =>
                (x.IcitemName != null && x.IcitemName.Contains(kw!)) ||
                (x.SupplierName != null && x.SupplierName.Contains(kw!)) ||
                (x.SupplierNumber != null && x.SupplierNumber.Contains(kw!)) ||
                (itemIds.Count > 0 && itemIds.Contains(x.IcitemId)));
        }

        // The total is counted on the filtered query before ordering and paging, so it covers
        // every match and not just this page.
        var total = await baseQuery.CountAsync();
        // Newest first, then a window of PageSize rows; for example page 3 with size 20 skips 40
        // rows and takes the next 20.
        var list = await baseQuery.OrderByDescending(x => x.CreateTime).Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
        await ApplyItemAndSupplierDisplayAsync(list);
        return Ok(new { total, page = q.Page, pageSize = q.PageSize, list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        // A missing id gives 404 rather than an empty body.
        if (item == null) return NotFound();
        await ApplyItemAndSupplierDisplayAsync(new List<AdoS0SrmPurchase> { item });
        return Ok(item);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0SrmPurchaseUpsertDto dto)
    {
        // Date order is checked before any database work, so a bad range is rejected without
        // querying the references.
        var dateErr = ValidateDateRange(dto.EffectiveDate, dto.ExpiringDate);
        if (dateErr != null) return AdoS0ApiErrors.InvalidRequest(dateErr);
        var refErr = await ValidateReferencesAsync(dto.IcitemId, dto.SupplierId);
        if (refErr != null) return refErr;
        var now = DateTime.Now;
        // isNew makes the mapper set the creation user and time and leave UpdateTime empty.
        var entity = MapDtoToEntity(dto, new AdoS0SrmPurchase(), now, isNew: true);
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        await ApplyItemAndSupplierDisplayAsync(new List<AdoS0SrmPurchase> { entity });
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0SrmPurchaseUpsertDto dto)
    {
        // The row is loaded first, so an unknown id returns 404 even when the body would also fail
        // validation.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        var dateErr = ValidateDateRange(dto.EffectiveDate, dto.ExpiringDate);
        if (dateErr != null) return AdoS0ApiErrors.InvalidRequest(dateErr);
        var refErr = await ValidateReferencesAsync(dto.IcitemId, dto.SupplierId);
        if (refErr != null) return refErr;
        var now = DateTime.Now;
        // The mapper changes the loaded entity in place; CreateUser and CreateTime keep their
        // stored values on update.
        MapDtoToEntity(dto, entity, now, isNew: false);
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        await ApplyItemAndSupplierDisplayAsync(new List<AdoS0SrmPurchase> { entity });
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null) return NotFound();
        await _rep.DeleteAsync(item);
        return Ok(new { message = "删除成功" });
    }

    private static string? ValidateDateRange(DateTime? effective, DateTime? expiring)
    {
        // Only the calendar dates are compared, so times of day are ignored; effective 10th 18:00
        // against expiring 10th 09:00 passes. If either date is null, the check is skipped.
        if (effective.HasValue && expiring.HasValue && effective.Value.Date > expiring.Value.Date)
            return "生效日期不能晚于失效日期";
        return null;
    }

    private async Task<IActionResult?> ValidateReferencesAsync(long icitemId, long supplierId)
    {
        // The item is checked before the supplier, so when both ids are invalid only the material
        // error is returned.
        if (!await _itemRep.IsAnyAsync(x => x.Id == icitemId))
            return AdoS0ApiErrors.InvalidReference(AdoS0ErrorCodes.MaterialReferenceInvalid, "物料主数据引用无效");
        if (!await _suppRep.IsAnyAsync(x => x.Id == supplierId))
            return AdoS0ApiErrors.InvalidReference(AdoS0ErrorCodes.InvalidReference, "供应商主数据引用无效");
        return null;
    }

    /// <summary>
    /// Every business field is overwritten from the request, including null values, so an update
    /// replaces the whole record rather than merging it.
    /// </summary>
    private static AdoS0SrmPurchase MapDtoToEntity(AdoS0SrmPurchaseUpsertDto dto, AdoS0SrmPurchase entity, DateTime now, bool isNew)
    {
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode;
        entity.IcitemId = dto.IcitemId;
        entity.IcitemName = dto.IcitemName;
        entity.SupplierType = dto.SupplierType;
        entity.IsActive = dto.IsActive;
        entity.SupplierId = dto.SupplierId;
        entity.SupplierName = dto.SupplierName;
        entity.SupplierNumber = dto.SupplierNumber;
        entity.OrderPrice = dto.OrderPrice;
        entity.CurrencyType = dto.CurrencyType;
        entity.Taxrate = dto.Taxrate;
        entity.Tariff = dto.Tariff;
        entity.Freight = dto.Freight;
        entity.PriceTerms = dto.PriceTerms;
        entity.EffectiveDate = dto.EffectiveDate;
        entity.ExpiringDate = dto.ExpiringDate;
        entity.QuotaRate = dto.QuotaRate;
        entity.LeadTime = dto.LeadTime;
        entity.QtyMin = dto.QtyMin;
        entity.PackagingQty = dto.PackagingQty;
        entity.OrderRectorName = dto.OrderRectorName;
        entity.OrderRectorNum = dto.OrderRectorNum;
        entity.IsRequireGoods = dto.IsRequireGoods;
        if (isNew)
        {
            entity.CreateUser = dto.CreateUser;
            entity.CreateTime = now;
            entity.UpdateUser = dto.UpdateUser;
            entity.UpdateTime = null;
        }
        else
        {
            entity.UpdateUser = dto.UpdateUser;
            entity.UpdateTime = now;
        }
        return entity;
    }

    private async Task ApplyItemAndSupplierDisplayAsync(List<AdoS0SrmPurchase> rows)
    {
        if (rows.Count == 0) return;
        // Ids of zero or less are never looked up. All distinct remaining ids are fetched in one
        // query instead of one query per row.
        var itemIds = rows.Select(x => x.IcitemId).Where(id => id > 0).Distinct().ToList();
        var items = itemIds.Count == 0
            ? new List<AdoS0ItemMaster>()
            : await _itemRep.AsQueryable().Where(it => itemIds.Contains(it.Id)).ToListAsync();

        foreach (var sp in rows)
        {
            // A row whose item is not found gets null code, model and unit, and the fixed default
            // type label.
            var it = items.Find(i => i.Id == sp.IcitemId);
            sp.MaterialCode = it?.ItemNum;
            sp.Model = it?.Descr1;
            sp.Unit = it?.UM;
            sp.ItemTypeLabel = string.IsNullOrWhiteSpace(it?.ItemType) ? "原材料" : it!.ItemType;
            // The combined fields are simple concatenations with no separator; code "A100" and
            // name "Bolt" give "A100Bolt", and a missing part counts as empty.
            sp.Icitem = (sp.MaterialCode ?? "") + (sp.IcitemName ?? "");
            sp.Supplier = (sp.SupplierName ?? "") + (sp.SupplierNumber ?? "");
        }
    }
}
