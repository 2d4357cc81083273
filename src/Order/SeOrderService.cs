/*
 * Serves the sales order review API: a paged review list, customer and material lookup lists, an
 * order detail read, a save endpoint for orders with their entry lines, a placeholder unlock call
 * and a change-request insert. The list query joins orders with customers, change records and
 * entry lines. Reads go through the raw ADO client with named parameters and map into the private
 * row classes at the bottom, whose property names must match the SQL column aliases. Saving
 * inserts or updates the header, then reconciles the entry lines through SaveEntriesAsync inside
 * an explicit transaction begun on the shared client. Only after commit does it reload the order
 * and write an operation log: a full snapshot for new orders and a field diff for edits.
 */
using Mapster;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.ComponentModel;
using System.Data;
using Yitter.IdGenerator;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// 销售订单评审
/// </summary>
[ApiDescriptionSettings(Order = 300, Description = "销售订单评审")]
[Route("api/Order")]
[NonUnify]
public class SeOrderService : IDynamicApiController, ITransient
{
    /// <summary>
    /// Shared client used for all raw SQL reads and for beginning, committing and rolling back the
    /// save transactions.
    /// </summary>
    private readonly ISqlSugarClient _db;
    private readonly SqlSugarRepository<SeOrder> _seOrderRep;
    private readonly SqlSugarRepository<SeOrderEntry> _seOrderEntryRep;
    private readonly SqlSugarRepository<SeOrderChange> _seOrderChangeRep;
    private readonly UserManager _userManager;
    /// <summary>
    /// Receives the operation log entries after each successful save. It is called outside the
    /// transaction, so if it throws, the committed order stays in place.
    /// </summary>
    private readonly SeOrderOperationLogService _orderOpLog;

    public SeOrderService(
        ISqlSugarClient db,
        SqlSugarRepository<SeOrder> seOrderRep,
        SqlSugarRepository<SeOrderEntry> seOrderEntryRep,
        SqlSugarRepository<SeOrderChange> seOrderChangeRep,
        UserManager userManager,
        SeOrderOperationLogService orderOpLog)
    {
        _db = db;
        _seOrderRep = seOrderRep;
        _seOrderEntryRep = seOrderEntryRep;
        _seOrderChangeRep = seOrderChangeRep;
        _userManager = userManager;
        _orderOpLog = orderOpLog;
    }

    #region 列表

    /// <summary>
    /// 获取订单评审列表（对齐WPF v_seorderview，含扩展字段：progress/state/changeContent/changeNum/flowState）
    /// </summary>
    [DisplayName("获取订单评审列表")]
    [HttpGet("seorder/list")]
    public async Task<dynamic> GetSeOrderList([FromQuery] SeOrderListInput input)
    {
        // Parameters from both filter stages go into one list, so the COUNT and the page query get
        // the same list even though @State only appears in the outer WHERE.
        var pars = new List<SugarParameter>();
        // These filters run inside the base query on crm_seorder columns, and soft-deleted orders
        // are always excluded.
        var innerFilters = new List<string> { "a.IsDeleted = 0" };

        if (!string.IsNullOrWhiteSpace(input.BillNo))
        {
            // Substring match: the trimmed value is wrapped in % wildcards, so BillNo "123"
            // matches "SO-1234".
            innerFilters.Add("a.bill_no LIKE @BillNo");
            pars.Add(new SugarParameter("@BillNo", $"%{input.BillNo.Trim()}%"));
        }
        if (!string.IsNullOrWhiteSpace(input.CustomNo))
        {
            innerFilters.Add("a.custom_no LIKE @CustomNo");
            pars.Add(new SugarParameter("@CustomNo", $"%{input.CustomNo.Trim()}%"));
        }
        if (input.OrderType.HasValue)
        {
            innerFilters.Add("a.order_type = @OrderType");
            pars.Add(new SugarParameter("@OrderType", input.OrderType.Value));
        }

        // The base query computes State from the progress of each order's first live entry line,
        // ordered by Id. Progress 1 gives 新建, 2 gives 评审 and 0 gives 再评审. Progress 3, any other
        // value and an order with no live entries (null progress) all give 确认. Because State is
        // computed, it can only be filtered outside the derived table.
        var baseSql = BuildListBaseSql(string.Join(" AND ", innerFilters));
        var outerWhere = "";
        if (!string.IsNullOrWhiteSpace(input.State))
        {
            // The comparison is against those label strings, so the State input must be a label
            // such as "评审", not a numeric progress.
            outerWhere = "WHERE t.State = @State";
            pars.Add(new SugarParameter("@State", input.State.Trim()));
        }

        // Page is treated as 1-based: Page 3 with PageSize 20 gives offset 40, which returns rows
        // 41 to 60.
        var offset = (input.Page - 1) * input.PageSize;

        // Counts the same filtered derived table as the page query, so Total reflects the State
        // filter as well.
        var total = await _db.Ado.GetIntAsync(
            $"SELECT COUNT(*) FROM ({baseSql}) AS t {outerWhere}",
            pars);

        // PageSize and offset are integers written into the SQL text, while every string input
        // stays bound as a parameter. Newest orders come first by descending Id.
        var listSql = $"SELECT * FROM ({baseSql}) AS t {outerWhere} ORDER BY t.Id DESC LIMIT {input.PageSize} OFFSET {offset}";
        var items = await _db.Ado.SqlQueryAsync<SeOrderListRow>(listSql, pars);

        // Page and PageSize are echoed back so the client can render its pager from the response
        // alone.
        return new { Total = total, input.Page, input.PageSize, Items = items };
    }

