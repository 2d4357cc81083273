/*
 * Serves HTTP endpoints under api/Order for product design records and their BOM and routing child
 * rows: a filtered paged list, a detail view, save (create or edit) and delete. Save runs under a
 * MySQL named lock and a transaction on _db. It maps the header through MapMaster, then syncs the
 * children with SaveBomsAsync and SaveRoutingsAsync. Child rows absent from the request are
 * deleted. BOM rows form a parent-child tree. OrderBomsForSave puts parents first, so that
 * ResolveBomParentId can turn a new row's negative temporary Id into the real Id generated for its
 * parent.
 */
using Admin.NET.Core;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.ComponentModel;
using Yitter.IdGenerator;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 产品设计服务
/// </summary>
[ApiDescriptionSettings(Order = 255, Description = "产品设计")]
[Route("api/Order")]
[NonUnify]
public class ProductDesignService : IDynamicApiController, ITransient
{
    /// <summary>
    /// Used for LINQ queries, raw SQL (bill number and named lock) and the transaction calls that
    /// save and delete place around the repository calls.
    /// </summary>
    private readonly ISqlSugarClient _db;
    private readonly SqlSugarRepository<ProductDesign> _designRep;
    private readonly SqlSugarRepository<ProductDesignBom> _bomRep;
    private readonly SqlSugarRepository<ProductDesignRouting> _routingRep;
    private readonly UserManager _userManager;

    public ProductDesignService(
        ISqlSugarClient db,
        SqlSugarRepository<ProductDesign> designRep,
        SqlSugarRepository<ProductDesignBom> bomRep,
        SqlSugarRepository<ProductDesignRouting> routingRep,
        UserManager userManager)
    {
        _db = db;
        _designRep = designRep;
        _bomRep = bomRep;
        _routingRep = routingRep;
        _userManager = userManager;
    }

    [DisplayName("获取产品设计列表")]
    [HttpGet("productdesign/list")]
    public async Task<dynamic> GetProductDesignList([FromQuery] ProductDesignListInput input)
    {
        // Each filter applies only when its input is non-blank. ProductKind filters only for 1 or
        // 2; any other value, including null, lists every kind. Newest Id comes first, and the
        // Total used below comes from the same paged query.
        var rows = await _db.Queryable<ProductDesign>()
            .WhereIF(!string.IsNullOrWhiteSpace(input.BillNo), u => u.BillNo.Contains(input.BillNo!.Trim()))
            .WhereIF(!string.IsNullOrWhiteSpace(input.ContractNo), u => u.ContractNo != null && u.ContractNo.Contains(input.ContractNo!.Trim()))
            .WhereIF(input.ProductKind is 1 or 2,
                u => u.ProductKind == input.ProductKind!.Value)
            .WhereIF(!string.IsNullOrWhiteSpace(input.DesignLeadName),
                u => u.DesignLeadName != null && u.DesignLeadName.Contains(input.DesignLeadName!.Trim()))
            .OrderByDescending(u => u.Id)
            .ToPagedListAsync(input.Page, input.PageSize);

        // The list formats drawing times to minutes, while the detail view formats them to
        // seconds; a null date stays null.
        var items = rows.Items.Select(u => new
        {
            u.Id,
            u.BillNo,
            u.ContractNo,
            u.ProductKind,
            u.DesignLeadAccount,
            u.DesignLeadName,
            u.DrawingNo,
            DrawingPlanStart = u.DrawingPlanStart?.ToString("yyyy-MM-dd HH:mm"),
            DrawingPlanEnd = u.DrawingPlanEnd?.ToString("yyyy-MM-dd HH:mm"),
            DrawingActualStart = u.DrawingActualStart?.ToString("yyyy-MM-dd HH:mm"),
            DrawingActualEnd = u.DrawingActualEnd?.ToString("yyyy-MM-dd HH:mm"),
            u.Applicant,
            ApplyDate = u.ApplyDate?.ToString("yyyy-MM-dd"),
            u.ProductModel,
            u.ItemNum,
            CreateTime = u.CreateTime?.ToString("yyyy-MM-dd HH:mm:ss"),
            UpdateTime = u.UpdateTime?.ToString("yyyy-MM-dd HH:mm:ss")
        }).ToList();

        // page and pageSize echo the request rather than values computed here.
        return new
        {
            total = rows.Total,
            page = input.Page,
            pageSize = input.PageSize,
            items
        };
    }

