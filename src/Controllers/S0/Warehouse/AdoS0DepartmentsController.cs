/*
 * Provides the same list, get, create, update and delete endpoints for department master rows,
 * backed by one SqlSugar repository. Listing can also filter on the active flag. Department codes
 * must be unique within a factory on both create and update.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System;
using System.Threading.Tasks;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

[ApiController]
[Route("api/s0/warehouse/departments")]
[NonUnify]
public class AdoS0DepartmentsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0DepartmentMaster> _rep;

    public AdoS0DepartmentsController(SqlSugarRepository<AdoS0DepartmentMaster> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0DepartmentQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // IsActive filters only when supplied, so omitting it returns active and inactive
        // departments alike; the keyword matches the department code or a non-null description as
        // a substring.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Department.Contains(q.Keyword!) || (x.Descr != null && x.Descr.Contains(q.Keyword!)));

        // Counting the filtered query before Skip and Take gives the full match count for the
        // pager.
        var total = await query.CountAsync();
        // With page 2 and size 50, Skip((2-1)*50) drops the first 50 rows ordered by department
        // code.
        var items = await query.OrderBy(x => x.Department).Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0DepartmentUpsertDto dto)
    {
        // A department code already used in the same factory gets a conflict response carrying
        // DepartmentCodeExists.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.Department == dto.Department))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.DepartmentCodeExists, "部门编码已存在");

        // IsActive is copied straight from the DTO, and a null DomainCode becomes an empty string.
        var entity = new AdoS0DepartmentMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Department = dto.Department,
            Descr = dto.Descr,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0DepartmentUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // The row being edited is excluded by Id, so resubmitting its own code does not conflict.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.Department == dto.Department))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.DepartmentCodeExists, "部门编码已存在");

        // All editable fields are replaced from the DTO, so omitted nullable values such as Descr
        // are cleared, and the creation audit fields are left untouched.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Department = dto.Department;
        entity.Descr = dto.Descr;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading by id first answers a missing row with 404 instead of issuing a delete that
        // matches nothing.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