    /// <summary>
    /// 构建列表基础SQL（含所有关联子查询，支持内部 WHERE 与外部状态过滤叠加 COUNT/分页）
    /// </summary>
    private static string BuildListBaseSql(string innerWhere) =>
        $@"SELECT
    a.id               AS Id,
    a.bill_no          AS BillNo,
    a.order_type       AS OrderType,
    a.custom_no        AS CustomNo,
    b.SortName         AS SortName,
    a.rdate            AS RDate,
    a.flowstate        AS FlowState,
    entry.progress     AS Progress,
    CASE
        WHEN entry.progress = 1 THEN '新建'
        WHEN entry.progress = 2 THEN '评审'
        WHEN entry.progress = 0 THEN '再评审'
        WHEN entry.progress = 3 THEN '确认'
        ELSE '确认'
    END                AS State,
    chg.change_content AS ChangeContent,
    cN.changeNum       AS ChangeNum
FROM crm_seorder a
LEFT JOIN CustMaster b ON a.custom_no = b.Cust
LEFT JOIN (
    SELECT sorderid, MAX(create_time) AS create_time
    FROM b_examine_result
    GROUP BY sorderid
) d ON a.id = d.sorderid
LEFT JOIN (
    SELECT bill_no, change_content
    FROM (
        SELECT bill_no, change_content, update_time,
               ROW_NUMBER() OVER (PARTITION BY bill_no ORDER BY update_time DESC) AS RowNum
        FROM crm_seorder_change
        WHERE bill_no IS NOT NULL
    ) ranked
    WHERE RowNum = 1
) chg ON chg.bill_no = a.bill_no
LEFT JOIN (
    SELECT COUNT(*) AS changeNum, bill_no
    FROM crm_seorder_change
    WHERE bill_no IS NOT NULL
    GROUP BY bill_no
) cN ON cN.bill_no = a.bill_no
LEFT JOIN (
    SELECT seorder_id, progress,
           ROW_NUMBER() OVER (PARTITION BY seorder_id ORDER BY Id) AS rn
    FROM crm_seorderentry
    WHERE IsDeleted = 0
) entry ON a.id = entry.seorder_id AND entry.rn = 1
WHERE {innerWhere}";

    #endregion

    #region 下拉辅助（客户/物料，供左侧选择面板及 ck-select data-source 使用）

