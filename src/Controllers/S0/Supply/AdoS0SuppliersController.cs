/*
 * Serves REST endpoints for supplier master records: a paged and filtered listing, fetch by id,
 * create, full update, an active-flag toggle and delete. The list and single-item reads enrich
 * each returned entity in place. ApplyLocationNamesAsync adds a location display name from one
 * batched location lookup, and FormatApDay adds readable text for the four AP day codes. Create
 * and update both return a conflict when the supplier code is already used in the same factory.
 * Every write stamps CreateTime or UpdateTime from local server time.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Supply;
using Admin.NET.Plugin.DradaVo.Entity.S0.Supply;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Supply;

/// <summary>
/// 供应商资料控制器（Supper 卡机数据）
/// </summary>
[ApiController]
[Route("api/s0/supply/suppliers")]
[NonUnify]
public class AdoS0SuppliersController : ControllerBase
{
    /// <summary>
    /// Supplier master repository; every endpoint reads or writes through it.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0SuppMaster> _rep;
    /// <summary>
    /// Location master repository, only read to resolve supplier location display names.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0LocationMaster> _locRep;

    public AdoS0SuppliersController(
        SqlSugarRepository<AdoS0SuppMaster> rep,
        SqlSugarRepository<AdoS0LocationMaster> locRep)
    {
        _rep = rep;
        _locRep = locRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0SuppMasterQueryDto q)
    {
        // 分页边界约束（单次响应上限 200）
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);

        // Each WhereIF adds its predicate only when that parameter is supplied. Text filters are
        // substring matches with null guards on optional columns, while the ids, TaxIn and
        // IsActive must match exactly. Keyword matches either the supplier code or SortName.
        var baseQuery = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Supp), x => x.Supp.Contains(q.Supp!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.SortName), x => x.SortName != null && x.SortName.Contains(q.SortName!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.CrTerms), x => x.CrTerms != null && x.CrTerms.Contains(q.CrTerms!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Curr), x => x.Curr != null && x.Curr.Contains(q.Curr!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Type), x => x.Type != null && x.Type.Contains(q.Type!))
            .WhereIF(q.TaxIn.HasValue, x => x.TaxIn == q.TaxIn!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.TaxClass), x => x.TaxClass != null && x.TaxClass.Contains(q.TaxClass!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.PurContact), x => x.PurContact != null && x.PurContact.Contains(q.PurContact!))
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.Supp.Contains(q.Keyword!) ||
                (x.SortName != null && x.SortName.Contains(q.Keyword!)));

        // Counts the whole filtered set before paging, so Total reflects all matches and not just
        // this page.
        var total = await baseQuery.CountAsync();

        // Sorts newest first by CreateTime, and Skip treats Page as 1-based: Page 3 with PageSize
        // 20 skips 40 rows and returns rows 41 to 60.
        var list = await baseQuery
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // Enrichment runs after paging, so the location lookup covers only the suppliers on this
        // page.
        await ApplyLocationNamesAsync(list);
        foreach (var s in list)
        {
            s.APStartDay1Text = FormatApDay(s.APStartDay1);
            s.APEndDay1Text = FormatApDay(s.APEndDay1);
            s.APStartDay2Text = FormatApDay(s.APStartDay2);
            s.APEndDay2Text = FormatApDay(s.APEndDay2);
        }

        return Ok(new
        {
            Total = total,
            Page = q.Page,
            PageSize = q.PageSize,
            Items = list
        });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null)
        {
            return NotFound();
        }

        // Wraps the single item in a list so it can reuse the batch helper.
        await ApplyLocationNamesAsync(new List<AdoS0SuppMaster> { item });
        item.APStartDay1Text = FormatApDay(item.APStartDay1);
        item.APEndDay1Text = FormatApDay(item.APEndDay1);
        item.APStartDay2Text = FormatApDay(item.APStartDay2);
        item.APEndDay2Text = FormatApDay(item.APEndDay2);
        return Ok(item);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0SuppMasterUpsertDto dto)
    {
        // 唯一性：工厂 + 供应商编码（Supper PK）
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.Supp == dto.Supp))
        {
            // The check looks only at factory and supplier code, so the same code may exist under
            // a different factory.
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.SupplierCodeExists, "供应商编码已存在");
        }

        // CreateTime uses local server time, and UpdateTime stays null until the first update.
        var now = DateTime.Now;
        var entity = new AdoS0SuppMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode,
            Supp = dto.Supp,
            SortName = dto.SortName,
            PurContact = dto.PurContact,
            CrTerms = dto.CrTerms,
            Curr = dto.Curr,
            Type = dto.Type,
            TaxIn = dto.TaxIn,
            TaxClass = dto.TaxClass,
            APStartDay1 = dto.APStartDay1,
            APEndDay1 = dto.APEndDay1,
            APStartDay2 = dto.APStartDay2,
            APEndDay2 = dto.APEndDay2,
            Remark = dto.Remark,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = null
        };

        // The response is the entity built from the DTO plus whatever the insert sets on it.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0SuppMasterUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // 唯一性：工厂 + 供应商编码（排除自身）
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.Supp == dto.Supp))
        {
            // Excluding the record's own id lets an update keep its current code without tripping
            // the check.
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.SupplierCodeExists, "供应商编码已存在");
        }

        // Every editable field is overwritten from the DTO, so optional values the client leaves
        // out become null. CreateUser and CreateTime keep their stored values.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode;
        entity.Supp = dto.Supp;
        entity.SortName = dto.SortName;
        entity.PurContact = dto.PurContact;
        entity.CrTerms = dto.CrTerms;
        entity.Curr = dto.Curr;
        entity.Type = dto.Type;
        entity.TaxIn = dto.TaxIn;
        entity.TaxClass = dto.TaxClass;
        entity.APStartDay1 = dto.APStartDay1;
        entity.APEndDay1 = dto.APEndDay1;
        entity.APStartDay2 = dto.APStartDay2;
        entity.APEndDay2 = dto.APEndDay2;
        entity.Remark = dto.Remark;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleActiveAsync(long id, [FromBody] AdoS0SuppMasterToggleActiveDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // Only the active flag and UpdateTime change here; UpdateUser keeps its previous value.
        entity.IsActive = dto.IsActive;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();

        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The entity is loaded first so that a missing id returns 404.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        await _rep.DeleteAsync(entity);
        return Ok(new { Message = "删除成功" });
    }

    /// <summary>批量拼装 Locate 库位名称</summary>
    private async Task ApplyLocationNamesAsync(List<AdoS0SuppMaster> suppliers)
    {
        // An empty list returns without touching the database.
        if (suppliers.Count == 0)
        {
            return;
        }

        // Blank domain codes are dropped, and the distinct set drives a single IN query instead of
        // one lookup per supplier.
        var domainCodes = suppliers
            .Select(s => s.DomainCode)
            .Where(d => !string.IsNullOrWhiteSpace(d))
            .Distinct()
            .ToList();

        // With no usable domain code nothing can match, so each supplier falls back to its trimmed
        // PurContact and the query is skipped.
        if (domainCodes.Count == 0)
        {
            foreach (var s in suppliers)
            {
                s.LocationName = (s.PurContact ?? "").Trim();
            }

            return;
        }

        var locations = await _locRep.AsQueryable()
            .Where(l => domainCodes.Contains(l.DomainCode))
            .ToListAsync();

        foreach (var s in suppliers)
        {
            // A supplier without a domain code or PurContact cannot be matched, so it shows its
            // trimmed PurContact, or an empty string when that is null.
            if (string.IsNullOrWhiteSpace(s.DomainCode) || string.IsNullOrWhiteSpace(s.PurContact))
            {
                s.LocationName = (s.PurContact ?? "").Trim();
                continue;
            }

            // Matching runs in memory and ignores case for both the domain code and the location
            // code. PurContact holds the location code being looked up. When nothing matches, loc
            // is null and FormatLocationDisplay falls back to PurContact.
            var loc = locations.Find(l =>
                string.Equals(l.DomainCode, s.DomainCode, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(l.Location, s.PurContact, StringComparison.OrdinalIgnoreCase));
            s.LocationName = FormatLocationDisplay(s.PurContact, loc);
        }
    }

    /// <summary>库位名称格式化：有 Descr 时「编码 描述」，否则仅编码</summary>
    private static string FormatLocationDisplay(string? purContact, AdoS0LocationMaster? loc)
    {
        // For example, Location " A01 " with Descr "Raw" gives "A01 Raw". With Descr null the
        // trailing space is trimmed away, giving "A01". A location with a blank code falls back to
        // PurContact.
        if (loc != null && !string.IsNullOrWhiteSpace(loc.Location))
        {
            var descr = loc.Descr ?? "";
            return (loc.Location.Trim() + " " + descr).Trim();
        }
        return (purContact ?? "").Trim();
    }

    /// <summary>
    /// 将 Supper AP 付款批次 int 编码格式化为中文展示。
    /// 规则：>200 以"下月"开头（如 215→"下月15日"），其余以"每月"开头（如 23→"每月23日"）；
    /// 日期为 31 时显示"最后"（如 231→"下月最后日"，31→"每月最后日"）。
    /// null/0 返回空字符串。
    /// </summary>
    private static string FormatApDay(int? value)
    {
        if (!value.HasValue || value.Value == 0)
        {
            return "";
        }

        var v = value.Value;
        var prefix = v > 200 ? "下月" : "每月";
        // The last two digits give the day, zero-padded: 5 gives "05" and 215 gives "15". Only
        // values above 200 take the next-month prefix, so 200 itself falls under 每月.
        var day = (v % 100).ToString("00");
        // The formatted string is compared, so only day 31 becomes 最后. For example, 131 is not
        // above 200 and gives 每月最后日.
        if (day == "31")
        {
            day = "最后";
        }
        return prefix + day + "日";
    }
}
