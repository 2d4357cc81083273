/*
 * Serves create, read, update and delete endpoints for product-structure lines. Each line is a
 * parent-material to component-material row with quantities, effectivity and a structure type, and
 * it has a child table of operation numbers. Writes first validate the DTO, then confirm that both
 * material ids exist in the item master for the same company and factory, then change the master
 * row and rebuild its op rows inside one transaction. The paged list adds item numbers and
 * descriptions to each row and marks phantom data: a material counts as phantom when it is the
 * component of any row whose structure type is "X". Create and update end by re-reading the row
 * through the detail endpoint.
 */
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Dto.S0.Sales;
using Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;
using Admin.NET.Plugin.DradaVo.Entity.S0.Sales;
using Admin.NET.Plugin.DradaVo.Infrastructure;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;

namespace Admin.NET.Plugin.DradaVo.Controllers.S0.Manufacturing;

[ApiController]
[Route("api/s0/manufacturing/standard-bom-lines")]
[NonUnify]
public class AdoS0ProductStructuresController : ControllerBase
{
    private readonly SqlSugarRepository<AdoS0ProductStructureMaster> _masterRep;
    private readonly SqlSugarRepository<AdoS0ProductStructureOp> _opRep;
    /// <summary>
    /// The item master repository is used to resolve keyword matches and descriptions, and to check
    /// that referenced materials belong to the same company and factory.
    /// </summary>
    private readonly SqlSugarRepository<AdoS0ItemMaster> _materialRep;

    public AdoS0ProductStructuresController(
        SqlSugarRepository<AdoS0ProductStructureMaster> masterRep,
        SqlSugarRepository<AdoS0ProductStructureOp> opRep,
        SqlSugarRepository<AdoS0ItemMaster> materialRep)
    {
        _masterRep = masterRep;
        _opRep = opRep;
        _materialRep = materialRep;
    }