    [DisplayName("获取产品设计详情")]
    [HttpGet("productdesign/{id:long}")]
    public async Task<dynamic> GetProductDesignDetail(long id)
    {
        // A missing record raises a friendly error instead of returning null.
        var entity = await _designRep.GetFirstAsync(u => u.Id == id)
            ?? throw Oops.Oh("产品设计记录不存在");

        // Child rows are loaded by ProductDesignId only. The projection below sorts them by Seq,
        // then by Id, so rows with equal Seq keep a stable order.
        var boms = await _bomRep.GetListAsync(u => u.ProductDesignId == id);
        var routings = await _routingRep.GetListAsync(u => u.ProductDesignId == id);

        // BOM Id and ParentBomId are sent as strings, while routing Id stays numeric. Clients
        // linking a BOM child to its parent therefore compare text values.
        return new
        {
            entity.Id,
            entity.BillNo,
            entity.ContractNo,
            entity.ProductKind,
            entity.DesignLeadAccount,
            entity.DesignLeadName,
            entity.DrawingNo,
            DrawingPlanStart = entity.DrawingPlanStart?.ToString("yyyy-MM-dd HH:mm:ss"),
            DrawingPlanEnd = entity.DrawingPlanEnd?.ToString("yyyy-MM-dd HH:mm:ss"),
            DrawingActualStart = entity.DrawingActualStart?.ToString("yyyy-MM-dd HH:mm:ss"),
            DrawingActualEnd = entity.DrawingActualEnd?.ToString("yyyy-MM-dd HH:mm:ss"),
            entity.Applicant,
            ApplyDate = entity.ApplyDate?.ToString("yyyy-MM-dd"),
            entity.ProductModel,
            entity.ItemNum,
            entity.Language,
            entity.LineRemark,
            entity.CreateUser,
            CreateTime = entity.CreateTime?.ToString("yyyy-MM-dd HH:mm:ss"),
            entity.UpdateUser,
            UpdateTime = entity.UpdateTime?.ToString("yyyy-MM-dd HH:mm:ss"),
            Boms = boms.OrderBy(x => x.Seq).ThenBy(x => x.Id).Select(x => new
            {
                Id = x.Id.ToString(),
                ParentBomId = x.ParentBomId?.ToString(),
                x.Seq,
                x.ItemNum,
                x.ItemName,
                x.ProcessCode,
                x.FixedLossQty,
                x.BatchNo
            }),
            Routings = routings.OrderBy(x => x.Seq).ThenBy(x => x.Id).Select(x => new
            {
                x.Id,
                x.Seq,
                x.OpName,
                x.OpCode,
                x.IsKeyProcess,
                x.ProductionLine,
                x.RouteCode
            })
        };
    }

