/*
 * Serves CRUD HTTP endpoints for order priority rules kept in a SqlSugar repository of
 * AdoS0PriorityCode. The list endpoint filters, counts and pages newest-first. Both read endpoints
 * fill OrderByText from OrderByCode through AdoS0SalesRules before responding. Create and update
 * copy the request DTO field by field, and the enable toggle changes only IsActive and UpdateTime.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Sales;

/// <summary>S0 订单优先级规则 — /api/s0/sales/order-priority-rules（对应 ado_s0_priority_code）</summary>
[ApiController]
[Route("api/s0/sales/order-priority-rules")]
[NonUnify]
public class AdoS0OrderPriorityRulesController : ControllerBase
{
    /// <summary>
    /// Repository for the priority code table; every endpoint here reads and writes through it.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0PriorityCode> _rep;

    public AdoS0OrderPriorityRulesController(SqlSugarRepository<AdoS0PriorityCode> rep) => _rep = rep;

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0PriorityCodeQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Filters apply only when supplied and combine with AND. Priority matches exactly, while
        // SourceTable, SourceColumn and Value are null-checked substring matches. Keyword matches
        // when it appears in Descr, SourceTable or Value, and a null column counts as no match for
        // its own term.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode!)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Descr), x => x.Descr.Contains(q.Descr!))
            .WhereIF(q.Priority.HasValue, x => x.Priority == q.Priority!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.SourceTable), x => x.SourceTable != null && x.SourceTable.Contains(q.SourceTable!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.SourceColumn), x => x.SourceColumn != null && x.SourceColumn.Contains(q.SourceColumn!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Value), x => x.Value != null && x.Value.Contains(q.Value!))
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.Descr.Contains(q.Keyword!)
                || (x.SourceTable != null && x.SourceTable.Contains(q.Keyword!))
                || (x.Value != null && x.Value.Contains(q.Keyword!)));

        // Total counts every filtered rule before paging; page 2 at size 50 skips (2-1)*50 = 50
        // rows, newest first.
        var total = await query.CountAsync();
        var items = await query
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // OrderByText is derived per returned row from OrderByCode, so only the current page is
        // converted.
        foreach (var row in items)
            row.OrderByText = AdoS0SalesRules.PriorityCodeOrderByText(row.OrderByCode);

        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        // A missing id gives 404; otherwise OrderByText is filled as in the list.
        var m = await _rep.GetByIdAsync(id);
        if (m == null)
            return NotFound();
        m.OrderByText = AdoS0SalesRules.PriorityCodeOrderByText(m.OrderByCode);
        return Ok(m);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0PriorityCodeUpsertDto dto)
    {
        // CreateTime is stamped from the server clock and UpdateTime starts null; both user fields
        // come from the request body.
        var entity = new AdoS0PriorityCode
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode,
            Descr = dto.Descr,
            Value = dto.Value,
            Priority = dto.Priority,
            OrderByCode = dto.OrderByCode,
            SourceTable = dto.SourceTable,
            SourceColumn = dto.SourceColumn,
            SourceType = dto.SourceType,
            SourceId = dto.SourceId,
            ValueType = dto.ValueType,
            ValueId = dto.ValueId,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = null
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0PriorityCodeUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();

        // Every editable field is overwritten from the request, so DTO fields left at their
        // defaults replace stored values; CreateUser and CreateTime are kept.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode;
        entity.Descr = dto.Descr;
        entity.Value = dto.Value;
        entity.Priority = dto.Priority;
        entity.OrderByCode = dto.OrderByCode;
        entity.SourceTable = dto.SourceTable;
        entity.SourceColumn = dto.SourceColumn;
        entity.SourceType = dto.SourceType;
        entity.SourceId = dto.SourceId;
        entity.ValueType = dto.ValueType;
        entity.ValueId = dto.ValueId;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleActiveAsync(long id, [FromBody] AdoS0PriorityCodeToggleActiveDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();
        // Unlike the materials toggle, no status is derived here; only the flag and UpdateTime
        // change.
        entity.IsActive = dto.IsActive;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first lets a missing id give 404 rather than a delete that affects nothing.
        var m = await _rep.GetByIdAsync(id);
        if (m == null)
            return NotFound();
        await _rep.DeleteAsync(m);
        return Ok(new { message = "删除成功" });
    }
}
