/*
 * Serves create, read, update and delete endpoints for employee master records through SqlSugar.
 * Reads run each returned row through ApplyDeptDescrAsync. That method looks up the department
 * description within the same domain and copies the job title into its display field. Create and
 * update both refuse an employee code already used by another record in the same factory,
 * answering with a conflict error before anything is written.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

/// <summary>员工管理</summary>
[ApiController]
[Route("api/s0/warehouse/employees")]
[NonUnify]
public class AdoS0EmployeesController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0EmployeeMaster> _rep;
    private readonly SqlSugarRepository<AdoS0DepartmentMaster> _deptRep;

    public AdoS0EmployeesController(SqlSugarRepository<AdoS0EmployeeMaster> rep,
        SqlSugarRepository<AdoS0DepartmentMaster> deptRep)
    {
        _rep = rep;
        _deptRep = deptRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0EmployeeQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Each WhereIF applies only when its query field is set. Department and DomainCode must
        // match exactly, and IsActive filters only when supplied. Keyword searches the Employee
        // code or a non-null Name by substring.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Department), x => x.Department == q.Department)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Employee.Contains(q.Keyword!) || (x.Name != null && x.Name.Contains(q.Keyword!)));
        // The total counts every filtered row before Skip and Take; with Page 2 and PageSize 50
        // the list holds rows 51 to 100 in Employee order.
        var total = await query.CountAsync();
        var list = await query.OrderBy(x => x.Employee).Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
        await ApplyDeptDescrAsync(list);
        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items = list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null) return NotFound();
        await ApplyDeptDescrAsync(new List<AdoS0EmployeeMaster> { item });
        return Ok(item);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0EmployeeUpsertDto dto)
    {
        // Employee codes are unique per FactoryRefId, so the same code may exist in another
        // factory. A hit returns the EmployeeCodeExists conflict, and nothing is inserted.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId && x.Employee == dto.Employee))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.EmployeeCodeExists, "员工编码已存在");
        var entity = MapToEntity(dto);
        entity.CreateTime = DateTime.Now;
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0EmployeeUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        // Excluding the record's own id lets an update keep its current code while still rejecting
        // a code held by another record in the target factory. This check runs only after the
        // record is known to exist.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId && x.Employee == dto.Employee))
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.EmployeeCodeExists, "员工编码已存在");
        // Fields are assigned here one by one, not through MapToEntity, so a field added to the
        // DTO must be mapped in both places; CreateUser and CreateTime keep their stored values.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Employee = dto.Employee;
        entity.Name = dto.Name;
        entity.Sex = dto.Sex;
        entity.Phone = dto.Phone;
        entity.Email = dto.Email;
        entity.BirthDate = dto.BirthDate;
        entity.Department = dto.Department;
        entity.DateEmployed = dto.DateEmployed;
        entity.EmploymentStatus = dto.EmploymentStatus;
        entity.MaritalStatus = dto.MaritalStatus;
        entity.JobTitle = dto.JobTitle;
        entity.DateTerminated = dto.DateTerminated;
        entity.WorkCtr = dto.WorkCtr;
        entity.CarId = dto.CarId;
        entity.DefaultWorkLocation = dto.DefaultWorkLocation;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading the row first makes an unknown id return 404 instead of a success message.
        var d = await _rep.GetByIdAsync(id);
        if (d == null) return NotFound();
        await _rep.DeleteAsync(d);
        return Ok(new { Message = "删除成功" });
    }

    /// <summary>
    /// Only CreateAsync calls this mapping. It sets no Id and leaves CreateTime for the caller to
    /// stamp.
    /// </summary>
    private static AdoS0EmployeeMaster MapToEntity(AdoS0EmployeeUpsertDto dto) => new()
    {
        CompanyRefId = dto.CompanyRefId,
        FactoryRefId = dto.FactoryRefId,
        DomainCode = dto.DomainCode ?? string.Empty,
        Employee = dto.Employee,
        Name = dto.Name,
        Sex = dto.Sex,
        Phone = dto.Phone,
        Email = dto.Email,
        BirthDate = dto.BirthDate,
        Department = dto.Department,
        DateEmployed = dto.DateEmployed,
        EmploymentStatus = dto.EmploymentStatus,
        MaritalStatus = dto.MaritalStatus,
        JobTitle = dto.JobTitle,
        DateTerminated = dto.DateTerminated,
        WorkCtr = dto.WorkCtr,
        CarId = dto.CarId,
        DefaultWorkLocation = dto.DefaultWorkLocation,
        IsActive = dto.IsActive,
        CreateUser = dto.CreateUser
    };

    /// <summary>关联部门表获取部门名称、职务（带域隔离）</summary>
    private async Task ApplyDeptDescrAsync(List<AdoS0EmployeeMaster> employees)
    {
        // An empty list returns before any department query runs.
        if (employees.Count == 0) return;
        var domainCodes = employees.Select(e => e.DomainCode).Distinct().ToList();
        // All departments for the domains on the page come back in one query and are matched in
        // memory. Matching on domain as well keeps two domains that share a department code apart.
        var depts = await _deptRep.AsQueryable()
            .Where(d => domainCodes.Contains(d.DomainCode))
            .ToListAsync();
        foreach (var emp in employees)
        {
            // Domain and department code must both agree, ignoring case; with no match DepartDescr
            // stays null.
            var matchedDept = depts.Find(d => string.Equals(d.DomainCode, emp.DomainCode, StringComparison.OrdinalIgnoreCase)
                && string.Equals(d.Department, emp.Department, StringComparison.OrdinalIgnoreCase));
            emp.DepartDescr = matchedDept?.Descr;
            // JobTitleDisplay is the stored JobTitle copied unchanged, with no lookup.
            emp.JobTitleDisplay = emp.JobTitle;
        }
    }
}