    [DisplayName("保存产品设计")]
    [ApiDescriptionSettings(Name = "SaveProductDesign")]
    [HttpPost("productdesign/save")]
    public async Task<dynamic> SaveProductDesign([FromBody] ProductDesignSaveInput input)
    {
        // Only kinds 1 and 2 are accepted, and the check runs before the lock is taken.
        if (input.ProductKind is not (1 or 2))
            throw Oops.Oh("产品类型无效，请选择常规产品或非标产品");

        // One timestamp serves both the audit fields and the month in the bill number.
        var now = DateTime.Now;
        // Requests with no current account are recorded as "system".
        var user = _userManager.Account ?? "system";

        // 单号取当月最大流水+1：命名锁让同时保存的请求依次取号
        await _db.Ado.ExecuteCommandAsync("DO GET_LOCK('ado_product_design.BillNo', 30)");
        // The transaction starts after the named lock and ends before the finally block releases
        // it. The commit therefore lands while the lock is still held, so the next saver's MAX
        // query sees the number just taken.
        await _db.Ado.BeginTranAsync();
        try
        {
            // A null or zero Id creates a record; any other value must match an existing record.
            bool isNew = input.Id is null or 0;
            long designId;
            if (isNew)
            {
                var month = now.ToString("yyyyMM");
                // "PD" plus yyyyMM is 8 characters, so SUBSTRING from position 9 reads the running
                // number. If the month's highest bill is PD<month>0007, seq is 7 and the new
                // number ends 0008. With no bills yet that month, IFNULL gives 0 and the first
                // bill ends 0001. D4 pads to four digits; larger values are written out in full.
                var seq = await _db.Ado.GetIntAsync($"SELECT IFNULL(MAX(CAST(SUBSTRING(BillNo, 9) AS UNSIGNED)), 0) FROM ado_product_design WHERE BillNo LIKE 'PD{month}%'");
                var billNo = $"PD{month}{(seq + 1):D4}";
                // The id is generated in code, so the BOM and routing rows can reference it in the
                // same transaction.
                designId = YitIdHelper.NextId();
                var master = MapMaster(new ProductDesign { Id = designId, BillNo = billNo }, input, user, now, isNew: true);
                await _designRep.InsertAsync(master);

                // A null child list is treated as empty; for a new record nothing exists to
                // delete.
                await SaveBomsAsync(designId, input.Boms ?? new(), isNew: true);
                await SaveRoutingsAsync(designId, input.Routings ?? new(), isNew: true);
                await _db.Ado.CommitTranAsync();
                return new { id = designId, billNo, message = "新增成功" };
            }
            else
            {
                var existing = await _designRep.GetFirstAsync(u => u.Id == input.Id!.Value)
                    ?? throw Oops.Oh("产品设计记录不存在");
                designId = existing.Id;
                // MapMaster edits the loaded entity in place, leaving BillNo and the create fields
                // unchanged. A null Boms or Routings list below becomes empty, which deletes all
                // existing rows of that kind.
                MapMaster(existing, input, user, now, isNew: false);
                await _designRep.UpdateAsync(existing);

                await SaveBomsAsync(designId, input.Boms ?? new(), isNew: false);
                await SaveRoutingsAsync(designId, input.Routings ?? new(), isNew: false);
                await _db.Ado.CommitTranAsync();
                return new { id = designId, billNo = existing.BillNo, message = "编辑成功" };
            }
        }
        catch
        {
            // Any failure rolls back the header and child writes before rethrowing; the finally
            // block still releases the lock.
            await _db.Ado.RollbackTranAsync();
            throw;
        }
        finally
        {
            await _db.Ado.ExecuteCommandAsync("DO RELEASE_LOCK('ado_product_design.BillNo')");
        }
    }

    [DisplayName("删除产品设计")]
    [ApiDescriptionSettings(Name = "DeleteProductDesign")]
    [HttpPost("productdesign/delete")]
    public async Task<dynamic> DeleteProductDesign([FromBody] ProductDesignDeleteInput input)
    {
        // The existence check runs outside the transaction. Children are deleted before the header
        // inside it.
        var entity = await _designRep.GetFirstAsync(u => u.Id == input.Id)
            ?? throw Oops.Oh("产品设计记录不存在");

        await _db.Ado.BeginTranAsync();
        try
        {
            await _bomRep.DeleteAsync(u => u.ProductDesignId == entity.Id);
            await _routingRep.DeleteAsync(u => u.ProductDesignId == entity.Id);
            await _designRep.DeleteAsync(u => u.Id == entity.Id);
            await _db.Ado.CommitTranAsync();
            return new { message = "删除成功" };
        }
        catch
        {
            await _db.Ado.RollbackTranAsync();
            throw;
        }
    }

