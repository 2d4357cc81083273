/*
 * Provides paged search, single lookup, create, update and delete for AdoS0ImageType rows under
 * the sop-file-types route, all through one injected SqlSugar repository. The list always filters
 * on the trimmed Domain and can also filter on a keyword matched against ImageTypeID or Descr. It
 * counts matches before it pages. Update and delete load the row by id first and return 404 when
 * it is absent. Create and update trim Domain and ImageTypeID but store Descr as given.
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
[Route("api/s0/manufacturing/sop-file-types")]
[NonUnify]
public class AdoS0MfgSopFileTypesController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0ImageType> _rep;

    public AdoS0MfgSopFileTypesController(SqlSugarRepository<AdoS0ImageType> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0MfgSopFileTypeQueryDto q)
    {
        // The normalized values feed Skip((page - 1) * pageSize), with 200 passed as the size
        // limit; for example, page 3 with pageSize 20 skips 40 rows.
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // The keyword filter applies only when the keyword has non-whitespace text. Descr is
        // null-checked, so rows without a description can still match on ImageTypeID.
        var query = _rep.AsQueryable()
            .Where(x => x.Domain == q.Domain.Trim())
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.ImageTypeID.Contains(q.Keyword!) || (x.Descr != null && x.Descr.Contains(q.Keyword!)));
        // The count runs on the filtered query before Skip/Take, so total is the full match count
        // and not the length of the page.
        var total = await query.CountAsync();
        // Sorting by descending Id gives a fixed order, so consecutive pages neither overlap nor
        // skip rows.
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
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0MfgSopFileTypeUpsertDto dto)
    {
        var entity = new AdoS0ImageType { Domain = dto.Domain.Trim(), ImageTypeID = dto.ImageTypeID.Trim(), Descr = dto.Descr };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0MfgSopFileTypeUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        entity.Domain = dto.Domain.Trim();
        entity.ImageTypeID = dto.ImageTypeID.Trim();
        entity.Descr = dto.Descr;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
