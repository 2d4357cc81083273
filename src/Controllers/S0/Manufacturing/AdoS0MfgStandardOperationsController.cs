/*
 * Provides paged search, lookup, create, update and delete for AdoS0StdOpMaster records under the
 * standard-operations route, through one SqlSugar repository. Every list filter is optional, and
 * the filters combine with AND: company and factory ids match by equality, while keyword, StdOp
 * and MilestoneOp match by substring. Writes trim Domain and StdOp and store a blank MilestoneOp
 * as null. Create sets CreateUser and the server time and leaves the update fields null. Update
 * overwrites UpdateUser and UpdateTime and keeps the creation fields.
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
[Route("api/s0/manufacturing/standard-operations")]
[NonUnify]
public class AdoS0MfgStandardOperationsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0StdOpMaster> _rep;

    public AdoS0MfgStandardOperationsController(SqlSugarRepository<AdoS0StdOpMaster> rep)
    {
        _rep = rep;
    }

    /// <summary>分页列表；按公司/厂区/关键字过滤</summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0StdOpMasterQueryDto q)
    {
        // This list reads q.EffectivePage rather than q.Page, so the query DTO decides which page
        // value is used. Skip then drops (page - 1) * pageSize rows.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize, 200);
        // Keyword and StdOp both test the StdOp column, so a request that sets both returns only
        // rows whose StdOp contains each value. The MilestoneOp filter drops rows with a null
        // MilestoneOp once it is set.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.StdOp.Contains(q.Keyword!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.StdOp), x => x.StdOp.Contains(q.StdOp!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.MilestoneOp), x => x.MilestoneOp != null && x.MilestoneOp.Contains(q.MilestoneOp!));
        var total = await query.CountAsync();
        var list = await query.OrderByDescending(x => x.Id).Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        return Ok(new { total, page, pageSize, list });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0StdOpMasterUpsertDto dto)
    {
        // CreateTime takes the server's local clock; the DTO has no say over it, and UpdateUser
        // and UpdateTime stay null until the first update.
        var now = DateTime.Now;
        var entity = new AdoS0StdOpMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            Domain = dto.Domain.Trim(),
            StdOp = dto.StdOp.Trim(),
            MilestoneOp = string.IsNullOrWhiteSpace(dto.MilestoneOp) ? null : dto.MilestoneOp.Trim(),
            CreateUser = dto.CreateUser,
            CreateTime = now,
            UpdateUser = null,
            UpdateTime = null
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0StdOpMasterUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        // Every editable field is replaced from the body, so the company and factory references
        // take whatever the DTO carries, including empty values. CreateUser and CreateTime are not
        // touched, which keeps the original creation audit.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.Domain = dto.Domain.Trim();
        entity.StdOp = dto.StdOp.Trim();
        // A null, empty or whitespace-only MilestoneOp is stored as null, matching the rule in
        // CreateAsync. Any other value is trimmed.
        entity.MilestoneOp = string.IsNullOrWhiteSpace(dto.MilestoneOp) ? null : dto.MilestoneOp.Trim();
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // The row is loaded first so that an unknown id returns 404 instead of a delete that
        // silently affects nothing.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
