/*
 * Exposes list, get, create, update and delete endpoints for preprocess element parameters, which
 * are AdoS0DevMonitor rows whose CodeType is the literal PrevProcess. Every read, update and
 * delete filters on that literal, and every write sets it. Rows of other code types therefore stay
 * out of reach of this route even when their id is supplied. Listing also requires a domain and
 * scopes to it before keyword filtering, counting and paging. Create and update copy the DTO field
 * by field, trimming domain, device number and message code.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// S0 预处理元素参数（AdoS0DevMonitor，CodeType=PrevProcess）路由：preprocess-element-params。
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/preprocess-element-params")]
[NonUnify]
public class AdoS0MfgPreprocessElementParamsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0DevMonitor> _rep;

    public AdoS0MfgPreprocessElementParamsController(SqlSugarRepository<AdoS0DevMonitor> rep)
    {
        _rep = rep;
    }

    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0DevMonitorQueryDto q)
    {
        // Paging here reads q.Page; page 4 with size 10 skips 30 rows once normalized.
        var (page, pageSize) = PagingGuard.Normalize(q.Page, q.PageSize);
        // The domain filter is always applied, not optional, and Trim needs a non-null Domain in
        // the query string.
        var domain = q.Domain.Trim();
        // Keyword matches device number, message code or either description, with the nullable
        // descriptions checked before Contains.
        var query = _rep.AsQueryable()
            .Where(x => x.Domain == domain && x.CodeType == "PrevProcess")
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.DeviceNumber.Contains(q.Keyword!)
                || (x.DeviceDescr != null && x.DeviceDescr.Contains(q.Keyword!))
                || x.MessageCode.Contains(q.Keyword!)
                || (x.CodeDescr != null && x.CodeDescr.Contains(q.Keyword!)));
        var total = await query.CountAsync();
        // Rows with no UpdateTime sort by CreateTime, newest first.
        var items = await query.OrderByDescending(x => x.UpdateTime ?? x.CreateTime).Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();
        return Ok(new { total, page, pageSize, items });
    }

    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        // An id that exists under a different CodeType still yields 404 here.
        var e = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "PrevProcess");
        return e != null ? Ok(e) : NotFound();
    }

    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0DevMonitorUpsertDto dto)
    {
        var now = DateTime.Now;
        // CreateUser falls back to UpdateUser, and CreateTime falls back to UpdateTime and then to
        // now; a body carrying only UpdateTime gets that same instant as CreateTime.
        var entity = new AdoS0DevMonitor
        {
            Domain = dto.Domain.Trim(),
            CodeType = "PrevProcess",
            DeviceNumber = dto.DeviceNumber.Trim(),
            DeviceDescr = dto.DeviceDescr,
            MessageCode = dto.MessageCode.Trim(),
            CodeDescr = dto.CodeDescr,
            ValueType = dto.ValueType,
            UM = dto.UM,
            StdValue = dto.StdValue,
            TopLimit = dto.TopLimit,
            LowLimit = dto.LowLimit,
            Ufld1 = dto.Ufld1,
            CreateUser = dto.CreateUser ?? dto.UpdateUser,
            CreateTime = dto.CreateTime ?? dto.UpdateTime ?? now,
            UpdateUser = dto.UpdateUser,
            UpdateTime = dto.UpdateTime
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0DevMonitorUpsertDto dto)
    {
        // The same CodeType filter keeps updates from reaching rows of other code types.
        var entity = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "PrevProcess");
        if (entity == null) return NotFound();
        entity.Domain = dto.Domain.Trim();
        // CodeType is reassigned so the saved row stays within this route's scope.
        entity.CodeType = "PrevProcess";
        entity.DeviceNumber = dto.DeviceNumber.Trim();
        entity.DeviceDescr = dto.DeviceDescr;
        entity.MessageCode = dto.MessageCode.Trim();
        entity.CodeDescr = dto.CodeDescr;
        entity.ValueType = dto.ValueType;
        entity.UM = dto.UM;
        entity.StdValue = dto.StdValue;
        entity.TopLimit = dto.TopLimit;
        entity.LowLimit = dto.LowLimit;
        entity.Ufld1 = dto.Ufld1;
        entity.UpdateUser = dto.UpdateUser;
        // A missing UpdateTime becomes the server time, while CreateUser and CreateTime keep their
        // stored values.
        entity.UpdateTime = dto.UpdateTime ?? DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Deletion is scoped the same way, so only PrevProcess rows can be removed through this
        // route.
        var e = await _rep.GetFirstAsync(x => x.Id == id && x.CodeType == "PrevProcess");
        if (e == null) return NotFound();
        await _rep.DeleteAsync(e);
        return Ok(new { message = "删除成功" });
    }
}