    /// <summary>
    /// 获取客户列表（供客户选择面板）
    /// </summary>
    [DisplayName("获取客户列表")]
    [HttpGet("seorder/customers")]
    public async Task<dynamic> GetCustomers([FromQuery] KeywordPageInput input)
    {
        var pars = new List<SugarParameter>();
        // With no keyword the condition is 1=1, so every customer is counted and paged.
        var where = "1=1";
        if (!string.IsNullOrWhiteSpace(input.Keyword))
        {
            where = "(Cust LIKE @Keyword OR SortName LIKE @Keyword)";
            pars.Add(new SugarParameter("@Keyword", $"%{input.Keyword.Trim()}%"));
        }
        var offset = (input.Page - 1) * input.PageSize;
        var total = await _db.Ado.GetIntAsync($"SELECT COUNT(*) FROM CustMaster WHERE {where}", pars);
        // The single @Keyword parameter serves both the Cust and the SortName comparisons. Extra
        // and Id are selected as NULL so customers and materials share the SimpleKvRow shape.
        var items = await _db.Ado.SqlQueryAsync<SimpleKvRow>(
            $"SELECT Cust AS Value, SortName AS Label, NULL AS Extra, NULL AS Id FROM CustMaster WHERE {where} ORDER BY Cust LIMIT {input.PageSize} OFFSET {offset}",
            pars);
        return new { Total = total, input.Page, input.PageSize, Items = items };
    }

    /// <summary>
    /// 获取物料列表（供物料选择面板）
    /// </summary>
    [DisplayName("获取物料列表")]
    [HttpGet("seorder/items")]
    public async Task<dynamic> GetItems([FromQuery] KeywordPageInput input)
    {
        var pars = new List<SugarParameter>();
        // Materials start from the soft-delete filter, and the keyword condition is appended with
        // AND.
        var where = "IsDeleted = 0";
        if (!string.IsNullOrWhiteSpace(input.Keyword))
        {
            where += " AND (item_number LIKE @Keyword OR item_name LIKE @Keyword)";
            pars.Add(new SugarParameter("@Keyword", $"%{input.Keyword.Trim()}%"));
        }
        var offset = (input.Page - 1) * input.PageSize;
        var total = await _db.Ado.GetIntAsync($"SELECT COUNT(*) FROM bd_material WHERE {where}", pars);
        // Extra joins specification and unit with a pipe and turns nulls into empty text: a null
        // specification with unit "PCS" yields "|PCS".
        var items = await _db.Ado.SqlQueryAsync<SimpleKvRow>(
            $"SELECT item_number AS Value, item_name AS Label, CONCAT(IFNULL(specification,''),'|',IFNULL(unit,'')) AS Extra, NULL AS Id FROM bd_material WHERE {where} ORDER BY item_number LIMIT {input.PageSize} OFFSET {offset}",
            pars);
        return new { Total = total, input.Page, input.PageSize, Items = items };
    }

    #endregion

    #region 详情

    /// <summary>
    /// 获取订单详情（含明细）
    /// </summary>
    [DisplayName("获取订单详情")]
    [HttpGet("seorder/{id}")]
    public async Task<dynamic> GetSeOrderDetail(long id)
    {
        // Soft-deleted orders are filtered out here, so a deleted Id behaves like one that does
        // not exist.
        var orders = await _db.Ado.SqlQueryAsync<SeOrderDetailRow>(
            $@"SELECT Id, bill_no AS BillNo, order_type AS OrderType,
       custom_id AS CustomId, custom_no AS CustomNo, custom_name AS CustomName,
       date AS Date, custom_level AS CustomLevel, urgent AS Urgent,
       bill_from AS BillFrom, country AS Country, rdate AS RDate, flowstate AS FlowState
FROM crm_seorder
WHERE Id = @Id AND IsDeleted = 0
LIMIT 1",
            new { Id = id });

        // When no row matches, the method throws via Oops.Oh instead of returning an empty result.
        var order = orders.FirstOrDefault()
            ?? throw Oops.Oh("订单不存在");

        // Entry lines come back in entry_seq order, which is the sequence SaveEntriesAsync
        // assigns.
        var entries = await _db.Ado.SqlQueryAsync<SeOrderEntryRow>(
            $@"SELECT Id, entry_seq AS EntrySeq, item_number AS ItemNumber, item_name AS ItemName,
       specification AS Specification, qty AS Qty, plan_date AS PlanDate,
       sys_capacity_date AS SysCapacityDate, date AS Date, remark AS Remark,
       unit AS Unit, deliver_count AS DeliverCount, progress AS Progress
FROM crm_seorderentry
WHERE seorder_id = @Id AND IsDeleted = 0
ORDER BY entry_seq",
            new { Id = id });

        // Flattens the header fields and adds the materialised entry list, so the client receives
        // one object per order.
        return new
        {
            order.Id,
            order.BillNo,
            order.OrderType,
            order.CustomId,
            order.CustomNo,
            order.CustomName,
            order.Date,
            order.CustomLevel,
            order.Urgent,
            order.BillFrom,
            order.Country,
            order.RDate,
            order.FlowState,
            Entries = entries.ToList()
        };
    }