    /// <summary>
    /// Blank strings become null and others are trimmed. Qty is always cleared. A new record gets
    /// the create fields and IsActive 1; an edit gets only the update fields. The same instance is
    /// returned.
    /// </summary>
    private static ProductDesign MapMaster(ProductDesign entity, ProductDesignSaveInput input, string user, DateTime now, bool isNew)
    {
        entity.ContractNo = string.IsNullOrWhiteSpace(input.ContractNo) ? null : input.ContractNo.Trim();
        entity.ProductKind = input.ProductKind;
        entity.DesignLeadAccount = string.IsNullOrWhiteSpace(input.DesignLeadAccount) ? null : input.DesignLeadAccount.Trim();
        entity.DesignLeadName = string.IsNullOrWhiteSpace(input.DesignLeadName) ? null : input.DesignLeadName.Trim();
        entity.DrawingNo = string.IsNullOrWhiteSpace(input.DrawingNo) ? null : input.DrawingNo.Trim();
        entity.DrawingPlanStart = ParseOptionalDate(input.DrawingPlanStart);
        entity.DrawingPlanEnd = ParseOptionalDate(input.DrawingPlanEnd);
        entity.DrawingActualStart = ParseOptionalDate(input.DrawingActualStart);
        entity.DrawingActualEnd = ParseOptionalDate(input.DrawingActualEnd);
        entity.Applicant = string.IsNullOrWhiteSpace(input.Applicant) ? null : input.Applicant.Trim();
        entity.ApplyDate = ParseOptionalDate(input.ApplyDate);
        entity.ProductModel = string.IsNullOrWhiteSpace(input.ProductModel) ? null : input.ProductModel.Trim();
        entity.ItemNum = string.IsNullOrWhiteSpace(input.ItemNum) ? null : input.ItemNum.Trim();
        entity.Language = string.IsNullOrWhiteSpace(input.Language) ? null : input.Language.Trim();
        entity.Qty = null;
        entity.LineRemark = string.IsNullOrWhiteSpace(input.LineRemark) ? null : input.LineRemark.Trim();
        if (isNew)
        {
            entity.CreateUser = user;
            entity.CreateTime = now;
            entity.IsActive = 1;
        }
        else
        {
            entity.UpdateUser = user;
            entity.UpdateTime = now;
        }
        return entity;
    }

    /// <summary>
    /// Text that does not parse yields null rather than an error. Parsing follows the current
    /// culture, since no format provider is passed.
    /// </summary>
    private static DateTime? ParseOptionalDate(string? s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        return DateTime.TryParse(s.Trim(), out var dt) ? dt : null;
    }

