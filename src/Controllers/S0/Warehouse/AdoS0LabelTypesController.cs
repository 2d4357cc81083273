/*
 * Provides create, read, update, delete and paged search for label code types, keyed by factory
 * and bar type, through one injected repository. Searches apply only the filters that were
 * supplied, count the matches, then return one page sorted by bar type. Writes reject a bar type
 * that already exists in the same factory with a conflict error. Update and delete return 404 for
 * an unknown id before changing anything.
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
/// S0 QRCode 类型。
/// </summary>
[ApiController]
[Route("api/s0/warehouse/label-types")]
[NonUnify]
public class AdoS0LabelTypesController : ControllerBase {
    /// <summary>
    /// This repository is the only data access used by every action here.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0BarCodeType> _rep;

    /// <summary>
    /// S0 QRCode 类型。
    /// </summary>
    public AdoS0LabelTypesController(SqlSugarRepository<AdoS0BarCodeType> rep) {
        _rep = rep;
    }

    /// <summary>
    /// 分页查询 QRCode 类型。
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0LabelTypeQueryDto q) {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // The keyword matches a substring of the bar type or of the class. The class is checked
        // for null first because it is optional. The other filters apply only when given.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Class), x => x.Class == q.Class)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword),
                x => x.BarType.Contains(q.Keyword!) ||
                     (x.Class != null && x.Class.Contains(q.Keyword!)));

        // The count is taken before Skip and Take, so it covers all filtered rows.
        var total = await query.CountAsync();
        // With page 2 and size 50, rows 51 to 100 in bar type order are returned.
        var items = await query.OrderBy(x => x.BarType)
            .Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();

        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    /// <summary>
    /// 获取 QRCode 类型详情。
    /// </summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id) {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    /// <summary>
    /// 创建 QRCode 类型。
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0LabelTypeUpsertDto dto) {
        // Bar types must be unique within one factory. The company and domain are not part of this
        // check.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId &&
                                       x.BarType == dto.BarType)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LabelTypeCodeExists, "标签类型编码已存在");
        }

        // An absent domain code becomes an empty string. The input string and class are copied as
        // sent.
        var entity = new AdoS0BarCodeType {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            BarType = dto.BarType,
            Class = dto.Class,
            InputString = dto.InputString,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 更新 QRCode 类型。
    /// </summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0LabelTypeUpsertDto dto) {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        // The record's own id is left out of the search, so an update that keeps its bar type
        // passes.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId &&
                                       x.BarType == dto.BarType)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LabelTypeCodeExists, "标签类型编码已存在");
        }

        // The request replaces all editable fields. The creation fields are left untouched, and
        // the update time is set from the server clock.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.BarType = dto.BarType;
        entity.Class = dto.Class;
        entity.InputString = dto.InputString;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 删除 QRCode 类型。
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id) {
        // Looking the record up first lets a missing id produce 404 rather than a delete that
        // affects nothing.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
