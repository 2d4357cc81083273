/*
 * Serves a REST API for line posts: header rows pairing a domain, production line and job, each
 * owning a list of skill detail rows that point at person-skill records. The paged list reads
 * headers, then looks up line descriptions for that page in a second query to build a display
 * label. Create and update first check the person-skill references, then write the header and its
 * details inside one database transaction that is rolled back and rethrown on any exception.
 * Update replaces every detail row rather than merging, and create and update both answer with the
 * same payload as the detail endpoint.
 */
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Admin.NET.Core;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

[ApiController]
[Route("api/s0/manufacturing/line-posts")]
[NonUnify]
public class AdoS0MfgLinePostsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0LineSkillMaster> _postRep;
    private readonly SqlSugarRepository<AdoS0LineSkillDetail> _skillRep;
    private readonly SqlSugarRepository<AdoS0MfgPersonSkill> _personSkillRep;
    private readonly SqlSugarRepository<AdoS0LineMaster> _lineMasterRep;

    public AdoS0MfgLinePostsController(SqlSugarRepository<AdoS0LineSkillMaster> postRep, SqlSugarRepository<AdoS0LineSkillDetail> skillRep, SqlSugarRepository<AdoS0MfgPersonSkill> personSkillRep, SqlSugarRepository<AdoS0LineMaster> lineMasterRep)
    {
        _postRep = postRep;
        _skillRep = skillRep;
        _personSkillRep = personSkillRep;
        _lineMasterRep = lineMasterRep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0LineSkillMasterQueryDto q)
    {
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // The domain filter is mandatory and trimmed, so stray whitespace in the query still
        // matches stored values.
        var domain = q.Domain.Trim();
        var query = _postRep.AsQueryable()
            .Where(x => x.Domain == domain)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword),
                x => x.ProdLine.Contains(q.Keyword!) || x.JOBNo.Contains(q.Keyword!)
                    || (x.JOBDescr != null && x.JOBDescr.Contains(q.Keyword!)));
        // Counting before paging makes total reflect every match, not just the returned page.
        var total = await query.CountAsync();
        var list = await query
            .OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();
        // Only lines on the current page are looked up, so descriptions cost one extra query
        // regardless of total size.
        var lineCodes = list.Select(x => x.ProdLine).Distinct().ToList();
        var linesInDomain = await _lineMasterRep.AsQueryable()
            .Where(lm => lm.Domain == domain && lineCodes.Contains(lm.Line))
            .ToListAsync();
        // Assumes each line code appears once per domain in the line master, since ToDictionary
        // rejects duplicate keys.
        var describeByLine = linesInDomain.ToDictionary(x => x.Line, x => x.Describe ?? string.Empty);
        var itemsOut = list.Select(x =>
        {
            // For line L1 described as Assembly the label is "L1 Assembly"; an unknown line leaves
            // desc null and Trim turns "L1 " into "L1".
            describeByLine.TryGetValue(x.ProdLine, out var desc);
            return new
            {
                x.Id,
                x.Domain,
                x.ProdLine,
                LineDisplay = $"{x.ProdLine} {desc ?? string.Empty}".Trim(),
                x.JOBNo,
                x.JOBDescr,
                x.CreateUser,
                x.CreateTime,
                x.UpdateUser,
                x.UpdateTime
            };
        }).ToList();
        return Ok(new
        {
            total,
            page,
            pageSize,
            items = itemsOut
        });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetDetailAsync(long id)
    {
        var header = await _postRep.GetByIdAsync(id);
        if (header == null)
        {
            return NotFound();
        }

        // Ordering by Id returns details in insertion order, which matches the order of the
        // submitted list.
        var skills = await _skillRep.AsQueryable().Where(x => x.LineSkillMasterId == id).OrderBy(x => x.Id).ToListAsync();
        return Ok(new
        {
            header,
            skills
        });
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0LineSkillMasterUpsertDto dto)
    {
        // Validation runs before the transaction opens, so bad references are rejected without
        // touching the database.
        var validation = await ValidatePersonSkillsAsync(dto);
        if (validation != null)
        {
            return BadRequest(new { message = validation });
        }

        var db = _postRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            var now = DateTime.Now;
            var post = new AdoS0LineSkillMaster
            {
                Domain = dto.Domain.Trim(),
                ProdLine = dto.ProdLine.Trim(),
                JOBNo = dto.JOBNo.Trim(),
                JOBDescr = dto.JOBDescr,
                CreateUser = dto.CreateUser ?? dto.UpdateUser,
                CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
                UpdateUser = dto.UpdateUser,
                UpdateTime = dto.UpdateTime
            };
            // The returned entity carries the generated Id, which every detail row needs as its
            // parent key.
            post = await _postRep.AsInsertable(post).ExecuteReturnEntityAsync();

            foreach (var s in dto.Skills)
            {
                var row = MapSkill(post.Id, s);
                await _skillRep.AsInsertable(row).ExecuteCommandAsync();
            }

            await db.Ado.CommitTranAsync();
            // The detail payload is built only after the commit, so it reflects the saved state.
            return await GetDetailAsync(post.Id);
        }
        catch
        {
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0LineSkillMasterUpsertDto dto)
    {
        // A missing header yields 404 before the body is validated, so an unknown id never
        // produces a 400.
        var header = await _postRep.GetByIdAsync(id);
        if (header == null)
        {
            return NotFound();
        }

        var validation = await ValidatePersonSkillsAsync(dto);
        if (validation != null)
        {
            return BadRequest(new { message = validation });
        }

        var db = _postRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            header.Domain = dto.Domain.Trim();
            header.ProdLine = dto.ProdLine.Trim();
            header.JOBNo = dto.JOBNo.Trim();
            header.JOBDescr = dto.JOBDescr;
            header.UpdateUser = dto.UpdateUser;
            // CreateUser and CreateTime are left unchanged; only the update stamp moves,
            // defaulting to now.
            header.UpdateTime = dto.UpdateTime ?? DateTime.Now;
            await _postRep.AsUpdateable(header).ExecuteCommandAsync();

            // Details are replaced wholesale: old rows are deleted and the submitted ones
            // reinserted, so detail Ids change on every update and an empty list clears them all.
            await _skillRep.AsDeleteable().Where(x => x.LineSkillMasterId == id).ExecuteCommandAsync();
            foreach (var s in dto.Skills)
            {
                var row = MapSkill(id, s);
                await _skillRep.AsInsertable(row).ExecuteCommandAsync();
            }

            await db.Ado.CommitTranAsync();
            return await GetDetailAsync(id);
        }
        catch
        {
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var header = await _postRep.GetByIdAsync(id);
        if (header == null)
        {
            return NotFound();
        }

        var db = _postRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            // Children are removed before their header so no detail row is left pointing at a
            // deleted post.
            await _skillRep.AsDeleteable().Where(x => x.LineSkillMasterId == id).ExecuteCommandAsync();
            await _postRep.DeleteAsync(header);
            await db.Ado.CommitTranAsync();
            return Ok(new { message = "删除成功" });
        }
        catch
        {
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    /// <summary>
    /// Returns an error message when any referenced person skill is missing, or null when the
    /// request may proceed.
    /// </summary>
    private async Task<string?> ValidatePersonSkillsAsync(AdoS0LineSkillMasterUpsertDto dto)
    {
        if (dto.Skills == null || dto.Skills.Count == 0)
        {
            return null;
        }

        // Duplicates are removed first: ids 5, 5, 7 become 5, 7, and two matching records are then
        // required.
        var ids = dto.Skills.Select(s => s.PersonSkillId).Distinct().ToList();
        var count = await _personSkillRep.AsQueryable().Where(p => ids.Contains(p.Id)).CountAsync();
        return count != ids.Count ? "存在无效的人员技能主数据引用" : null;
    }

    /// <summary>
    /// Builds a new detail row stamped with the current time; it has no update fields, since rows
    /// are recreated rather than edited.
    /// </summary>
    private static AdoS0LineSkillDetail MapSkill(long lineSkillMasterId, AdoS0LineSkillDetailUpsertDto s) => new()
    {
        LineSkillMasterId = lineSkillMasterId,
        PersonSkillId = s.PersonSkillId,
        RequiredLevel = s.RequiredLevel,
        Remark = s.Remark,
        EffectiveDate = s.EffectiveDate,
        IsEnabled = s.IsEnabled,
        CreateTime = DateTime.Now
    };
}