    /// <summary>
    /// Each request row needs an Id. A positive Id that matches an existing row updates it; a
    /// negative Id inserts a new row. A zero Id, or a positive one not found, matches neither
    /// branch and is skipped. Existing rows not updated are deleted at the end.
    /// </summary>
    private async Task SaveBomsAsync(long designId, List<ProductDesignBomInput> items, bool isNew)
    {
        var existing = isNew
            ? new List<ProductDesignBom>()
            : await _bomRep.GetListAsync(u => u.ProductDesignId == designId);
        var existingById = existing.ToDictionary(u => u.Id);
        // Maps each temporary negative Id to its generated real Id. It fills as new rows are
        // inserted, and ResolveBomParentId reads it for later children.
        var tempMap = new Dictionary<long, long>();
        var keptIds = new HashSet<long>();

        if (items.Any(x => x.Id is null))
            throw Oops.Oh("BOM 每行必须包含 Id（已保存行为正数，新行请使用负数临时 Id）");

        // Parents come out of OrderBomsForSave ahead of their children, so a child's temporary
        // ParentBomId is already in tempMap when the child is reached.
        var ordered = OrderBomsForSave(items);
        var idxBom = 0;
        foreach (var row in ordered)
        {
            idxBom++;
            // The fallback Seq counts position in the reordered list, not in the request. A child
            // sent before its parent can therefore get a different number than its request
            // position.
            var seq = row.Seq ?? idxBom;
            var parentId = ResolveBomParentId(row.ParentBomId, tempMap);

            if (row.Id is > 0 && existingById.TryGetValue(row.Id.Value, out var bom))
            {
                if (bom.ProductDesignId != designId)
                    continue;
                bom.ParentBomId = parentId;
                bom.Seq = seq;
                bom.ItemNum = string.IsNullOrWhiteSpace(row.ItemNum) ? null : row.ItemNum.Trim();
                bom.ItemName = string.IsNullOrWhiteSpace(row.ItemName) ? null : row.ItemName.Trim();
                bom.ProcessCode = string.IsNullOrWhiteSpace(row.ProcessCode) ? null : row.ProcessCode.Trim();
                bom.Qty = null;
                bom.FixedLossQty = row.FixedLossQty;
                bom.BatchNo = string.IsNullOrWhiteSpace(row.BatchNo) ? null : row.BatchNo.Trim();
                await _bomRep.UpdateAsync(bom);
                keptIds.Add(bom.Id);
            }
            else if (row.Id is < 0)
            {
                var real = YitIdHelper.NextId();
                // The mapping is stored before the insert, so any child placed later resolves to
                // this real Id.
                tempMap[row.Id.Value] = real;
                var newBom = new ProductDesignBom
                {
                    Id = real,
                    ProductDesignId = designId,
                    ParentBomId = parentId,
                    Seq = seq,
                    ItemNum = string.IsNullOrWhiteSpace(row.ItemNum) ? null : row.ItemNum.Trim(),
                    ItemName = string.IsNullOrWhiteSpace(row.ItemName) ? null : row.ItemName.Trim(),
                    ProcessCode = string.IsNullOrWhiteSpace(row.ProcessCode) ? null : row.ProcessCode.Trim(),
                    Qty = null,
                    FixedLossQty = row.FixedLossQty,
                    BatchNo = string.IsNullOrWhiteSpace(row.BatchNo) ? null : row.BatchNo.Trim()
                };
                await _bomRep.InsertAsync(newBom);
                keptIds.Add(real);
            }
        }

        // Each existing row not kept is deleted on its own, by Id.
        foreach (var row in existing.Where(u => !keptIds.Contains(u.Id)))
            await _bomRep.DeleteAsync(u => u.Id == row.Id);
    }

    /// <summary>
    /// Orders the rows in passes, each taking every row whose parent is already placed or needs no
    /// placing. A null or zero parent is a root. A negative parent must already be placed. A
    /// positive parent must be placed if it is in the batch; otherwise it counts as an already
    /// saved row. Given C(-3, parent -2), B(-2, parent -1) and A(-1, no parent), pass 1 takes A,
    /// pass 2 B and pass 3 C.
    /// </summary>
    private static List<ProductDesignBomInput> OrderBomsForSave(List<ProductDesignBomInput> items)
    {
        var pending = items.Where(x => x.Id is not null).ToList();
        var inBatch = pending.Select(x => x.Id!.Value).ToHashSet();
        var done = new HashSet<long>();
        var ordered = new List<ProductDesignBomInput>();
        var remaining = pending.ToList();
        while (remaining.Count > 0)
        {
            var ready = remaining
                .Where(r =>
                {
                    var p = r.ParentBomId;
                    if (p is null or 0)
                        return true;
                    if (p.Value < 0)
                        return done.Contains(p.Value);
                    // A positive parent outside the batch is not checked here against stored rows.
                    return !inBatch.Contains(p.Value) || done.Contains(p.Value);
                })
                .ToList();
            // A pass with no ready row means a cycle or a negative parent absent from the batch,
            // so saving stops with an error.
            if (ready.Count == 0)
                throw Oops.Oh("BOM 父子关系无效（循环或缺失父节点）");
            foreach (var r in ready)
            {
                ordered.Add(r);
                remaining.Remove(r);
                if (r.Id.HasValue)
                    done.Add(r.Id.Value);
            }
        }
        return ordered;
    }

