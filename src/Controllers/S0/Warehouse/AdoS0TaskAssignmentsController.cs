/*
 * Serves list, fetch, create, update and delete endpoints for task assignment rows through a
 * single repository. The list endpoint applies optional filters, counts the filtered set, then
 * returns one page ordered by Tcrq newest first. Create and update copy every field from the
 * request body and stamp the audit user and time. Unlike number types, no uniqueness check runs
 * before saving, so duplicate rows are accepted.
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
/// 仓库标准化单据系统（S0 - 任务分配）
/// </summary>
[ApiController]
[Route("api/s0/warehouse/task-assignments")]
[NonUnify]
public class AdoS0TaskAssignmentsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0TaskAssignment> _rep;

    public AdoS0TaskAssignmentsController(SqlSugarRepository<AdoS0TaskAssignment> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0TaskAssignmentQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Rwlx, Zt and DomainCode need an exact match, while Sqr is a substring match that
        // excludes rows whose Sqr is null.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Rwlx), x => x.Rwlx == q.Rwlx)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Zt), x => x.Zt == q.Zt)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Sqr), x => x.Sqr != null && x.Sqr.Contains(q.Sqr))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                (x.Wlbm != null && x.Wlbm.Contains(q.Keyword)) ||
                (x.Sqr != null && x.Sqr.Contains(q.Keyword)));

        // Total is taken before paging, so it reflects every row that passed the filters.
        var total = await query.CountAsync();
        // Newest Tcrq comes first; for Page 2 with PageSize 10 the query skips 10 rows and takes
        // the next 10.
        var list = await query
            .OrderByDescending(x => x.Tcrq)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();
        return Ok(new { total, q.Page, q.PageSize, items = list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var d = await _rep.GetByIdAsync(id);
        return d == null ? NotFound() : Ok(d);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0TaskAssignmentUpsertDto dto)
    {
        // A null DomainCode is stored as an empty string so the column never holds null.
        var entity = new AdoS0TaskAssignment
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Tcrq = dto.Tcrq,
            Sqr = dto.Sqr,
            Rwlx = dto.Rwlx,
            Wlbm = dto.Wlbm,
            Sl = dto.Sl,
            Rqpc = dto.Rqpc,
            Yskw = dto.Yskw,
            Mdkw = dto.Mdkw,
            Xqsj = dto.Xqsj,
            Clr = dto.Clr,
            Bz = dto.Bz,
            Zt = dto.Zt,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now,
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0TaskAssignmentUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // All fields are replaced from the body, so anything omitted is cleared; CreateUser and
        // CreateTime are not touched.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Tcrq = dto.Tcrq;
        entity.Sqr = dto.Sqr;
        entity.Rwlx = dto.Rwlx;
        entity.Wlbm = dto.Wlbm;
        entity.Sl = dto.Sl;
        entity.Rqpc = dto.Rqpc;
        entity.Yskw = dto.Yskw;
        entity.Mdkw = dto.Mdkw;
        entity.Xqsj = dto.Xqsj;
        entity.Clr = dto.Clr;
        entity.Bz = dto.Bz;
        entity.Zt = dto.Zt;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // A missing id returns 404 before any delete is attempted.
        var d = await _rep.GetByIdAsync(id);
        if (d == null) return NotFound();

        await _rep.DeleteAsync(d);
        return Ok(new { message = "删除成功" });
    }
}