    #endregion

    #region 保存

    /// <summary>
    /// 新增或编辑销售订单（Id为0则新增，否则编辑）
    /// </summary>
    [DisplayName("保存销售订单")]
    [ApiDescriptionSettings(Name = "SaveSeOrder")]
    [HttpPost("seorder/save")]
    public async Task<dynamic> SaveSeOrder([FromBody] SeOrderSaveInput input)
    {
        // A null or zero Id selects the insert path. Any other value must name an existing,
        // non-deleted order.
        if (input.Id == null || input.Id == 0)
        {
            // ---- 新增 ----
            var exists = await _seOrderRep.IsAnyAsync(u =>
                u.BillNo == input.BillNo && u.IsDeleted == 0);
            // Only non-deleted orders block reuse of a bill number.
            if (exists)
                throw Oops.Oh("订单编号已存在");

            // Mapster copies the matching input fields. The key, soft-delete flag and create time
            // are then set here, replacing anything the input mapped onto them.
            var entity = input.Adapt<SeOrder>();
            entity.Id = YitIdHelper.NextId();
            entity.IsDeleted = 0;
            entity.CreateTime = DateTime.Now;
            // 主表与明细同一事务：明细写入失败时主表一并回滚
            await _db.Ado.BeginTranAsync();
            try
            {
                await _seOrderRep.InsertAsync(entity);

                // The new header's generated Id becomes the entries' foreign key. No lines exist
                // yet for this order, so every input line goes down the insert branch.
                await SaveEntriesAsync(entity.Id, input.BillNo, input.Entries);
                await _db.Ado.CommitTranAsync();
            }
            catch
            {
                await _db.Ado.RollbackTranAsync();
                throw;
            }

            // 操作日志（新增后整单快照）
            var orderAfter = await _seOrderRep.GetFirstAsync(u => u.Id == entity.Id && u.IsDeleted == 0);
            // Header and lines are re-read after commit so the snapshot shows what was stored,
            // including the defaults SaveEntriesAsync fills in.
            var entriesAfter = await _seOrderEntryRep.GetListAsync(u => u.SeOrderId == entity.Id && u.IsDeleted == 0);
            var afterSnapshot = SeOrderAuditHelper.BuildCombinedSnapshotJson(orderAfter, entriesAfter);
            await _orderOpLog.WriteAsync(new SeOrderOperationLogDto
            {
                UserId = _userManager.UserId,
                Action = "新增订单",
                TableName = "crm_seorder",
                KeyValue = entity.Id.ToString(),
                Content = $"新增订单，订单编号：{entity.BillNo}，订单主键：{entity.Id}。",
                BeforeJson = null,
                AfterJson = afterSnapshot
            });

            return new { entity.Id, Message = "新增成功" };
        }
        else
        {
            // ---- 编辑 ----
            var order = await _seOrderRep.GetFirstAsync(u =>
                u.Id == input.Id.Value && u.IsDeleted == 0)
                ?? throw Oops.Oh("订单不存在");

            // The current lines are loaded before any change so the diff can compare them with the
            // saved result.
            var entriesListBefore = await _seOrderEntryRep.GetListAsync(u =>
                u.SeOrderId == input.Id.Value && u.IsDeleted == 0);

            // 在更新主表前复制「更新前」主表快照（须复制后再 Adapt 覆盖）
            var orderBefore = order.Adapt<SeOrder>();
            // Copies the lines into separate objects that form the before side of the diff.
            var entriesBefore = entriesListBefore
                .Select(e => e.Adapt<SeOrderEntry>())
                .ToList();

            // Overwrites the loaded header with the input's matching fields. Its existence was
            // verified just above.
            input.Adapt(order);
            order.UpdateTime = DateTime.Now;
            await _db.Ado.BeginTranAsync();
            try
            {
                await _seOrderRep.UpdateAsync(order);

                // Inside SaveEntriesAsync, the input BillNo is written only onto newly inserted
                // lines.
                await SaveEntriesAsync(input.Id.Value, input.BillNo, input.Entries);
                await _db.Ado.CommitTranAsync();
            }
            catch
            {
                await _db.Ado.RollbackTranAsync();
                throw;
            }

            // Header and lines are reloaded after commit so the diff's after side is the persisted
            // state.
            var afterOrder = await _seOrderRep.GetFirstAsync(u =>
                u.Id == input.Id.Value && u.IsDeleted == 0);
            var afterEntries = await _seOrderEntryRep.GetListAsync(u =>
                u.SeOrderId == input.Id.Value && u.IsDeleted == 0);

            // 与 WPF UpdateOrderData 一致：按字段差异写正文（非整单快照）
            var (updateContent, beforeJson, afterJson) = SeOrderAuditHelper.BuildUpdateDiff(
                orderBefore,
                entriesBefore,
                afterOrder!,
                afterEntries);

            await _orderOpLog.WriteAsync(new SeOrderOperationLogDto
            {
                UserId = _userManager.UserId,
                Action = "修改订单",
                TableName = "crm_seorder",
                KeyValue = input.Id.Value.ToString(),
                Content = updateContent,
                BeforeJson = beforeJson,
                AfterJson = afterJson
            });

            return new { input.Id, Message = "编辑成功" };
        }
    }