    /// <summary>
    /// Null or zero means no parent. A negative Id is looked up in the temporary map and raises an
    /// error if absent. A positive Id is returned unchanged.
    /// </summary>
    private static long? ResolveBomParentId(long? parentBomId, Dictionary<long, long> tempToReal)
    {
        if (parentBomId is null or 0)
            return null;
        if (parentBomId.Value < 0)
        {
            if (tempToReal.TryGetValue(parentBomId.Value, out var real))
                return real;
            throw Oops.Oh("BOM 父节点未找到，请检查父子顺序");
        }
        return parentBomId;
    }

    /// <summary>
    /// Routings form a flat list processed in request order. A positive Id that matches an existing
    /// row updates it. Any other Id (missing, zero, negative or unknown) inserts a row with a fresh
    /// Id. ParentOpCode is always cleared.
    /// </summary>
    private async Task SaveRoutingsAsync(long designId, List<ProductDesignRoutingInput> items, bool isNew)
    {
        var existing = isNew
            ? new List<ProductDesignRouting>()
            : await _routingRep.GetListAsync(u => u.ProductDesignId == designId);
        var existingById = existing.ToDictionary(u => u.Id);
        // The delete set is fixed from the request's positive Ids before the loop. An existing row
        // is kept only if the request names its Id.
        var inputIds = items.Where(d => d.Id is > 0).Select(d => d.Id!.Value).ToHashSet();
        var seqFallback = 0;
        foreach (var d in items)
        {
            seqFallback++;
            // Without a Seq, a row takes its 1-based position in the request.
            var seq = d.Seq ?? seqFallback;
            if (d.Id is > 0 && existingById.TryGetValue(d.Id.Value, out var routing))
            {
                if (routing.ProductDesignId != designId)
                    continue;
                routing.Seq = seq;
                routing.OpName = string.IsNullOrWhiteSpace(d.OpName) ? null : d.OpName.Trim();
                routing.OpCode = string.IsNullOrWhiteSpace(d.OpCode) ? null : d.OpCode.Trim();
                routing.ParentOpCode = null;
                routing.IsKeyProcess = d.IsKeyProcess;
                routing.ProductionLine = string.IsNullOrWhiteSpace(d.ProductionLine) ? null : d.ProductionLine.Trim();
                routing.RouteCode = string.IsNullOrWhiteSpace(d.RouteCode) ? null : d.RouteCode.Trim();
                await _routingRep.UpdateAsync(routing);
            }
            else
            {
                var routingNew = new ProductDesignRouting
                {
                    Id = YitIdHelper.NextId(),
                    ProductDesignId = designId,
                    Seq = seq,
                    OpName = string.IsNullOrWhiteSpace(d.OpName) ? null : d.OpName.Trim(),
                    OpCode = string.IsNullOrWhiteSpace(d.OpCode) ? null : d.OpCode.Trim(),
                    ParentOpCode = null,
                    IsKeyProcess = d.IsKeyProcess,
                    ProductionLine = string.IsNullOrWhiteSpace(d.ProductionLine) ? null : d.ProductionLine.Trim(),
                    RouteCode = string.IsNullOrWhiteSpace(d.RouteCode) ? null : d.RouteCode.Trim()
                };
                await _routingRep.InsertAsync(routingNew);
            }
        }

        // Existing routings whose Id the request did not name are deleted one by one.
        foreach (var toDelete in existing.Where(u => !inputIds.Contains(u.Id)))
            await _routingRep.DeleteAsync(u => u.Id == toDelete.Id);
    }
}
