/*
 * Serves HTTP endpoints for routing operation detail rows: a keyword-filtered paged list, lookup
 * by id, create, full update, enable toggle and delete, all through one injected SqlSugar
 * repository. Create and update pass the body through ValidateUpsert, which yields the first
 * missing-field message as a 400. They then pass it through ApplyUpsert, the single place that
 * copies and cleans body fields onto the entity; create reaches ApplyUpsert through MapToEntity.
 * Create stamps CreatedAt, while update and toggle stamp UpdatedAt, all from local server time.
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
/// 基础数据·制造 - 工艺路线工序明细（路线级单值属性，按工艺路线行对齐）
/// </summary>
[ApiController]
[Route("api/s0/manufacturing/routing-op-details")]
[NonUnify]
public class AdoS0MfgRoutingOpDetailsController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0MfgRoutingOpDetail> _rep;
    public AdoS0MfgRoutingOpDetailsController(SqlSugarRepository<AdoS0MfgRoutingOpDetail> rep) => _rep = rep;

    /// <summary>分页查询工艺路线工序明细列表（关键字匹配工艺路线/物料/工序/工作中心）。</summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0MfgRoutingOpDetailQueryDto q)
    {
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize);

        // The keyword matches when any of the six text columns contains it. These columns are used
        // without null checks, and ApplyUpsert stores empty strings rather than null in the two
        // optional ones.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x =>
                x.RouteCode.Contains(q.Keyword!)
                || x.RouteName.Contains(q.Keyword!)
                || x.MaterialCode.Contains(q.Keyword!)
                || x.OperationCode.Contains(q.Keyword!)
                || x.OperationDescription.Contains(q.Keyword!)
                || x.WorkCenterCode.Contains(q.Keyword!))
            .WhereIF(q.IsEnabled.HasValue, x => x.IsEnabled == q.IsEnabled!.Value);

        // The count runs before paging, so totalCount covers every matching row.
        var totalCount = await query.CountAsync();
        // Chained SqlSugar OrderBy calls add sort keys, giving route code first, then sort number
        // within a route, then Id as a tiebreaker. Page 2 with pageSize 50 skips 50 rows and takes
        // 50.
        var items = await query
            .OrderBy(x => x.RouteCode)
            .OrderBy(x => x.SortNo)
            .OrderBy(x => x.Id)
            .Skip((page - 1) * pageSize)
            .Take(pageSize)
            .ToListAsync();

        // Entities are returned as stored, with no projection.
        return Ok(new { totalCount, page, pageSize, items });
    }

    /// <summary>工艺路线工序明细详情。</summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id)
    {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    /// <summary>新增工艺路线工序明细。</summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0MfgRoutingOpDetailUpsertDto dto)
    {
        // Validation runs before any write, so a body missing a required code is rejected with a
        // message and nothing is inserted.
        var validationMessage = ValidateUpsert(dto);
        if (validationMessage != null) return BadRequest(new { message = validationMessage });

        var entity = MapToEntity(dto);
        // CreatedAt is stamped here rather than in ApplyUpsert, so updates never change it.
        entity.CreatedAt = DateTime.Now;
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>编辑工艺路线工序明细。</summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0MfgRoutingOpDetailUpsertDto dto)
    {
        // The body is checked before the row is loaded, so an invalid body gives 400 even when the
        // id does not exist.
        var validationMessage = ValidateUpsert(dto);
        if (validationMessage != null) return BadRequest(new { message = validationMessage });

        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        ApplyUpsert(entity, dto);
        entity.UpdatedAt = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>切换启用状态。</summary>
    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleEnabledAsync(long id, [FromBody] AdoS0ToggleEnabledDto dto)
    {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        // Only the flag and UpdatedAt change; the full entity is then written back and returned.
        entity.IsEnabled = dto.IsEnabled;
        entity.UpdatedAt = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>删除工艺路线工序明细。</summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        // Loading first lets a missing id return 404 instead of attempting the delete.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) return NotFound();

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }

    /// <summary>
    /// This checks the four required codes in a fixed order and returns the first failure's
    /// message, or null when all are present. A body missing both RouteCode and MaterialCode
    /// reports only the route code message.
    /// </summary>
    private static string? ValidateUpsert(AdoS0MfgRoutingOpDetailUpsertDto dto)
    {
        if (string.IsNullOrWhiteSpace(dto.RouteCode)) return "工艺路线编码不能为空";
        if (string.IsNullOrWhiteSpace(dto.RouteName)) return "工艺路线名称不能为空";
        if (string.IsNullOrWhiteSpace(dto.MaterialCode)) return "物料编码不能为空";
        if (string.IsNullOrWhiteSpace(dto.OperationCode)) return "工序编码不能为空";
        return null;
    }

    /// <summary>
    /// This starts from a default entity and fills it with the same rules used for editing, so
    /// create and update cannot drift apart.
    /// </summary>
    private static AdoS0MfgRoutingOpDetail MapToEntity(AdoS0MfgRoutingOpDetailUpsertDto dto)
    {
        var entity = new AdoS0MfgRoutingOpDetail();
        ApplyUpsert(entity, dto);
        return entity;
    }

    /// <summary>
    /// This copies every body field onto the entity. The four required codes are trimmed as they
    /// are, which relies on ValidateUpsert having ruled out null. OperationDescription and
    /// WorkCenterCode become empty strings when null, and MilestoneOperation and SupplierCode
    /// become null when blank.
    /// </summary>
    private static void ApplyUpsert(AdoS0MfgRoutingOpDetail e, AdoS0MfgRoutingOpDetailUpsertDto dto)
    {
        e.CompanyRefId = dto.CompanyRefId;
        e.FactoryRefId = dto.FactoryRefId;
        e.RouteCode = dto.RouteCode.Trim();
        e.RouteName = dto.RouteName.Trim();
        e.MaterialCode = dto.MaterialCode.Trim();
        e.OperationCode = dto.OperationCode.Trim();
        e.OperationDescription = (dto.OperationDescription ?? string.Empty).Trim();
        e.WorkCenterCode = (dto.WorkCenterCode ?? string.Empty).Trim();
        e.MilestoneOperation = string.IsNullOrWhiteSpace(dto.MilestoneOperation) ? null : dto.MilestoneOperation.Trim();
        // The custom text and decimal fields are copied unchanged, with no trimming or
        // blank-to-null conversion.
        e.Ufld1 = dto.Ufld1;
        e.Ufld2 = dto.Ufld2;
        e.UDeci1 = dto.UDeci1;
        e.Ufld3 = dto.Ufld3;
        e.Ufld4 = dto.Ufld4;
        e.Ufld5 = dto.Ufld5;
        e.UDeci2 = dto.UDeci2;
        e.Ufld6 = dto.Ufld6;
        e.Ufld7 = dto.Ufld7;
        e.Ufld8 = dto.Ufld8;
        e.UDeci3 = dto.UDeci3;
        e.Ufld9 = dto.Ufld9;
        e.UDeci4 = dto.UDeci4;
        e.UDeci5 = dto.UDeci5;
        e.SupplierCode = string.IsNullOrWhiteSpace(dto.SupplierCode) ? null : dto.SupplierCode.Trim();
        e.OutsourcedLeadTime = dto.OutsourcedLeadTime;
        e.SortNo = dto.SortNo;
        e.IsEnabled = dto.IsEnabled;
        e.IsConfirm = dto.IsConfirm;
        e.CommentIndex = dto.CommentIndex;
        // A null CreateUser keeps the current value: an update that omits it preserves the stored
        // creator, and a new entity keeps its default. UpdateUser is always taken from the body,
        // even on create.
        e.CreateUser = dto.CreateUser ?? e.CreateUser;
        e.UpdateUser = dto.UpdateUser;
    }
}
