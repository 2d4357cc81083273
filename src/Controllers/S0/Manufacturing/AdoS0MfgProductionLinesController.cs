/*
 * Serves HTTP endpoints for production line records: a filtered, paged list, lookup by id, create,
 * full update, enable toggle and delete. Every action reads and writes through the one injected
 * repository field. Update, toggle and delete first load the row by id and return 404 when it is
 * absent. Create and update clean incoming text the same way: they trim it and store blank
 * optional fields as null. They stamp creation or update times from the local server clock.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

/// <summary>
/// 基础数据·制造 - 生产线
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/production-lines")]
[NonUnify]
public class AdoS0MfgProductionLinesController : ControllerBase
{
    /// <summary>
    /// This is the only data access path for line records, and it is supplied through the
    /// constructor by dependency injection.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0LineMaster> _rep;
    public AdoS0MfgProductionLinesController(SqlSugarRepository<AdoS0LineMaster> rep) => _rep = rep;

    /// <summary>分页查询生产线列表。</summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0LineMasterQueryDto q)
    {
        // The values returned by PagingGuard.Normalize, not the raw query values, drive Skip/Take
        // and are echoed back in the response.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize);

        // Each WhereIF adds its predicate only when its condition holds, so omitted or
        // whitespace-only filters leave the query unrestricted. The filters combine with AND:
        // FactoryRefId=3 with Keyword=A matches only factory 3 lines whose code or description
        // contains A. The null checks keep rows without a description or workshop out of the
        // Contains tests.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.Line.Contains(q.Keyword!)
                || (x.Describe != null && x.Describe.Contains(q.Keyword!)))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Line), x => x.Line.Contains(q.Line!))
            .WhereIF(!string.IsNullOrWhiteSpace(q.Workshop), x => x.Workshop != null && x.Workshop.Contains(q.Workshop!))
            .WhereIF(q.IsEnabled.HasValue, x => x.IsActive == q.IsEnabled!.Value);

        // The count runs before paging, so totalCount is the number of all matching rows, not just
        // the rows on this page.
        var totalCount = await query.CountAsync();
        // Sorting by descending Id gives the pages a fixed order. With page 3 and pageSize 20,
        // this skips 40 rows and takes the next 20.
        var items = await query
            .OrderByDescending(x => x.Id)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();
        // This projects each row into an anonymous camel-case shape and adds companyName and
        // factoryName entries beside the stored columns.
        var pageItems = items.Select(x => new
        {
            id = x.Id,
            companyRefId = x.CompanyRefId,
            factoryRefId = x.FactoryRefId,
            domain = x.Domain,
            line = x.Line,
            describe = x.Describe,
            lineType = x.LineType,
            lineCategory = x.LineCategory,
            location = x.Location,
            workshop = x.Workshop,
            vLocation = x.VLocation,
            location2 = x.Location2,
            location3 = x.Location3,
            pickingLocation = x.PickingLocation,
            midLocation = x.MidLocation,
            isActive = x.IsActive,
            createUser = x.CreateUser,
            createTime = x.CreateTime,
            updateUser = x.UpdateUser,
            updateTime = x.UpdateTime,
            companyName = (string?)null,
            factoryName = (string?)null
        }).ToList();

        // The response carries the paging values actually used, so the client can work out the
        // page count from totalCount.
        return Ok(new { totalCount, page, pageSize, items = pageItems });
    }

    /// <summary>生产线详情。</summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        // A missing id yields 404; otherwise the raw entity is serialised, not the projected shape
        // used by the list endpoint.
        return entity == null ? NotFound() : Ok(entity);
    }

    /// <summary>新增生产线。</summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0LineMasterUpsertDto dto)
    {
        // A single local-time read supplies CreateTime.
        var now = DateTime.Now;
        // The required Domain and Line values are trimmed directly. Each optional text field
        // becomes null when blank, so Workshop "  " becomes null and " W1 " becomes "W1". The
        // update fields start empty because the row has not yet been edited.
        var entity = new AdoS0LineMaster
        {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            Domain = dto.Domain.Trim(),
            Line = dto.Line.Trim(),
            Describe = string.IsNullOrWhiteSpace(dto.Describe) ? null : dto.Describe.Trim(),
            LineType = string.IsNullOrWhiteSpace(dto.LineType) ? null : dto.LineType.Trim(),
            LineCategory = string.IsNullOrWhiteSpace(dto.LineCategory) ? null : dto.LineCategory.Trim(),
            Location = string.IsNullOrWhiteSpace(dto.Location) ? null : dto.Location.Trim(),
            Workshop = string.IsNullOrWhiteSpace(dto.Workshop) ? null : dto.Workshop.Trim(),
            VLocation = string.IsNullOrWhiteSpace(dto.VLocation) ? null : dto.VLocation.Trim(),
            Location2 = string.IsNullOrWhiteSpace(dto.Location2) ? null : dto.Location2.Trim(),
            Location3 = string.IsNullOrWhiteSpace(dto.Location3) ? null : dto.Location3.Trim(),
            PickingLocation = string.IsNullOrWhiteSpace(dto.PickingLocation) ? null : dto.PickingLocation.Trim(),
            MidLocation = string.IsNullOrWhiteSpace(dto.MidLocation) ? null : dto.MidLocation.Trim(),
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = now,
            UpdateUser = null,
            UpdateTime = null
        };
        // This inserts the row; the response returns the local entity object built above.
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>编辑生产线。</summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0LineMasterUpsertDto dto)
    {
        // The existing row is loaded first, so a missing id returns 404 before any write.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // Every editable column is overwritten from the body, so omitted optional fields clear
        // stored values. CreateUser and CreateTime keep their loaded values.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.Domain = dto.Domain.Trim();
        entity.Line = dto.Line.Trim();
        entity.Describe = string.IsNullOrWhiteSpace(dto.Describe) ? null : dto.Describe.Trim();
        entity.LineType = string.IsNullOrWhiteSpace(dto.LineType) ? null : dto.LineType.Trim();
        entity.LineCategory = string.IsNullOrWhiteSpace(dto.LineCategory) ? null : dto.LineCategory.Trim();
        entity.Location = string.IsNullOrWhiteSpace(dto.Location) ? null : dto.Location.Trim();
        entity.Workshop = string.IsNullOrWhiteSpace(dto.Workshop) ? null : dto.Workshop.Trim();
        entity.VLocation = string.IsNullOrWhiteSpace(dto.VLocation) ? null : dto.VLocation.Trim();
        entity.Location2 = string.IsNullOrWhiteSpace(dto.Location2) ? null : dto.Location2.Trim();
        entity.Location3 = string.IsNullOrWhiteSpace(dto.Location3) ? null : dto.Location3.Trim();
        entity.PickingLocation = string.IsNullOrWhiteSpace(dto.PickingLocation) ? null : dto.PickingLocation.Trim();
        entity.MidLocation = string.IsNullOrWhiteSpace(dto.MidLocation) ? null : dto.MidLocation.Trim();
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;

        // The whole entity is written back, including the columns just reassigned.
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>切换启用状态。</summary>
    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleEnabledAsync(long id, [FromBody] AdoS0ToggleEnabledDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // Only the active flag and the update time change. The other columns are written back with
        // the values just loaded.
        entity.IsActive = dto.IsEnabled;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        // This returns a small summary of the new state instead of the full entity.
        return Ok(new { id = entity.Id, isEnabled = entity.IsActive, updateTime = entity.UpdateTime });
    }

    /// <summary>删除生产线。</summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first lets a missing id return 404 instead of attempting the delete.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
