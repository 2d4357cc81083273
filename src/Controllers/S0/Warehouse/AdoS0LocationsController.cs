/*
 * Manages storage locations with create, read, update, delete and paged search through a single
 * injected repository. The search adds only the supplied filters, counts matches, and pages
 * results with locations of type "Supp" placed after all other types, then sorted by location
 * code. Create and update reject a location code already used in the same factory with a conflict
 * error. Update and delete return 404 when the id does not exist.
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
/// S0 库位维护。
/// </summary>
[ApiController]
[Route("api/s0/warehouse/locations")]
[NonUnify]
public class AdoS0LocationsController : ControllerBase {
    /// <summary>
    /// All location reads and writes go through this repository.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0LocationMaster> _rep;

    /// <summary>
    /// S0 库位维护。
    /// </summary>
    public AdoS0LocationsController(SqlSugarRepository<AdoS0LocationMaster> rep) {
        _rep = rep;
    }

    /// <summary>
    /// 分页查询库位。
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0LocationQueryDto q) {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Filters are applied only when their value is present. The keyword matches the location
        // code or the optional description, and a null description never matches.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Typed), x => x.Typed == q.Typed)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword),
                x => x.Location.Contains(q.Keyword!) ||
                     (x.Descr != null && x.Descr.Contains(q.Keyword!)));

        // The total counts all filtered rows before paging is applied.
        var total = await query.CountAsync();
        // The first sort key maps type "Supp" to 2 and every other type to 0, and location code is
        // the second key. For example, rows B (type Supp) and C (type other) come out as C, then
        // B.
        var items = await query.OrderBy(x => x.Typed == "Supp" ? 2 : 0).OrderBy(x => x.Location)
            .Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();

        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    /// <summary>
    /// 获取库位详情。
    /// </summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id) {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    /// <summary>
    /// 创建库位。
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0LocationUpsertDto dto) {
        // Location codes are unique per factory. Two factories may each hold the same code.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId &&
                                       x.Location == dto.Location)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LocationCodeExists, "库位编码已存在");
        }

        // A missing domain code is saved as an empty string. The creation time comes from the
        // server.
        var entity = new AdoS0LocationMaster {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            Location = dto.Location,
            Descr = dto.Descr,
            Storer = dto.Storer,
            Typed = dto.Typed,
            PhysicalAddress = dto.PhysicalAddress,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 更新库位。
    /// </summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0LocationUpsertDto dto) {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        // Excluding the current id lets a location keep its own code during an update without a
        // conflict.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId &&
                                       x.Location == dto.Location)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.LocationCodeExists, "库位编码已存在");
        }

        // All editable fields, including the active flag, are replaced from the request. The
        // creator and creation time are preserved.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.Location = dto.Location;
        entity.Descr = dto.Descr;
        entity.Storer = dto.Storer;
        entity.Typed = dto.Typed;
        entity.PhysicalAddress = dto.PhysicalAddress;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 删除库位。
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id) {
        // Loading the location first lets an unknown id return 404 before any delete is attempted.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