    /// <summary>
    /// 分页查询（keyword 模糊匹配物料编码/描述）
    /// </summary>
    [HttpGet]
    public async Task<IActionResult> GetPagedAsync([FromQuery] AdoS0ProductStructureQueryDto q)
    {
        // Page and page size go through PagingGuard, with 200 passed along, before they feed
        // Skip/Take below.
        var (page, pageSize) = PagingGuard.Normalize(q.EffectivePage, q.PageSize, 200);

        var query = _masterRep.AsQueryable()
            .WhereIF(q.CompanyRefId.HasValue, x => x.CompanyRefId == q.CompanyRefId!.Value)
            .WhereIF(q.FactoryRefId.HasValue, x => x.FactoryRefId == q.FactoryRefId!.Value)
            .WhereIF(q.IsEnabled.HasValue, x => x.IsEnabled == q.IsEnabled!.Value);

        // keyword 模糊匹配（父件或子件物料编码 / 描述）
        if (!string.IsNullOrWhiteSpace(q.Keyword) && q.CompanyRefId.HasValue && q.FactoryRefId.HasValue)
        {
            var kw = q.Keyword!.Trim();
            var matMasterIds = await _materialRep.AsQueryable()
                .Where(i => i.CompanyRefId == q.CompanyRefId!.Value
                        && i.FactoryRefId == q.FactoryRefId!.Value
                        && (i.ItemNum.Contains(kw) || i.Descr.Contains(kw)))
                .Select(i => i.Id)
                .ToListAsync();
            // No matching materials means no row can match, so an empty page is returned without
            // querying the master table.
            if (matMasterIds.Count == 0)
                return Ok(new { total = 0, page, pageSize, items = Array.Empty<object>() });
            query = query.Where(m => matMasterIds.Contains(m.ParentMaterialId) || matMasterIds.Contains(m.ComponentMaterialId));
        }

        var total = await query.CountAsync();
        // Newest rows come first; for example, page 3 with page size 20 skips 40 rows and takes
        // the next 20.
        var list = await query.OrderByDescending(x => x.CreatedAt).Skip((page - 1) * pageSize).Take(pageSize).ToListAsync();

        if (list.Count == 0)
            return Ok(new { total, page, pageSize, items = list });

        // Without explicit filters, the phantom lookup and op aggregation use the first row's
        // factory and company, so they are scoped to that single context.
        var factoryId = q.FactoryRefId ?? list[0].FactoryRefId;
        var companyId = q.CompanyRefId ?? list[0].CompanyRefId;

        // 查 X 虚拟件成员集合（结构类别 X，工厂+组织上下文）
        var phantomMemberIds = await _masterRep.AsQueryable()
            .Where(x => x.FactoryRefId == factoryId && x.CompanyRefId == companyId
                     && x.StructureType != null && x.StructureType.ToUpper() == "X")
            .Select(x => x.ComponentMaterialId)
            .Distinct()
            .ToListAsync();

        var phantomSet = phantomMemberIds.ToHashSet();

        var materialIds = list
            .SelectMany(m => new[] { m.ParentMaterialId, m.ComponentMaterialId })
            .Distinct()
            .ToList();

        // One query loads both parent and component items for the page; a missing item falls back
        // to empty strings below.
        var materials = await _materialRep.AsQueryable()
            .Where(i => materialIds.Contains(i.Id))
            .ToListAsync();

        var matMap = materials.ToDictionary(i => i.Id, i => i);

        var pids = list.Select(x => x.ParentMaterialId).Distinct().ToList();
        var cids = list.Select(x => x.ComponentMaterialId).Distinct().ToList();
        // Ops are read across every master row in the factory. The parent and component id lists
        // are filtered independently, so extra pairings can load, but the lookup by exact pair
        // below picks the right group.
        var ops = await _opRep.AsQueryable()
            .Where(o => o.FactoryRefId == factoryId && pids.Contains(o.ParentMaterialId) && cids.Contains(o.ComponentMaterialId))
            .OrderBy(o => o.Op)
            .ToListAsync();

        // Each (parent, component) pair maps to its distinct op numbers joined in ascending order;
        // for example, ops 20, 10, 20 give "10,20".
        var aggMap = ops.GroupBy(o => (o.ParentMaterialId, o.ComponentMaterialId))
            .ToDictionary(g => g.Key, g => string.Join(",", g.Select(x => x.Op).Distinct().OrderBy(x => x)));

        var items = list.Select(m =>
        {
            matMap.TryGetValue(m.ParentMaterialId, out var pm);
            matMap.TryGetValue(m.ComponentMaterialId, out var cm);
            // 虚拟父件标志 / 虚拟行标志 / 虚拟行显示合并工序
            var parentIsPhantom = phantomSet.Contains(m.ParentMaterialId) ? "X" : "";
            var thisRowIsPhantom = string.Equals(m.StructureType, "X", StringComparison.OrdinalIgnoreCase) ? "是" : "";
            string opDisplay;
            // A non-X row under a phantom parent shows the merged op list for its pair; every
            // other row shows its own LineOp, or empty when it has none.
            if (phantomSet.Contains(m.ParentMaterialId) && !string.Equals(m.StructureType, "X", StringComparison.OrdinalIgnoreCase))
                opDisplay = aggMap.TryGetValue((m.ParentMaterialId, m.ComponentMaterialId), out var s) ? s : "";
            else
                opDisplay = m.LineOp.HasValue ? m.LineOp.Value.ToString() : "";
            return new
            {
                m.Id,
                m.CompanyRefId,
                m.FactoryRefId,
                m.ParentMaterialId,
                parentItemNum = pm?.ItemNum ?? "",
                parentDescr = pm?.Descr ?? "",
                m.ComponentMaterialId,
                componentItemNum = cm?.ItemNum ?? "",
                componentDescr = cm?.Descr ?? "",
                materialDescr = cm?.Descr ?? "",
                parentItemIsPhantom = parentIsPhantom,
                thisRowIsPhantom,
                m.StructureType,
                m.UM,
                m.StartEff,
                m.EndEff,
                m.Qty,
                opDisplay,
                m.Refs,
                m.Remark,
                m.Scrap,
                m.QtyConsumed,
                m.LineOp,
                m.IsEnabled,
                m.CreatedAt,
                m.UpdatedAt
            };
        }).ToList();

        return Ok(new { total, page, pageSize, items });
    }

