/*
 * Exposes create, read, update, delete and paged search over item packing specifications, all
 * through one injected repository. The paged query adds only the filters the caller supplied,
 * counts the matches, then fetches one page ordered by item number. Create and update first look
 * for a record with the same factory and item number and answer with a conflict error if one
 * exists. Update and delete load the record first so that a missing id gives 404 before anything
 * is written.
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
/// S0 物料包装规格。
/// </summary>
[ApiController]
[Route("api/s0/warehouse/item-packs")]
[NonUnify]
public class AdoS0ItemPacksController : ControllerBase {
    /// <summary>
    /// Every action reads and writes packing specifications through this one repository.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0ItemPackMaster> _rep;

    /// <summary>
    /// S0 物料包装规格。
    /// </summary>
    public AdoS0ItemPacksController(SqlSugarRepository<AdoS0ItemPackMaster> rep) {
        _rep = rep;
    }

    /// <summary>
    /// 分页查询物料包装规格。
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ItemPackQueryDto q) {
        (q.Page, q.PageSize) = PagingGuard.Normalize(q.Page, q.PageSize, 200);
        // Each WhereIF adds its predicate only when its condition holds, so a blank or absent
        // filter leaves that column unrestricted. The keyword is matched as a substring of the
        // item number only.
        var query = _rep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.DomainCode), x => x.DomainCode == q.DomainCode)
            .WhereIF(!string.IsNullOrWhiteSpace(q.PackingType), x => x.PackingType == q.PackingType)
            .WhereIF(q.IsActive.HasValue, x => x.IsActive == q.IsActive!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(q.Keyword), x => x.ItemNum.Contains(q.Keyword!));

        // The total is counted on the filtered query before paging, so it reports every match
        // rather than the size of one page.
        var total = await query.CountAsync();
        // Ordering by item number keeps pages stable. For example, page 3 with size 20 skips 40
        // rows and takes the next 20.
        var items = await query.OrderBy(x => x.ItemNum)
            .Skip((q.Page - 1) * q.PageSize).Take(q.PageSize).ToListAsync();

        // The page and size sent back are the values after normalization, which may differ from
        // what the caller asked for.
        return Ok(new { total, page = q.Page, pageSize = q.PageSize, items });
    }

    /// <summary>
    /// 获取物料包装规格详情。
    /// </summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetAsync(long id) {
        var entity = await _rep.GetByIdAsync(id);
        return entity == null ? NotFound() : Ok(entity);
    }

    /// <summary>
    /// 创建物料包装规格。
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ItemPackUpsertDto dto) {
        // Uniqueness is checked per factory and item number, so the same item may exist once in
        // each factory whatever the company.
        if (await _rep.IsAnyAsync(x => x.FactoryRefId == dto.FactoryRefId &&
                                       x.ItemNum == dto.ItemNum)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.ItemPackCodeExists, "物料包装规格已存在");
        }

        // A null domain code is stored as an empty string. The creation time comes from the server
        // clock, not from the request.
        var entity = new AdoS0ItemPackMaster {
            CompanyRefId = dto.CompanyRefId,
            FactoryRefId = dto.FactoryRefId,
            DomainCode = dto.DomainCode ?? string.Empty,
            ItemNum = dto.ItemNum,
            PackingQty = dto.PackingQty,
            SmallPackingQty = dto.SmallPackingQty,
            PackingType = dto.PackingType,
            NetWeight = dto.NetWeight,
            WeightUM = dto.WeightUM,
            Length = dto.Length,
            Width = dto.Width,
            High = dto.High,
            IssSpecific = dto.IssSpecific,
            CustItem = dto.CustItem,
            Remark = dto.Remark,
            IsActive = dto.IsActive,
            CreateUser = dto.CreateUser,
            CreateTime = DateTime.Now
        };
        await _rep.AsInsertable(entity).ExecuteReturnEntityAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 更新物料包装规格。
    /// </summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ItemPackUpsertDto dto) {
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        // The record being edited is excluded, so saving it with its own factory and item number
        // unchanged does not count as a duplicate.
        if (await _rep.IsAnyAsync(x => x.Id != id && x.FactoryRefId == dto.FactoryRefId &&
                                       x.ItemNum == dto.ItemNum)) {
            return AdoS0ApiErrors.Conflict(AdoS0ErrorCodes.ItemPackCodeExists, "物料包装规格已存在");
        }

        // Every editable field is overwritten from the request, including nulls. The creation user
        // and time stay as they were.
        entity.CompanyRefId = dto.CompanyRefId;
        entity.FactoryRefId = dto.FactoryRefId;
        entity.DomainCode = dto.DomainCode ?? string.Empty;
        entity.ItemNum = dto.ItemNum;
        entity.PackingQty = dto.PackingQty;
        entity.SmallPackingQty = dto.SmallPackingQty;
        entity.PackingType = dto.PackingType;
        entity.NetWeight = dto.NetWeight;
        entity.WeightUM = dto.WeightUM;
        entity.Length = dto.Length;
        entity.Width = dto.Width;
        entity.High = dto.High;
        entity.IssSpecific = dto.IssSpecific;
        entity.CustItem = dto.CustItem;
        entity.Remark = dto.Remark;
        entity.IsActive = dto.IsActive;
        entity.UpdateUser = dto.UpdateUser;
        entity.UpdateTime = DateTime.Now;
        await _rep.AsUpdateable(entity).ExecuteCommandAsync();
        return Ok(entity);
    }

    /// <summary>
    /// 删除物料包装规格。
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id) {
        // The record is loaded first so that an unknown id returns 404 instead of a silent no-op
        // delete.
        var entity = await _rep.GetByIdAsync(id);
        if (entity == null) {
            return NotFound();
        }

        await _rep.DeleteAsync(entity);
        return Ok(new { message = "删除成功" });
    }
}
