/*
 * Serves list, get, create, update, enable-toggle and delete endpoints for person-skill
 * definitions stored as AdoS0MfgPersonSkill. Every action goes through the one injected
 * repository. Each single-record action loads by id and returns 404 when nothing matches. The
 * server stamps CreatedAt on insert and UpdatedAt on each update or toggle, so timestamps never
 * come from the client.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// S0 人员技能定义（AdoS0MfgPersonSkill）路由：person-skills。
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/person-skills")]
[NonUnify]
public class AdoS0MfgPersonSkillsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0MfgPersonSkill> _rep;

    public AdoS0MfgPersonSkillsController(SqlSugarRepository<AdoS0MfgPersonSkill> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0MfgPersonSkillQueryDto q)
    {
        // The normalized values feed the Skip below; page 2 with size 50 skips 50 rows and returns
        // rows 51 to 100.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize);
        // Company, factory and enabled filters apply only when the nullable field has a value, so
        // IsEnabled=false still narrows the list to disabled rows; Keyword matches Code or Name as
        // a substring.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.Code.Contains(q.Keyword!) || x.Name.Contains(q.Keyword!))
            .WhereIF(q.IsEnabled.HasValue, x => x.IsEnabled == q.IsEnabled!.Value);
        // Counting before paging makes total cover all matches rather than one page.
        var total = await query.CountAsync();
        // Ordering uses CreatedAt alone, so editing a row does not move it in the list.
        var items = await query.OrderByDescending(x => x.CreatedAt).Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        return Ok(new { total, page, pageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var e = await _rep.GetByIdAsync(id);
        return e != null ? Ok(e) : NotFound();
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0MfgPersonSkillUpsertDto dto)
    {
        // CreatedAt is stamped here and UpdatedAt stays unset until the first update or toggle.
        var entity = new AdoS0MfgPersonSkill
        {
            CompanyRefId = dto.CompanyRefId, FactoryRefId = dto.FactoryRefId, Code = dto.Code, Name = dto.Name,
            SkillLevel = dto.SkillLevel, Remark = dto.Remark, IsEnabled = dto.IsEnabled, CreatedAt = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0MfgPersonSkillUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        // Every editable field is overwritten from the body, so a client must send the full record
        // or the values it omits replace the stored ones.
        entity.CompanyRefId = dto.CompanyRefId; entity.FactoryRefId = dto.FactoryRefId; entity.Code = dto.Code;
        entity.Name = dto.Name; entity.SkillLevel = dto.SkillLevel; entity.Remark = dto.Remark;
        entity.IsEnabled = dto.IsEnabled; entity.UpdatedAt = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleEnabledAsync(long id, [FromBody] AdoS0ToggleEnabledDto dto)
    {
        // Toggling changes only IsEnabled and UpdatedAt and leaves the rest of the loaded row as
        // it was.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        entity.IsEnabled = dto.IsEnabled;
        entity.UpdatedAt = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // A missing id yields 404 instead of a delete that affects nothing.
        var e = await _rep.GetByIdAsync(id);
        if (e == null) return NotFound();
        await _rep.DeleteAsync(e);
        return Ok(new { message = "删除成功" });
    }
}
