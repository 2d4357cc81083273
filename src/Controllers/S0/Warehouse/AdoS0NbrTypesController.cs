/*
 * Serves list, fetch, create, update and delete endpoints for number-type master rows, all reading
 * and writing through one repository. Paged and single reads go through ApplyDeptDescrAsync, which
 * fills DeptDescr from department master rows matched on DomainCode and Dept. Create and update
 * first reject a NbrType that another row already uses under the same FactoryRefId, returning a
 * conflict instead of saving.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

/// <summary>
/// 仓库标准化单据系统（S0）- 单据类型主档维护
/// </summary>
[ApiController]
[Route("api/s0/warehouse/nbr-types")]
[NonUnify]
public class AdoS0NbrTypesController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0NbrTypeMaster> _rep;
    /// <summary>
    /// Read only inside ApplyDeptDescrAsync, to look up department descriptions.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0DepartmentMaster> _deptRep;

    public AdoS0NbrTypesController(
        SqlSugarRepository<AdoS0NbrTypeMaster> rep,
        SqlSugarRepository<AdoS0DepartmentMaster> deptRep)
    {
        _rep = rep;
        _deptRep = deptRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0NbrTypeQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Each WhereIF adds its condition only when that query field is supplied, so an empty
        // query matches every row; Keyword is a substring match on NbrType or a non-null Descr1.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Dept), x => x.Dept == q.Dept)
            .WhereIF(!string.IsNullOrWhiteSpace(q.NbrClass), x => x.NbrClass == q.NbrClass)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.NbrType.Contains(q.Keyword!) ||
                (x.Descr1 != null && x.Descr1.Contains(q.Keyword!)));

        // Counted before Skip/Take, so total is the whole filtered set, not the page size.
        var total = await query.CountAsync();
        // Ordering by NbrType keeps pages stable; with Page 3 and PageSize 20 this skips 40 rows
        // and returns rows 41–60.
        var list = await query
            .OrderBy(x => x.NbrType)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        // Runs on the current page only, so descriptions cost one extra query per request.
        await ApplyDeptDescrAsync(list);
        return Ok(new { total, q.Page, q.PageSize, items = list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null) return NotFound();
        // The single row is wrapped in a list so it reuses the same lookup as the paged read.
        await ApplyDeptDescrAsync(new List<AdoS0NbrTypeMaster> { item });
        return Ok(item);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0NbrTypeUpsertDto dto)
    {
        // A NbrType must be unique within a FactoryRefId; the same code under a different factory
        // is allowed.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.NbrType == dto.NbrType))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.NbrTypeCodeExists, "单号类型编码已存在");

        var entity = new AdoS0NbrTypeMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Dept = dto.Dept,
            NbrClass = dto.NbrClass,
            NbrType = dto.NbrType,
            Descr1 = dto.Descr1,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now,
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0NbrTypeUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        // Excluding the row's own Id lets an update keep its current NbrType without tripping the
        // duplicate check.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.NbrType == dto.NbrType))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.NbrTypeCodeExists, "单号类型编码已存在");

        // Every field is overwritten from the body, so a field left out of the request becomes
        // null or its default; CreateUser and CreateTime stay as stored.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Dept = dto.Dept;
        entity.NbrClass = dto.NbrClass;
        entity.NbrType = dto.NbrType;
        entity.Descr1 = dto.Descr1;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first turns an unknown id into 404 rather than a silent no-op.
        var d = await _rep.GetByIdAsync(id);
        if (d == null) return NotFound();
        await _rep.DeleteAsync(d);
        return Ok(new { message = "删除成功" });
    }

    /// <summary>
    /// Sets DeptDescr on each item in place, using one database query for the whole list.
    /// </summary>
    private async Task ApplyDeptDescrAsync(List<AdoS0NbrTypeMaster> items)
    {
        // Returning early on an empty page skips the department query entirely.
        if (items.Count == 0)
        {
            return;
        }

        // Only departments in the items' distinct DomainCodes are fetched; the pairing with Dept
        // is done in memory below.
        var domainCodes = items.Select(x => x.DomainCode).Distinct().ToList();
        var list = await _deptRep.AsQueryable()
            .Where(d => domainCodes.Contains(d.DomainCode))
            .ToListAsync();
        foreach (var item in items)
        {
            // Rows with a blank Dept are skipped and keep whatever DeptDescr they already had.
            if (string.IsNullOrWhiteSpace(item.Dept))
            {
                continue;
            }

            // The in-memory match ignores case on both DomainCode and Department, so "wh" matches
            // "WH".
            var row = list.Find(d =>
                string.Equals(d.DomainCode, item.DomainCode, StringComparison.OrdinalIgnoreCase) &&
                string.Equals(d.Department, item.Dept, StringComparison.OrdinalIgnoreCase));
            // With no matching department row, DeptDescr is set to null.
            item.DeptDescr = row?.Descr;
        }
    }
}