    /// <summary>
    /// 保存订单明细行（批量 upsert）
    /// </summary>
    private async Task SaveEntriesAsync(long orderId, string billNo, List<SeOrderEntryInput> entries)
    {
        // Loads the order's live lines once. The dictionary keyed by Id decides update versus
        // insert, and the same list drives deletion at the end.
        var entriesAll = await _seOrderEntryRep.GetListAsync(u =>
            u.SeOrderId == orderId && u.IsDeleted == 0);
        var entryDict = entriesAll.ToDictionary(u => u.Id);
        // Only positive Ids count as kept lines, while null or zero Ids mean new rows. Stored
        // lines whose Id is missing from this set are deleted at the end, so an empty entries list
        // removes every line. Example: with A, B and C stored and an input of A plus a new row, A
        // is updated, the row is inserted, and B and C are deleted.
        var inputIds = new HashSet<long>(
            entries.Where(e => e.Id > 0).Select(e => e.Id!.Value));

        for (int i = 0; i < entries.Count; i++)
        {
            // An explicit EntrySeq wins, otherwise the line gets its 1-based position. Lines at
            // index 0 and 2 without EntrySeq get 1 and 3, whatever the others carry.
            var e = entries[i];
            // 序号：传入 EntrySeq 则取，否则用下标顺号
            var entrySeq = e.EntrySeq ?? (i + 1);

            // A positive Id that is not among this order's live lines falls through to the insert
            // branch and gets a fresh Id.
            if (e.Id.HasValue && e.Id > 0 && entryDict.TryGetValue(e.Id.Value, out var existing))
            {
                // 更新已有行
                e.Adapt(existing);
                // The sequence is set after Adapt so it overrides whatever the input mapped.
                existing.EntrySeq = entrySeq;
                existing.UpdateTime = DateTime.Now;
                await _seOrderEntryRep.UpdateAsync(existing);
            }
            else
            {
                // 插入新行
                var newEntry = e.Adapt<SeOrderEntry>();
                newEntry.Id = YitIdHelper.NextId();
                newEntry.SeOrderId = orderId;
                newEntry.BillNo = billNo;
                newEntry.EntrySeq = entrySeq;
                // A missing progress is stored as 0, which the list query shows as 再评审.
                newEntry.Progress = newEntry.Progress ?? 0;
                newEntry.CreateBy = _userManager.UserId;
                newEntry.IsDeleted = 0;
                newEntry.CreateTime = DateTime.Now;
                await _seOrderEntryRep.InsertAsync(newEntry);
            }
        }

        // 删除不在本次保存列表中的已有行
        foreach (var toDelete in entriesAll.Where(u => !inputIds.Contains(u.Id)))
            await _seOrderEntryRep.DeleteAsync(u => u.Id == toDelete.Id);
    }

