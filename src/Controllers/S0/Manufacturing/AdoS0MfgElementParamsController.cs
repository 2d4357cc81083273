/*
 * Exposes create, read, update and delete endpoints for device monitoring standard values, with
 * every operation confined to rows whose CodeType is "Prod". Each read, update and delete looks
 * rows up with that filter, so rows of any other code type behave as absent and return 404. Create
 * and update both force CodeType to "Prod". Listing requires a domain, takes an optional keyword,
 * and returns a total alongside one page of items.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// 元素设备监测标准值 CRUD —— 基于 <see cref="AdoS0DevMonitor"/> 生产态
/// （<c>CODE_TYPE='Prod'</c>）。
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/element-params")]
[NonUnify]
public class AdoS0MfgElementParamsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0DevMonitor> _rep;

    public AdoS0MfgElementParamsController(SqlSugarRepository<AdoS0DevMonitor> rep) => _rep = rep;

    /// <summary>分页查询（Domain 强制，返显限定生产态<c>CODE_TYPE='Prod'</c>）。</summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0DevMonitorQueryDto q)
    {
        (int page, int pageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // Domain is trimmed and then matched exactly, so surrounding spaces in the request do not
        // change the result.
        var domain = q.Domain.Trim();
        // The keyword is a substring match on any of four fields, and the nullable descriptions
        // are null-checked first. The Prod and domain filters always apply.
        var query = _rep.AsQueryable()
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.DeviceNumber.Contains(q.Keyword!) || (x.DeviceDescr != null && x.DeviceDescr.Contains(q.Keyword!)) ||
                x.MessageCode.Contains(q.Keyword!) || (x.CodeDescr != null && x.CodeDescr.Contains(q.Keyword!)))
            .Where(x => x.Domain == domain && x.CodeType == "Prod");

        // Counting the filtered query before paging makes total cover every match, not just the
        // current page.
        var total = await query.CountAsync();
        // Rows that were never updated sort by CreateTime instead. With page 3 and size 20, the
        // first 40 rows are skipped.
        var items = await query.OrderByDescending(x => x.UpdateTime ?? x.CreateTime)
            .Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        return Ok(new { total, page, pageSize, items });
    }

    /// <summary>按主键查询。</summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "Prod");
        return entity != null ? Ok(entity) : NotFound();
    }

    /// <summary>新增（CODE_TYPE 服务端固定 <c>Prod</c>）。</summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0DevMonitorUpsertDto dto)
    {
        // Now is used only when the request gives neither CreateTime nor UpdateTime.
        var now = DateTime.Now;
        var entity = new AdoS0DevMonitor
        {
            Domain = dto.Domain.Trim(), CodeType = "Prod",
            DeviceNumber = dto.DeviceNumber.Trim(), DeviceDescr = dto.DeviceDescr,
            MessageCode = dto.MessageCode.Trim(), CodeDescr = dto.CodeDescr, ValueType = dto.ValueType, UM = dto.UM,
            StdValue = dto.StdValue, TopLimit = dto.TopLimit, LowLimit = dto.LowLimit,
            Ufld1 = dto.Ufld1,
            CreateUser = dto.CreateUser ?? dto.UpdateUser, CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
            UpdateUser = dto.UpdateUser, UpdateTime = dto.UpdateTime
        };
        // The value returned by the insert is discarded, and the response returns the local entity
        // object.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>修改。</summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0DevMonitorUpsertDto dto)
    {
        // A row of any other code type counts as missing and gets 404.
        var entity = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "Prod");
        if (entity == null) return NotFound();
        // CodeType is rewritten to "Prod" on every update.
        entity.Domain = dto.Domain.Trim(); entity.CodeType = "Prod";
        entity.DeviceNumber = dto.DeviceNumber.Trim(); entity.DeviceDescr = dto.DeviceDescr;
        entity.MessageCode = dto.MessageCode.Trim(); entity.CodeDescr = dto.CodeDescr; entity.ValueType = dto.ValueType; entity.UM = dto.UM;
        entity.StdValue = dto.StdValue; entity.TopLimit = dto.TopLimit; entity.LowLimit = dto.LowLimit;
        entity.Ufld1 = dto.Ufld1;
        // CreateUser and CreateTime are left untouched. UpdateTime falls back to the current time.
        entity.UpdateUser = dto.UpdateUser; entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>删除。</summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Only Prod rows can be deleted this way. Other ids return 404.
        var entity = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "Prod");
        if (entity == null) return NotFound();
        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