    /// <summary>
    /// 单条详情（含 OpNos）
    /// </summary>
    [HttpGet("{id:long}")]
    public async Task<IActionResult> GetDetailAsync(long id)
    {
        var m = await _masterRep.GetByIdAsync(id);
        if (m == null)
            return NotFound();

        // Op numbers come back in SortNo order, which SyncOpsAsync assigns ascending by op number.
        var opNos = await _opRep.AsQueryable()
            .Where(o => o.ProductStructureMasterId == id)
            .OrderBy(o => o.SortNo)
            .Select(o => o.Op)
            .ToListAsync();

        return Ok(new { m, opNos });
    }

    /// <summary>
    /// 新增（开启事务，主表+工序子表全部含 FactoryRefId）
    /// </summary>
    [HttpPost]
    public async Task<IActionResult> CreateAsync([FromBody] AdoS0ProductStructureUpsertDto dto)
    {
        // Rule and material checks run before the transaction opens, so invalid requests write
        // nothing.
        var err = AdoS0ProductStructureRules.ValidateUpsert(dto);
        if (err != null)
            return BadRequest(new { message = err });

        var matErr = await ValidateMaterialRefsAsync(dto.CompanyRefId, dto.FactoryRefId, dto.ParentMaterialId, dto.ComponentMaterialId);
        if (matErr != null)
            return BadRequest(new { message = matErr });

        var db = _masterRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            var entity = MapMaster(dto);
            entity.CreatedAt = DateTime.Now;

            // The insert returns the entity with its generated Id, which the op rows need as their
            // master reference.
            entity = await _masterRep.AsInsertable(entity).ExecuteReturnEntityAsync();

            await SyncOpsAsync(entity.Id, dto, entity.ParentMaterialId, entity.ComponentMaterialId);

            await db.Ado.CommitTranAsync();

            // The response is the detail re-read after commit.
            return await GetDetailAsync(entity.Id);
        }
        catch
        {
            // Any failure in the insert or the op sync rolls back both tables, and the exception
            // is rethrown to the caller.
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    /// <summary>
    /// 编辑（开启事务，主表更新+工序子表全量替换，均含 FactoryRefId）
    /// </summary>
    [HttpPut("{id:long}")]
    public async Task<IActionResult> UpdateAsync(long id, [FromBody] AdoS0ProductStructureUpsertDto dto)
    {
        var err = AdoS0ProductStructureRules.ValidateUpsert(dto);
        if (err != null)
            return BadRequest(new { message = err });

        var existing = await _masterRep.GetByIdAsync(id);
        if (existing == null)
            return NotFound();

        var matErr = await ValidateMaterialRefsAsync(dto.CompanyRefId, dto.FactoryRefId, dto.ParentMaterialId, dto.ComponentMaterialId);
        if (matErr != null)
            return BadRequest(new { message = matErr });

        var db = _masterRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            ApplyMaster(existing, dto);
            existing.UpdatedAt = DateTime.Now;
            // All mapped fields, including IsEnabled, are overwritten from the DTO; CreatedAt
            // stays as loaded.
            await _masterRep.AsUpdateable(existing).ExecuteCommandAsync();

            // Op rows are fully replaced: every existing one for this master is deleted, then
            // rebuilt from dto.OpNos, so an empty or null list leaves the line with no ops.
            await _opRep.AsDeleteable().Where(o => o.ProductStructureMasterId == id).ExecuteCommandAsync();

            await SyncOpsAsync(id, dto, existing.ParentMaterialId, existing.ComponentMaterialId);

            await db.Ado.CommitTranAsync();

            return await GetDetailAsync(id);
        }
        catch
        {
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    /// <summary>
    /// 启用/禁用
    /// </summary>
    [HttpPatch("{id:long}/toggle-enabled")]
    public async Task<IActionResult> ToggleEnabledAsync(long id, [FromBody] AdoS0ToggleEnabledDto dto)
    {
        var entity = await _masterRep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();

        // This write runs without a transaction and changes only IsEnabled and UpdatedAt on the
        // loaded entity before saving it.
        entity.IsEnabled = dto.IsEnabled;
        entity.UpdatedAt = DateTime.Now;
        await _masterRep.AsUpdateable(entity).ExecuteCommandAsync();

        return Ok(entity);
    }

    /// <summary>
    /// 删除（开启事务，同时清理子表工序）
    /// </summary>
    [HttpDelete("{id:long}")]
    public async Task<IActionResult> DeleteAsync(long id)
    {
        var entity = await _masterRep.GetByIdAsync(id);
        if (entity == null)
            return NotFound();

        var db = _masterRep.Context;
        await db.Ado.BeginTranAsync();
        try
        {
            // Child op rows are removed before the master row, and both deletions share one
            // transaction.
            await _opRep.AsDeleteable().Where(o => o.ProductStructureMasterId == id).ExecuteCommandAsync();
            await _masterRep.DeleteAsync(entity);

            await db.Ado.CommitTranAsync();
            return Ok(new { message = "删除成功" });
        }
        catch
        {
            await db.Ado.RollbackTranAsync();
            throw;
        }
    }

    /// <summary>
    /// Builds a new master from the DTO; Id and timestamps are left for the caller or the database.
    /// </summary>
    private static AdoS0ProductStructureMaster MapMaster(AdoS0ProductStructureUpsertDto dto)
    {
        var m = new AdoS0ProductStructureMaster();
        ApplyMaster(m, dto);
        return m;
    }

    /// <summary>
    /// Create and update both use this method, so they copy the same set of fields; audit
    /// timestamps are set separately.
    /// </summary>
    private static void ApplyMaster(AdoS0ProductStructureMaster m, AdoS0ProductStructureUpsertDto dto)
    {
        m.CompanyRefId = dto.CompanyRefId;
        m.FactoryRefId = dto.FactoryRefId;
        m.ParentMaterialId = dto.ParentMaterialId;
        m.ComponentMaterialId = dto.ComponentMaterialId;
        m.Qty = dto.Qty;
        m.UM = dto.UM;
        m.Scrap = dto.Scrap;
        m.QtyConsumed = dto.QtyConsumed;
        m.LineOp = dto.LineOp;
        m.Refs = dto.Refs;
        m.Remark = dto.Remark;
        m.StartEff = dto.StartEff;
        m.EndEff = dto.EndEff;
        m.StructureType = dto.StructureType;
        m.IsEnabled = dto.IsEnabled;
    }

    private async Task SyncOpsAsync(long masterId, AdoS0ProductStructureUpsertDto dto, long parentMaterialId, long componentMaterialId)
    {
        // Op numbers are cleaned before insert: null becomes empty, non-positive values are
        // dropped, duplicates are removed and the rest are sorted. For example, [30, 10, 0, 10]
        // yields ops 10 and 30 with SortNo 0 and 1.
        var opNos = (dto.OpNos ?? new List<int>()).Where(n => n > 0).Distinct().OrderBy(n => n).ToList();
        var sort = 0;
        foreach (var op in opNos)
        {
            // Each op row repeats the company, factory and material pair of its master, which is
            // what the list endpoint's aggregation filters on.
            await _opRep.AsInsertable(new AdoS0ProductStructureOp
            {
                CompanyRefId = dto.CompanyRefId,
                FactoryRefId = dto.FactoryRefId,
                ProductStructureMasterId = masterId,
                ParentMaterialId = parentMaterialId,
                ComponentMaterialId = componentMaterialId,
                Op = op,
                SortNo = sort++,
                CreatedAt = DateTime.Now
            }).ExecuteCommandAsync();
        }
    }

    private async Task<string?> ValidateMaterialRefsAsync(long companyRefId, long factoryRefId, long parentId, long componentId)
    {
        // Counts item-master rows matching either id within the given company and factory.
        var count = await _materialRep.AsQueryable()
            .Where(m => (m.Id == parentId || m.Id == componentId)
                     && m.CompanyRefId == companyRefId
                     && m.FactoryRefId == factoryRefId)
            .CountAsync();
        // Both ids must be found, so the count must be exactly 2; when parent and component are
        // the same id, at most one row can match and the request is rejected.
        return count == 2 ? null : "存在无效的物料主数据引用（公司/工厂或 Id 不匹配）";
    }
}