    #endregion

    #region 资源解锁

    /// <summary>
    /// 解锁订单资源（锁定功能下线，保留接口防前端报404）
    /// </summary>
    [DisplayName("资源解锁")]
    [ApiDescriptionSettings(Name = "UnlockSeOrder")]
    [HttpPost("seorder/{id}/unlock")]
    public async Task<dynamic> UnlockSeOrder(long id)
    {
        // Returns a fixed success payload without reading or writing any order state.
        return new { Message = "解锁成功" };
    }

    #endregion

    #region 变更申请

    /// <summary>
    /// 提交订单变更申请（写入 crm_seorder_change）
    /// </summary>
    [DisplayName("提交订单变更申请")]
    [ApiDescriptionSettings(Name = "CreateSeOrderChange")]
    [HttpPost("seorder/{id}/change")]
    public async Task<dynamic> CreateChange(long id, [FromBody] SeOrderChangeSaveInput input)
    {
        // The route id sets the order key. The list's change count and latest change text join on
        // bill_no instead, so they show this record only if its mapped bill number matches the
        // order's.
        var entity = input.Adapt<SeOrderChange>();
        entity.Id = YitIdHelper.NextId();
        entity.SeOrderId = id;
        entity.IsDeleted = 0;
        entity.CreateTime = DateTime.Now;
        // The list query ranks change records by update_time, so with this timestamp a fresh
        // request becomes the ChangeContent shown for its bill number unless a later one exists.
        entity.UpdateTime = entity.CreateTime;
        await _seOrderChangeRep.InsertAsync(entity);
        return new { entity.Id, Message = "变更申请已保存" };
    }

    #endregion

    #region 专用行类型（参数化查询映射）

    /// <summary>
    /// Result shape of the list query. Property names match the SQL aliases, and State holds the
    /// CASE label.
    /// </summary>
    private sealed class SeOrderListRow
    {
        public long Id { get; set; }
        public string? BillNo { get; set; }
        public int? OrderType { get; set; }
        public string? CustomNo { get; set; }
        public string? SortName { get; set; }
        public DateTime? RDate { get; set; }
        public int? Progress { get; set; }
        public string? State { get; set; }
        public string? ChangeContent { get; set; }
        public int? ChangeNum { get; set; }
        public string? FlowState { get; set; }
    }

    /// <summary>
    /// Header columns of the detail query, mapped by alias.
    /// </summary>
    private sealed class SeOrderDetailRow
    {
        public long Id { get; set; }
        public string? BillNo { get; set; }
        public int? OrderType { get; set; }
        public long? CustomId { get; set; }
        public string? CustomNo { get; set; }
        public string? CustomName { get; set; }
        public DateTime? Date { get; set; }
        public int? CustomLevel { get; set; }
        public int? Urgent { get; set; }
        public string? BillFrom { get; set; }
        public string? Country { get; set; }
        public DateTime? RDate { get; set; }
        public string? FlowState { get; set; }
    }

    /// <summary>
    /// Entry line columns of the detail query; Qty and DeliverCount map to decimals.
    /// </summary>
    private sealed class SeOrderEntryRow
    {
        public long Id { get; set; }
        public int? EntrySeq { get; set; }
        public string? ItemNumber { get; set; }
        public string? ItemName { get; set; }
        public string? Specification { get; set; }
        public decimal? Qty { get; set; }
        public DateTime? PlanDate { get; set; }
        public DateTime? SysCapacityDate { get; set; }
        public DateTime? Date { get; set; }
        public string? Remark { get; set; }
        public string? Unit { get; set; }
        public decimal? DeliverCount { get; set; }
        public int? Progress { get; set; }
    }

    /// <summary>
    /// Lookup row shared by customers and materials: Value holds the code, Label the name, and
    /// Extra is filled only for materials.
    /// </summary>
    private sealed class SimpleKvRow
    {
        public string? Value { get; set; }
        public string? Label { get; set; }
        public string? Extra { get; set; }
        public long? Id { get; set; }
    }

    #endregion
}
