/*
 * Exposes CRUD endpoints for item substitute detail rows through one SqlSugar repository, with a
 * paged list filtered by domain and a free-text keyword. Create and update trim the item codes and
 * domain before storing them, and take timestamps from the request when given, otherwise from
 * server local time.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Sales;

[ApiController]
[Route("api/s0/sales/item-substitute-details")]
[NonUnify]
public class AdoS0ItemSubstituteDetailsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0ItemSubstituteDetail> _rep;

    public AdoS0ItemSubstituteDetailsController(SqlSugarRepository<AdoS0ItemSubstituteDetail> rep) => _rep = rep;

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ItemSubstituteDetailQueryDto q)
    {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Domain must match exactly. Keyword matches if it appears in ParentItem, ItemNum,
        // SubstituteItem or the nullable Remark.
        var query = _rep.AsQueryable()
            .WhereIF(!string.IsNullOrWhiteSpace(q.Domain), x => x.Domain == q.Domain)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.ParentItem.Contains(q.Keyword!) || x.ItemNum.Contains(q.Keyword!) ||
                x.SubstituteItem.Contains(q.Keyword!) || (x.Remark != null && x.Remark.Contains(q.Keyword!)));

        // Total counts all filtered rows before paging; the page itself is newest first, for
        // example Page 2 with PageSize 10 skips 10 and takes rows 11 to 20.
        var total = await query.CountAsync();
        var data = await query
            .OrderByDescending(x => x.CreateTime)
            .Skip((q.Page - 1) * q.PageSize)
            .Take(q.PageSize)
            .ToListAsync();

        return Ok(new { Total = total, q.Page, q.PageSize, Data = data });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id) =>
        await _rep.GetByIdAsync(id) is { } d ? Ok(d) : NotFound();

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ItemSubstituteDetailUpsertDto dto)
    {
        // The three item codes and Domain are trimmed, so " A01 " is stored as "A01" and keyword
        // and domain filters compare against trimmed values. A client-supplied CreateTime wins
        // over the server clock.
        var now = DateTime.Now;
        var entity = new AdoS0ItemSubstituteDetail
        {
            ParentItem = dto.ParentItem.Trim(),
            ItemNum = dto.ItemNum.Trim(),
            SubstituteItem = dto.SubstituteItem.Trim(),
            SubstituteQty = dto.SubstituteQty,
            Remark = dto.Remark,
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
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ItemSubstituteDetailUpsertDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null)
        {
            return NotFound();
        }

        // All editable fields are replaced from the DTO. CreateUser and CreateTime are not
        // touched, and UpdateTime falls back to server local time only when the request omits it.
        entity.ParentItem = dto.ParentItem.Trim();
        entity.ItemNum = dto.ItemNum.Trim();
        entity.SubstituteItem = dto.SubstituteItem.Trim();
        entity.SubstituteQty = dto.SubstituteQty;
        entity.Remark = dto.Remark;
        entity.Domain = dto.Domain.Trim();
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;

        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Looking the row up first turns an unknown id into a 404 response before any delete is
        // issued.
        if (await _rep.GetByIdAsync(id) is not { } d)
        {
            return NotFound();
        }

        await _rep.DeleteAsync(d);
        return Ok(new { Message = "删除成功" });
    }
}
