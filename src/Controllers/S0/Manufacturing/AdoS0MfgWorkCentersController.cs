/*
 * Provides paged search, lookup, create, update and delete for AdoS0WorkCtrMaster records under
 * the work-centers route, through one SqlSugar repository. The list is scoped to one trimmed
 * Domain and can be narrowed by a keyword over WorkCtr, Descr and Department. It is sorted by the
 * latest change and projected to a shape that adds a productionLine field. Create fills missing
 * audit values from the update values in the DTO. Update uses the caller's UpdateTime when one is
 * given and the server clock otherwise.
 */
using Admin.NET.Core;
using System;
using System.Linq;
using System.Threading.Tasks;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

[ApiController]
[Route("api/s0/manufacturing/work-centers")]
[NonUnify]
public class AdoS0MfgWorkCentersController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0WorkCtrMaster> _rep;

    public AdoS0MfgWorkCentersController(SqlSugarRepository<AdoS0WorkCtrMaster> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0WorkCtrMasterQueryDto q)
    {
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Domain is trimmed once into a local, and the query compares Domain by equality against
        // that plain value.
        var domain = q.Domain.Trim();
        // Descr and Department are null-checked inside the keyword test, so a row with neither
        // still matches when WorkCtr contains the keyword.
        var query = _rep.AsQueryable()
            .Where(x => x.Domain == domain)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.WorkCtr.Contains(q.Keyword!) ||
                (x.Descr != null && x.Descr.Contains(q.Keyword!)) ||
                (x.Department != null && x.Department.Contains(q.Keyword!)));
        var total = await query.CountAsync();
        // Sorting on UpdateTime ?? CreateTime orders rows by their last change. For example, a row
        // created at 08:00 and updated at 10:00 ranks above a row created at 09:00 and never
        // updated.
        var entities = await query.OrderByDescending(x => x.UpdateTime ?? x.CreateTime).Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        // productionLine 暂返回空串
        var list = entities.Select(x => new
        {
            x.Id,
            x.WorkCtr,
            x.Descr,
            x.Department,
            productionLine = "",
            x.IsActive,
            x.Domain,
            x.CreateUser,
            x.CreateTime,
            x.UpdateUser,
            x.UpdateTime
        }).ToList();
        return Ok(new { total, page, pageSize, list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0WorkCtrMasterUpsertDto dto)
    {
        var now = DateTime.Now;
        var entity = new AdoS0WorkCtrMaster
        {
            WorkCtr = dto.WorkCtr.Trim(),
            Descr = dto.Descr,
            Department = dto.Department,
            IsActive = dto.IsActive,
            Domain = dto.Domain.Trim(),
            CreateUser = dto.CreateUser ?? dto.UpdateUser,
            CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = dto.UpdateTime
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0WorkCtrMasterUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        // Update replaces every editable field from the body but leaves CreateUser and CreateTime
        // as stored, so the creation audit survives edits.
        entity.WorkCtr = dto.WorkCtr.Trim();
        entity.Descr = dto.Descr;
        entity.Department = dto.Department;
        entity.IsActive = dto.IsActive;
        entity.Domain = dto.Domain.Trim();
        entity.UpdateUser = dto.UpdateUser;
        // The caller's UpdateTime wins when present; only a null UpdateTime is replaced by the
        // server's local time.
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The row is fetched before deletion, so a missing id returns 404 instead of an empty
        // delete.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
