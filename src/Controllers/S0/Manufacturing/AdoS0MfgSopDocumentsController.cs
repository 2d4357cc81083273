/*
 * Serves an HTTP API over AdoS0QualitySegmentImage rows used as SOP document records: a paged,
 * keyword-searchable list, plus get, create, update and delete by id. The list filters rows by
 * domain and counts them. It then left-joins image type, line master and routing operation detail
 * to build display text, orders newest id first, and cuts one page. All handlers go through the
 * single injected repository.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// SOP 文件管理（查询 + CRUD）
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/sop-documents")]
[NonUnify]
public class AdoS0MfgSopDocumentsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0QualitySegmentImage> _rep;

    public AdoS0MfgSopDocumentsController(SqlSugarRepository<AdoS0QualitySegmentImage> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0MfgSopDocumentQueryDto q)
    {
        // Page and size go through PagingGuard.Normalize with 200 as the third argument before
        // they feed Skip and Take.
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        var domain = q.Domain.Trim();

        // The trimmed domain filters every row. The image-type and line joins below also match on
        // domain, but the routing join does not.
        var baseQuery = _rep.AsQueryable().Where(x => x.Domain == domain);

        // Applied only when the keyword is not blank. A row matches if any of the six text columns
        // contains the keyword.
        baseQuery = baseQuery.WhereIF(
            !string.IsNullOrWhiteSpace(q.Keyword),
            x => (x.Line != null && x.Line.Contains(q.Keyword!))
                || (x.ItemNum != null && x.ItemNum.Contains(q.Keyword!))
                || (x.Op != null && x.Op.Contains(q.Keyword!))
                || (x.Path != null && x.Path.Contains(q.Keyword!))
                || (x.Descr != null && x.Descr.Contains(q.Keyword!))
                || (x.Rev != null && x.Rev.Contains(q.Keyword!)));

        // Counted on the filtered base query, before joins and paging, so total covers all
        // matching rows, not just this page.
        var total = await baseQuery.CountAsync();

        // With page 3 and pageSize 20, Skip drops 40 rows and Take returns rows 41–60 of the
        // id-descending order.
        var list = await baseQuery
            .LeftJoin<AdoS0ImageType>((qsi, it) => qsi.ImageTypeID == it.ImageTypeID && qsi.Domain == it.Domain)
            .LeftJoin<AdoS0LineMaster>((qsi, it, lm) => qsi.Line == lm.Line && qsi.Domain == lm.Domain)
            // 同一物料与工序可出现在多条工艺路线中：只取 Id 最小的一行，每个 SOP 文件只列一次
            .LeftJoin<AdoS0MfgRoutingOpDetail>((qsi, it, lm, rd) => qsi.ItemNum == rd.MaterialCode && qsi.Op == rd.OperationCode
                && rd.Id == SqlFunc.Subqueryable<AdoS0MfgRoutingOpDetail>().Where(r => r.MaterialCode == rd.MaterialCode && r.OperationCode == rd.OperationCode).Min(r => r.Id))
            .OrderByDescending((qsi, it, lm, rd) => qsi.Id)
            .Select((qsi, it, lm, rd) => new
            {
                id = qsi.Id,
                line = qsi.Line,
                lineDisplay = (qsi.Line == null ? "" : lm.Line + " " + (lm.Describe ?? "")),
                itemNum = qsi.ItemNum,
                op = qsi.Op,
                opDisplay = (qsi.Op == null ? "" : rd.OperationCode + " " + (rd.OperationDescription ?? "")),
                imageTypeID = qsi.ImageTypeID,
                imgType = it.Descr,
                path = qsi.Path,
                descr = qsi.Descr,
                rev = qsi.Rev,
                sortID = qsi.SortID,
                domain = qsi.Domain,
            })
            .Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();

        return Ok(new
        {
            total,
            page,
            pageSize,
            items = list
        });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var e = await _rep.GetByIdAsync(id);
        // Returns the raw entity, without the joined display fields the list adds.
        return e != null ? Ok(e) : NotFound();
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0MfgSopDocumentUpsertDto dto)
    {
        var entity = new AdoS0QualitySegmentImage
        {
            Domain = dto.Domain.Trim(),
            Line = dto.Line,
            ItemNum = dto.ItemNum,
            Op = dto.Op,
            ImageTypeID = dto.ImageTypeID,
            Path = dto.Path,
            Descr = dto.Descr,
            Rev = dto.Rev,
            SortID = dto.SortID,
        };

        // The call's return value is unused. The response is the entity object built above.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0MfgSopDocumentUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // All nine fields are overwritten from the dto, so a field left out of the body replaces
        // the stored value with whatever the dto holds for it.
        entity.Domain = dto.Domain.Trim();
        entity.Line = dto.Line;
        entity.ItemNum = dto.ItemNum;
        entity.Op = dto.Op;
        entity.ImageTypeID = dto.ImageTypeID;
        entity.Path = dto.Path;
        entity.Descr = dto.Descr;
        entity.Rev = dto.Rev;
        entity.SortID = dto.SortID;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first lets a missing id return 404 instead of running a delete.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();
        await _rep.DeleteAsync(entity);
        return Ok(new { msg = "删除成功" });
    }
}
