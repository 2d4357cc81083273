/*
 * Exposes HTTP list, get, create, update and delete actions over employee-skill records kept in
 * AdoS0EmpSkills through one injected SqlSugar repository. The actions share no state beyond that
 * repository, so they can be called in any order. Listing builds a filtered query, counts it and
 * then pages it. Single-record actions load the row by id first and answer 404 when it is absent.
 * Create and update copy the DTO field by field, trimming Employee, SkillNo and Domain and filling
 * timestamps the client left empty.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// S0 人员技能配置（AdoS0EmpSkills）路由：person-skill-assignments。
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/person-skill-assignments")]
[NonUnify]
public class AdoS0MfgPersonSkillAssignmentsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0EmpSkills> _rep;

    public AdoS0MfgPersonSkillAssignmentsController(SqlSugarRepository<AdoS0EmpSkills> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0EmpSkillsQueryDto q)
    {
        // Page and size pass through PagingGuard.Normalize before use; if it yields page 3 and
        // size 20, the Skip below is (3-1)*20 = 40 and rows 41 to 60 come back.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize);
        // Each WhereIF adds its predicate only when that query field is non-blank; Domain must
        // match exactly, the other fields match as substrings, and Keyword hits employee code,
        // name, skill number or description, with null name or description guarded.
        var query = _rep.AsQueryable()
            .WhereIF(!string.IsNullOrWhiteSpace(q.Domain), x => x.Domain == q.Domain)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Employee), x => x.Employee.Contains(q.Employee))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Site), x => x.Site != null && x.Site.Contains(q.Site!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.SkillNo), x => x.SkillNo.Contains(q.SkillNo))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Employee.Contains(q.Keyword!)
                || (x.EmployeeName != null && x.EmployeeName.Contains(q.Keyword!))
                || x.SkillNo.Contains(q.Keyword!)
                || (x.SkillDescription != null && x.SkillDescription.Contains(q.Keyword!)));
        // The count runs before ordering and paging, so total reports every matching row, not just
        // the current page.
        var total = await query.CountAsync();
        // Rows never updated have a null UpdateTime and therefore sort by their CreateTime.
        var items = await query
            .OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();
        return Ok(new { total, page, pageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var e = await _rep.GetByIdAsync(id);
        return e != null ? Ok(e) : NotFound();
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync(
        [FromBody] AdoS0EmpSkillsUpsertDto dto)
    {
        // Employee, SkillNo and Domain are trimmed below, so the body must supply them non-null;
        // CreateTime falls back to the server clock while UpdateTime keeps whatever the client
        // sent, possibly null.
        var now = DateTime.Now;
        var entity = new AdoS0EmpSkills
        {
            Employee = dto.Employee.Trim(),
            EmployeeId = dto.EmployeeId,
            EmployeeName = dto.EmployeeName,
            Site = dto.Site,
            SkillNo = dto.SkillNo.Trim(),
            SkillDescription = dto.SkillDescription,
            SkillLevel = dto.SkillLevel,
            EfficiencyCoefficient = dto.EfficiencyCoefficient,
            DateSkill = dto.DateSkill,
            Domain = dto.Domain.Trim(),
            CreateUser = dto.CreateUser,
            CreateTime = dto.CreateTime ?? now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = dto.UpdateTime
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id,
        [FromBody] AdoS0EmpSkillsUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        // CreateUser and CreateTime are not copied, so an update keeps the row's original creation
        // stamp.
        entity.Employee = dto.Employee.Trim();
        entity.EmployeeId = dto.EmployeeId;
        entity.EmployeeName = dto.EmployeeName;
        entity.Site = dto.Site;
        entity.SkillNo = dto.SkillNo.Trim();
        entity.SkillDescription = dto.SkillDescription;
        entity.SkillLevel = dto.SkillLevel;
        entity.EfficiencyCoefficient = dto.EfficiencyCoefficient;
        entity.DateSkill = dto.DateSkill;
        entity.Domain = dto.Domain.Trim();
        entity.UpdateUser = dto.UpdateUser;
        // A body without UpdateTime gets the current server time instead.
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first turns an unknown id into 404 rather than a delete that silently removes
        // nothing.
        var e = await _rep.GetByIdAsync(id);
        if (e == null) return NotFound();
        await _rep.DeleteAsync(e);
        return Ok(new { message = "删除成功" });
    }
}
