/*
 * Serves create, read, update and delete endpoints for employee work-duty records stored through
 * SqlSugar. Both the paged list and the single read pass their rows through
 * ApplyDisplayFieldsAsync before responding. That method fills employee name, location text and
 * readable duty labels from the employee and location tables and the static DutyMap. Writes copy
 * DTO fields straight onto the entity and stamp the server's local time.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Warehouse;

/// <summary>职责类型管理</summary>
[ApiController]
[Route("api/s0/warehouse/emp-work-duties")]
[NonUnify]
public class AdoS0EmpWorkDutiesController : ControllerBase
{
    /// <summary>
    /// Maps duty codes to display labels for DutyDisplay. Lookups ignore case, so "UP-SHELF" hits
    /// the Up-Shelf entry; codes not listed here are shown as written.
    /// </summary>
    private static readonly Dictionary<string, string> DutyMap = new(StringComparer.OrdinalIgnoreCase)
    {
        ["iss-po"] = "采购收货",
        ["iss-so"] = "销售发货",
        ["iss-wo"] = "发料",
        ["packing"] = "退料",
        ["rct-unp"] = "计划外入库",
        ["rct-wo"] = "入库",
        ["Up-Shelf"] = "上架"
    };

    private readonly SqlSugarRepository<AdoS0EmpWorkDutyMaster> _rep;
    private readonly SqlSugarRepository<AdoS0EmployeeMaster> _empRep;
    private readonly SqlSugarRepository<AdoS0LocationMaster> _locRep;

    public AdoS0EmpWorkDutiesController(SqlSugarRepository<AdoS0EmpWorkDutyMaster> rep,
        SqlSugarRepository<AdoS0EmployeeMaster> empRep,
        SqlSugarRepository<AdoS0LocationMaster> locRep)
    {
        _rep = rep;
        _empRep = empRep;
        _locRep = locRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0EmpWorkDutyQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Each WhereIF adds its condition only when that query field is set, so an empty query
        // lists every duty. Employee matches by substring, while DomainCode and Location need an
        // exact value. Keyword searches Employee or ItemNum1, skipping rows whose ItemNum1 is
        // null.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Employee), x => x.Employee.Contains(q.Employee!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Location), x => x.Location == q.Location)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Employee.Contains(q.Keyword!) || (x.ItemNum1 != null && x.ItemNum1.Contains(q.Keyword!)));
        // The total covers every filtered row before paging, so the client can size its pager
        // apart from the page returned.
        var total = await query.CountAsync();
        // With Page 3 and PageSize 20 the query skips 40 rows and returns rows 41 to 60 in
        // Employee order.
        var list = await query.OrderBy(x => x.Employee).Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();
        await ApplyDisplayFieldsAsync(list);
        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items = list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var item = await _rep.GetByIdAsync(id);
        if (item == null) return NotFound();
        // Wrapping the single row in a list reuses the same enrichment as the paged list.
        await ApplyDisplayFieldsAsync(new List<AdoS0EmpWorkDutyMaster> { item });
        return Ok(item);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0EmpWorkDutyUpsertDto dto)
    {
        // A null DomainCode is stored as an empty string, and display fields stay unset because
        // only reads fill them.
        var entity = new AdoS0EmpWorkDutyMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Employee = dto.Employee,
            ItemNum1 = dto.ItemNum1,
            ItemNum2 = dto.ItemNum2,
            Location = dto.Location,
            ProdLine = dto.ProdLine,
            Duty = dto.Duty,
            EmpType = dto.EmpType,
            Ufld2 = dto.Ufld2,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0EmpWorkDutyUpsertDto dto)
    {
        // Every editable field is overwritten from the DTO, so a null in the request clears the
        // stored value; CreateUser and CreateTime keep what they had.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Employee = dto.Employee;
        entity.ItemNum1 = dto.ItemNum1;
        entity.ItemNum2 = dto.ItemNum2;
        entity.Location = dto.Location;
        entity.ProdLine = dto.ProdLine;
        entity.Duty = dto.Duty;
        entity.EmpType = dto.EmpType;
        entity.Ufld2 = dto.Ufld2;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading the row first makes an unknown id return 404 rather than a success message.
        var d = await _rep.GetByIdAsync(id);
        if (d == null) return NotFound();
        await _rep.DeleteAsync(d);
        return Ok(new { Message = "删除成功" });
    }

    private async Task ApplyDisplayFieldsAsync(List<AdoS0EmpWorkDutyMaster> duties)
    {
        if (duties.Count == 0) return;
        var domainCodes = duties.Select(d => d.DomainCode).Distinct().ToList();
        // Employees and locations for every domain on the page come back in one query each and are
        // then matched in memory, instead of one query per row.
        var employees = await _empRep.AsQueryable().Where(e => domainCodes.Contains(e.DomainCode)).ToListAsync();
        var locations = await _locRep.AsQueryable().Where(l => domainCodes.Contains(l.DomainCode)).ToListAsync();
        foreach (var duty in duties)
        {
            // A match needs both domain and employee code to agree, ignoring case. Find takes the
            // first hit, and a miss leaves EmployeeName null.
            var emp = employees.Find(e => string.Equals(e.DomainCode, duty.DomainCode, StringComparison.OrdinalIgnoreCase)
                && string.Equals(e.Employee, duty.Employee, StringComparison.OrdinalIgnoreCase));
            duty.EmployeeName = emp?.Name;
            if (!string.IsNullOrWhiteSpace(duty.Location))
            {
                var loc = locations.Find(l => string.Equals(l.DomainCode, duty.DomainCode, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(l.Location, duty.Location, StringComparison.OrdinalIgnoreCase));
                // Code and description are joined with a space and trimmed, so location A01 with
                // description Rack gives "A01 Rack", and an unmatched A01 gives just "A01".
                duty.LocationName = (duty.Location + " " + loc?.Descr).Trim();
            }
            if (!string.IsNullOrWhiteSpace(duty.Duty))
            {
                // Duty may hold several codes separated by commas, semicolons or spaces. For
                // example, "iss-po;up-shelf,XYZ" becomes the two mapped labels followed by XYZ,
                // joined with the enumeration comma.
                var parts = duty.Duty.Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                duty.DutyDisplay = string.Join("、", parts.Select(p => DutyMap.TryGetValue(p.Trim(), out var name) ? name : p.Trim()));
            }
        }
    }
}
