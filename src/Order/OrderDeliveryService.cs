/*
 * Serves two read-only HTTP GET endpoints for sales order lines by running raw SQL through
 * SqlSugar's Ado API on the single injected client. GetDeliveryList turns optional query filters
 * into parameterized conditions and inserts them into the large joined query from
 * BuildListBaseSql. That query derives a Progress code for each line, and the endpoint then counts
 * and pages the result. GetDeliveryFlow first looks up the work order number (mono) for one line,
 * then starts fifteen private Query* calls before awaiting them together, and nests their results
 * into one response object. Most Query* methods are keyed by mono and return an empty list when it
 * is blank; the rest are keyed by the line id.
 */
using System.ComponentModel;
using Admin.NET.Core;
using Admin.NET.Plugin.DradaVo.Entity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Linq;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order;

/// <summary>
/// The class-level Route gives both endpoints the api/Order prefix, so the list endpoint answers at
/// api/Order/delivery/list and the flow endpoint at api/Order/delivery/flow/{entryId}.
/// </summary>
[ApiDescriptionSettings(Order = 270, Description = "订单交付")]
[Route("api/Order")]
[NonUnify]
public class OrderDeliveryService:IDynamicApiController, ITransient
{
    /// <summary>
    /// The only state the class holds; every query method, including the ones started together in
    /// GetDeliveryFlow, goes through this one client.
    /// </summary>
    private readonly ISqlSugarClient _db;

    /// <summary>
    /// The client is supplied by dependency injection; the class never creates or disposes it.
    /// </summary>
    public OrderDeliveryService(ISqlSugarClient db)
    {
        _db = db;
    }

    // ======================================================================
    // 获取订单交付列表
    // ======================================================================

    /// <summary>
    /// 获取订单交付列表
    /// </summary>
    /// <param name="input">查询条件</param>
    /// <returns>分页列表</returns>
    [DisplayName("获取订单交付列表")]
    [HttpGet("delivery/list")]
    public async Task<object> GetDeliveryList([FromQuery] OrderDeliveryListInput input)
    {
        // The same parameter list is used for the COUNT query and the page query, so both see
        // identical filter values, including the outer Progress filter added later.
        var pars = new List<SugarParameter>();
        // These two conditions always apply. Soft-deleted lines are dropped, and because sorder is
        // LEFT JOINed, requiring bill_no also drops lines whose order header is missing.
        var conditions = new List<string>
        {
            "entry.IsDeleted=0",
            "sorder.bill_no IS NOT NULL"
        };

        // Each optional filter adds a SQL fragment and its matching parameter together, so the
        // names in conditions and pars stay paired; whitespace-only input counts as absent.
        if (!string.IsNullOrWhiteSpace(input.BillNo))
        {
            conditions.Add("sorder.bill_no LIKE @BillNo");
            // The value is trimmed and wrapped for a contains match, e.g. "  SO12 " becomes
            // "%SO12%" and matches any bill number containing SO12.
            pars.Add(new SugarParameter("@BillNo", $"%{input.BillNo.Trim()}%"));
        }

        if (!string.IsNullOrWhiteSpace(input.CustomNo))
        {
            conditions.Add("sorder.custom_no LIKE @CustomNo");
            // Same contains match as the bill number, applied to the customer number on the order
            // header.
            pars.Add(new SugarParameter("@CustomNo", $"%{input.CustomNo.Trim()}%"));
        }

        if (!string.IsNullOrWhiteSpace(input.ItemNumber))
        {
            conditions.Add("entry.item_number LIKE @ItemNumber");
            // This filters on the line's own item number, not the header, so it narrows individual
            // lines within an order.
            pars.Add(new SugarParameter("@ItemNumber", $"%{input.ItemNumber.Trim()}%"));
        }

        // Only a lower bound is supported; there is no upper plan-date filter. The trimmed text is
        // passed as-is and compared by the database against plan_date.
        if (!string.IsNullOrWhiteSpace(input.PlanDateFrom))
        {
            conditions.Add("entry.plan_date >= @PlanDateFrom");
            pars.Add(new SugarParameter("@PlanDateFrom", input.PlanDateFrom.Trim()));
        }

        // With no optional filters this yields "entry.IsDeleted=0 AND sorder.bill_no IS NOT NULL".
        var innerWhere = string.Join(" AND ", conditions);

        // The inner WHERE goes inside the base query, so it filters raw lines before the Progress
        // CASE is evaluated.
        var baseSql = BuildListBaseSql(innerWhere);

        // Progress is computed inside the base query, so it cannot be filtered there; it is
        // applied on the wrapping SELECT over alias t instead.
        string outerWhere = "";
        if (!string.IsNullOrWhiteSpace(input.Progress))
        {
            // Progress is compared as text, matching the CHAR values the CASE produces, e.g.
            // Progress=7 selects lines that already have shipper records.
            outerWhere = "WHERE t.progress = @Progress";
            pars.Add(new SugarParameter("@Progress", input.Progress.Trim()));
        }

        // Page is 1-based: Page=3 with PageSize=20 gives offset 40, so the query returns rows 41
        // to 60.
        var offset = (input.Page - 1) * input.PageSize;

        // The count wraps the same base query and outer filter as the page query, so Total is the
        // number of filtered rows across all pages.
        var total = await _db.Ado.GetIntAsync("SELECT COUNT(*) FROM (" + baseSql + ") AS t " + outerWhere, pars);

        // Page size and offset are written into the SQL text, while all user-supplied filter
        // strings travel as parameters. Sorting by t.id descending puts the highest line ids
        // first.
        var rows = await _db.Ado.SqlQueryAsync<OrderDeliveryListRow>(
            $"SELECT * FROM ({baseSql}) AS t {outerWhere} ORDER BY t.id DESC LIMIT {input.PageSize} OFFSET {offset}",
            pars);

        // The response echoes the requested paging values alongside the total and the current page
        // of rows.
        return new
        {
            Total = total,
            Page = input.Page,
            PageSize = input.PageSize,
            Items = rows
        };
    }
    
    // ======================================================================
    // 构建列表基础SQL
    // ======================================================================

    private static string BuildListBaseSql(string innerWhere)
    {
        // Builds the list SELECT around the caller's WHERE text. The SQL is MySQL-flavored, using
        // IF, CAST AS CHAR and LEFT JOIN LATERAL. Each grouped subquery is keyed by the work order
        // number mono.moentry_mono, so the stage counts only attach when a work order exists for
        // the line. The CASE takes the first true branch from the furthest stage back: a stored
        // progress of 0 always gives '0'; otherwise shipper records give '7', FQC-style completed
        // schedule rows give '6', issued transfer rows '5', requisitions '4', transfer orders '3',
        // schedule rows '2', and stored progress 3 gives '1'. Anything else passes the stored
        // value through as text. Because the joins are LEFT JOINs, a line matching several work
        // orders or shipping plan rows appears once per match.
        return
            "SELECT\r\n" +
            "    entry.Id                                                    AS Id,\r\n" +
            "    sorder.bill_no                                              AS BillNo,\r\n" +
            "    entry.rstate                                                AS Rstate,\r\n" +
            "    entry.entry_seq                                             AS EntrySeq,\r\n" +
            "    entry.item_number                                           AS ItemNumber,\r\n" +
            "    entry.item_name                                             AS ItemName,\r\n" +
            "    entry.specification                                         AS Specification,\r\n" +
            "    entry.unit                                                  AS Unit,\r\n" +
            "    sorder.custom_no                                            AS CustomNo,\r\n" +
            "    entry.custom_order_bill_no                                  AS CustomOrderBillNo,\r\n" +
            "    entry.custom_order_itemno                                   AS CustomOrderItemNo,\r\n" +
            "    sorder.custom_level                                         AS CustomLevel,\r\n" +
            "    entry.qty                                                   AS Qty,\r\n" +
            "    entry.deliver_count                                         AS DeliverCount,\r\n" +
            "    entry.bom_number                                            AS BomNumber,\r\n" +
            "    sorder.emp_name                                             AS EmpName,\r\n" +
            "    entry.planner_name                                          AS PlannerName,\r\n" +
            "    entry.plan_date                                             AS PlanDate,\r\n" +
            "    entry.sys_capacity_date                                     AS SysCapacityDate,\r\n" +
            "    entry.date                                                  AS Date,\r\n" +
            "    entry.create_time                                           AS CreateTime,\r\n" +
            "    entry.create_by_name                                        AS CreateByName,\r\n" +
            "    sorder.auditor                                              AS Auditor,\r\n" +
            "    CASE\r\n" +
            "        WHEN entry.progress = 0 THEN '0'\r\n" +
            "        WHEN nbo.nboNum > 0     THEN '7'\r\n" +
            "        WHEN compp.num > 0      THEN '6'\r\n" +
            "        WHEN cnb.num > 0        THEN '5'\r\n" +
            "        WHEN pr.num > 0         THEN '4'\r\n" +
            "        WHEN nb.num > 0         THEN '3'\r\n" +
            "        WHEN p.num > 0          THEN '2'\r\n" +
            "        WHEN entry.progress = 3 THEN '1'\r\n" +
            "        ELSE CAST(entry.progress AS CHAR)\r\n" +
            "    END                                                         AS Progress,\r\n" +
            "    yeard.ProdLine                                              AS ProdLine,\r\n" +
            "    yeard.ProdRange                                             AS ProdRange,\r\n" +
            "    asn.ShipDate                                                AS ShipDate,\r\n" +
            "    CAST(sp.recid AS CHAR)                                      AS Recid,\r\n" +
            "    IF(sp.recid IS NOT NULL, '是', '否')                       AS Spstatus,\r\n" +
            "    mo.moentry_mono                                             AS MoentryMono\r\n" +
            "FROM crm_seorderentry entry\r\n" +
            "LEFT JOIN crm_seorder sorder ON entry.seorder_id = sorder.Id\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT a.id, a.soentry_id, b.product_code, a.moentry_mono\r\n" +
            "    FROM mes_moentry a\r\n" +
            "    JOIN mes_morder b ON a.moentry_mono = b.morder_no\r\n" +
            ") mo ON entry.id = mo.soentry_id AND entry.item_number = mo.product_code\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT WorkOrd, COUNT(*) AS num\r\n" +
            "    FROM NbrMaster WHERE type = 'SM' GROUP BY WorkOrd\r\n" +
            ") nb ON mo.moentry_mono = nb.WorkOrd\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT WorkOrds, COUNT(*) AS num\r\n" +
            "    FROM PeriodSequenceDet GROUP BY WorkOrds\r\n" +
            ") p ON mo.moentry_mono = p.WorkOrds\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT pr_mono, COUNT(*) AS num\r\n" +
            "    FROM srm_pr_main WHERE state > 1 GROUP BY pr_mono\r\n" +
            ") pr ON mo.moentry_mono = pr.pr_mono\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT WorkOrds, COUNT(*) AS num\r\n" +
            "    FROM PeriodSequenceDet WHERE CompQty > 0 GROUP BY WorkOrds\r\n" +
            ") compp ON mo.moentry_mono = compp.WorkOrds\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT WorkOrd, COUNT(*) AS num\r\n" +
            "    FROM NbrDetail WHERE type = 'SM' AND QtyFrom > 0 GROUP BY WorkOrd\r\n" +
            ") cnb ON mo.moentry_mono = cnb.WorkOrd\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT ProdLine, ProdRange, SAPItemNumber\r\n" +
            "    FROM YearDemandManagement GROUP BY ProdLine, ProdRange, SAPItemNumber\r\n" +
            ") yeard ON entry.item_number = yeard.SAPItemNumber\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT OrdNbr, ContainerItem, MAX(UpdateTime) AS ShipDate\r\n" +
            "    FROM ASNBOLShipperDetail GROUP BY OrdNbr, ContainerItem\r\n" +
            ") asn ON asn.OrdNbr = sorder.bill_no AND asn.ContainerItem = entry.item_number\r\n" +
            "LEFT JOIN ShippingPlanDetail sp ON entry.id = sp.sentry_id\r\n" +
            "LEFT JOIN LATERAL (\r\n" +
            "    SELECT COUNT(*) AS nboNum\r\n" +
            "    FROM ASNBOLShipperDetail\r\n" +
            "    WHERE OrdNbr = sorder.bill_no AND ContainerItem = entry.item_number\r\n" +
            ") AS nbo ON TRUE\r\n" +
            "WHERE " + innerWhere;
    }
    
    // ======================================================================
    // 获取订单价值流
    // ======================================================================

    /// <summary>
    /// 获取订单价值流
    /// </summary>
    /// <param name="entryId">订单行ID</param>
    /// <returns>价值流数据</returns>
    [DisplayName("获取订单价值流")]
    [HttpGet("delivery/flow/{entryId}")]
    public async Task<object> GetDeliveryFlow(long entryId)
    {
        // 先获取mono号
        var mono = await _db.Ado.GetStringAsync(
            "SELECT a.moentry_mono\r\n" +
            "FROM mes_moentry a\r\n" +
            "JOIN mes_morder b ON a.moentry_mono = b.morder_no\r\n" +
            "WHERE a.soentry_id = @Id",
            new { Id = entryId });

        // 并行执行所有查询
        var basicTask      = QueryBasic(entryId);
        // Starts each query without awaiting it, so all fifteen are in flight before the single
        // WhenAll below; the review and mono-keyed queries rely on mono having been resolved
        // first.
        var orderInfoTask  = QueryOrderInfo(entryId);
        // Takes both the line id and mono, but its SQL filters only by the line id.
        var reviewTask     = QueryReview(entryId, mono);
        var changesTask    = QueryChanges(entryId);
        var scheduleTask   = QuerySchedule(mono);
        // Receives the line id as well, but its SQL selects by mono only.
        var materialTask   = QueryMaterials(entryId, mono);
        var poTask         = QueryPo(mono);
        var prTask         = QueryPr(mono);
        var deliveryTask   = QueryDeliverySchedule(mono);
        var nbrTask        = QueryNbr(mono);
        var prodReportTask = QueryProdReport(mono);
        var iqcTask        = QueryIqc(mono);
        var fqcTask        = QueryFqc(mono);
        var receiptTask    = QueryReceipt(mono);
        // Keyed by line id rather than mono, so shipment rows can appear even when no work order
        // was found.
        var shipmentTask   = QueryShipment(entryId);

        // If any query throws, WhenAll faults and the endpoint throws instead of returning a
        // partial result.
        await Task.WhenAll(
            basicTask, orderInfoTask,
            reviewTask, changesTask,
            scheduleTask, materialTask,
            poTask, prTask, deliveryTask,
            nbrTask, prodReportTask,
            iqcTask, fqcTask, receiptTask,
            shipmentTask);

        // Every task has completed at this point, so reading Result does not block. The flat query
        // results are regrouped into sections such as PlanReview, ProcurementPlans, FieldProgress
        // and Logistics for the caller.
        return new
        {
            Basic         = basicTask.Result,
            OrderInfo     = orderInfoTask.Result,
            PlanReview = new
            {
                Check   = reviewTask.Result,
                Changes = changesTask.Result
            },
            Schedules     = scheduleTask.Result,
            MaterialPlans = materialTask.Result,
            ProcurementPlans = new
            {
                Orders          = poTask.Result,
                Requisitions    = prTask.Result,
                Deliveries      = deliveryTask.Result
            },
            Shortages     = nbrTask.Result,
            FieldProgress = new
            {
                ProdReports = prodReportTask.Result,
                Iqc         = iqcTask.Result
            },
            Logistics = new
            {
                Fqc      = fqcTask.Result,
                Receipt  = receiptTask.Result,
                Shipment = shipmentTask.Result
            }
        };
    }
    // ======================================================================
    // 订单基本信息
    // ======================================================================
    private async Task<FlowBasicRow?> QueryBasic(long entryId)
    {
        // Header fields for the line. Progress here is the stored value cast to text, not the
        // derived code computed by the list query, and the line's update_time is exposed as
        // Mrptime.
        var rows = await _db.Ado.SqlQueryAsync<FlowBasicRow>(
            "SELECT\r\n" +
            "    entry.item_number   AS ItemNumber,\r\n" +
            "    entry.item_name     AS ItemName,\r\n" +
            "    entry.specification AS Specification,\r\n" +
            "    entry.qty           AS Qty,\r\n" +
            "    sorder.bill_from    AS BillFrom,\r\n" +
            "    entry.plan_date     AS PlanDate,\r\n" +
            "    CAST(entry.progress AS CHAR) AS Progress,\r\n" +
            "    entry.update_time   AS Mrptime\r\n" +
            "FROM crm_seorderentry entry\r\n" +
            "LEFT JOIN crm_seorder sorder ON entry.seorder_id = sorder.Id\r\n" +
            "WHERE entry.Id = @Id AND entry.IsDeleted = 0",
            new { Id = entryId });
        // Returns null when the id does not exist or the line is soft-deleted.
        return rows.FirstOrDefault();
    }

    // ======================================================================
    // 订单供销部
    // ======================================================================
    private async Task<FlowOrderInfoRow?> QueryOrderInfo(long entryId)
    {
        // Order-header fields reached through the line. The line's update_time is reported as
        // AuditDate, and flowstate is reported as State.
        var rows = await _db.Ado.SqlQueryAsync<FlowOrderInfoRow>(
            "SELECT\r\n" +
            "    sorder.bill_no          AS BillNo,\r\n" +
            "    sorder.custom_name      AS CustomName,\r\n" +
            "    sorder.custom_level     AS CustomLevel,\r\n" +
            "    sorder.flowstate        AS State,\r\n" +
            "    sorder.date             AS Date,\r\n" +
            "    sorder.create_by_name   AS CreateByName,\r\n" +
            "    sorder.order_type       AS OrderType,\r\n" +
            "    entry.update_time       AS AuditDate,\r\n" +
            "    sorder.auditor          AS Auditor,\r\n" +
            "    sorder.bill_from        AS BillFrom,\r\n" +
            "    sorder.emp_name         AS EmpName,\r\n" +
            "    sorder.emp_no           AS EmpNo\r\n" +
            "FROM crm_seorderentry entry\r\n" +
            "LEFT JOIN crm_seorder sorder ON entry.seorder_id = sorder.Id\r\n" +
            "WHERE entry.Id = @Id AND entry.IsDeleted = 0",
            new { Id = entryId });
        // Null when the line is missing or deleted; if the header is missing, a row still comes
        // back with null header fields because of the LEFT JOIN.
        return rows.FirstOrDefault();
    }

    // ======================================================================
    // 订单评审
    // ======================================================================
    private async Task<FlowReviewRow?> QueryReview(long entryId, string mono)
    {
        // The work order subquery uses LEFT JOINs, so a line without a work order still returns
        // one row with null quantities.
        var rows = await _db.Ado.SqlQueryAsync<FlowReviewRow>(
            "SELECT\r\n" +
            "    entry.sys_capacity_date AS SysCapacityDate,\r\n" +
            "    mo.moentry_mono         AS MorderNo,\r\n" +
            "    entry.create_time       AS CreateTime,\r\n" +
            "    mo.make_qty             AS MakeQty,\r\n" +
            "    mo.use_qty              AS UseQty,\r\n" +
            "    mo.mo_qty               AS MoQty\r\n" +
            "FROM crm_seorderentry entry\r\n" +
            "LEFT JOIN (\r\n" +
            "    SELECT a.soentry_id, a.moentry_mono,\r\n" +
            "           b.make_qty, b.use_qty, b.mo_qty\r\n" +
            "    FROM mes_moentry a\r\n" +
            "    LEFT JOIN mes_morder b ON a.moentry_mono = b.morder_no\r\n" +
            ") mo ON entry.id = mo.soentry_id\r\n" +
            "WHERE entry.Id = @Id AND entry.IsDeleted = 0",
            new { Id = entryId });
        // With several work orders for the line, only the first row the database returns is kept,
        // since there is no ORDER BY.
        return rows.FirstOrDefault();
    }

    // ======================================================================
    // 订单评审变更记录
    // ======================================================================
    private async Task<List<FlowChangeRow>> QueryChanges(long entryId)
    {
        // The correlated subquery resolves the line's order bill number, and every change record
        // for that bill is returned. Sno numbers them 1, 2, 3 in update_time order. The result is
        // an empty list when there are none.
        return await _db.Ado.SqlQueryAsync<FlowChangeRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY c.update_time) AS Sno,\r\n" +
            "    c.bill_no           AS BillNo,\r\n" +
            "    c.change_Type       AS ChangeType,\r\n" +
            "    c.change_Reason     AS ChangeReason,\r\n" +
            "    c.change_content    AS ChangeContent,\r\n" +
            "    c.update_time       AS UpdateTime\r\n" +
            "FROM crm_seorder_change c\r\n" +
            "JOIN crm_seorderentry entry ON c.bill_no = (\r\n" +
            "    SELECT s.bill_no FROM crm_seorder s WHERE s.Id = entry.seorder_id\r\n" +
            ")\r\n" +
            "WHERE entry.Id = @Id\r\n" +
            "ORDER BY c.update_time",
            new { Id = entryId });
    }

    // ======================================================================
    // 生产计划排程信息
    // ======================================================================
    private async Task<List<FlowScheduleRow>> QuerySchedule(string mono)
    {
        // A blank mono means the line has no work order; an empty list is returned without
        // touching the database. The same guard appears in every mono-keyed query below.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Scheduled periods for the work order, numbered by WorkDate. The unaliased columns are
        // mapped onto FlowScheduleRow by their column names.
        return await _db.Ado.SqlQueryAsync<FlowScheduleRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY WorkDate) AS Sno,\r\n" +
            "    WorkOrds, WorkDate, Line, Op, WorkQty,\r\n" +
            "    ItemNum, Descr, Descr1, CreateTime\r\n" +
            "FROM PeriodSequenceDet\r\n" +
            "WHERE WorkOrds = @Mono\r\n" +
            "ORDER BY WorkDate",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 物料计划
    // ======================================================================
    private async Task<List<FlowMaterialRow>> QueryMaterials(long entryId, string mono)
    {
        // Same empty-list short circuit as the schedule query when no work order number is
        // available.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Kitting detail lines for the work order, listed and numbered in the table's own num
        // order.
        return await _db.Ado.SqlQueryAsync<FlowMaterialRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY num) AS Sno,\r\n" +
            "    num, item_number AS ItemNumber, item_name AS ItemName,\r\n" +
            "    model AS Model, unit AS Unit, bom_number AS BomNumber,\r\n" +
            "    kitting_time AS KittingTime, erp_cls_name AS ErpClsName,\r\n" +
            "    backflush AS Backflush, qty AS Qty, scrap AS Scrap,\r\n" +
            "    wastage AS Wastage, needCount AS NeedCount,\r\n" +
            "    self_lack_qty AS SelfLackQty, sqty AS Sqty,\r\n" +
            "    use_qty AS UseQty, lack_qty AS LackQty,\r\n" +
            "    mo_qty AS MoQty, make_qty AS MakeQty,\r\n" +
            "    purchase_qty AS PurchaseQty,\r\n" +
            "    purchase_occupy_qty AS PurchaseOccupyQty,\r\n" +
            "    subcontracting_qty AS SubcontractingQty,\r\n" +
            "    satisfy_time AS SatisfyTime,\r\n" +
            "    type AS Type, haveicsubs AS HaveIcSubs,\r\n" +
            "    substitute_code AS SubstituteCode\r\n" +
            "FROM b_kitting_detail\r\n" +
            "WHERE mono = @Mono\r\n" +
            "ORDER BY num",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 采购订单明细
    // ======================================================================
    private async Task<List<FlowPoRow>> QueryPo(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Purchase orders are linked to the work order through pr_mono and numbered by creation
        // time.
        return await _db.Ado.SqlQueryAsync<FlowPoRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY po.create_time) AS Sno,\r\n" +
            "    po.po_billno        AS PoBillNo,\r\n" +
            "    po.supplier_no      AS SupplierNo,\r\n" +
            "    po.supplier_name    AS SupplierName,\r\n" +
            "    po.po_total         AS PoTotal,\r\n" +
            "    po.po_purchaser     AS PoPurchaser,\r\n" +
            "    po.state            AS State,\r\n" +
            "    po.po_ssend_date    AS PoSsendDate,\r\n" +
            "    po.create_time      AS CreateTime\r\n" +
            "FROM srm_po_main po\r\n" +
            "WHERE po.pr_mono = @Mono\r\n" +
            "ORDER BY po.create_time",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 请购单明细
    // ======================================================================
    private async Task<List<FlowPrRow>> QueryPr(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Uses the same state > 1 condition as the pr subquery in the list query, so the
        // requisitions shown here are the ones that make a line reach Progress '4'.
        return await _db.Ado.SqlQueryAsync<FlowPrRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY pr.create_time) AS Sno,\r\n" +
            "    pr.pr_billno            AS PrBillNo,\r\n" +
            "    pr.number               AS Number,\r\n" +
            "    pr.icitem_name          AS IcItemName,\r\n" +
            "    pr.model                AS Model,\r\n" +
            "    pr.pr_purchasenumber    AS PrPurchaseNumber,\r\n" +
            "    pr.pr_purchasename      AS PrPurchaseName,\r\n" +
            "    pr.pr_aqty              AS PrAQty,\r\n" +
            "    pr.pr_ssend_date        AS PrSsendDate,\r\n" +
            "    pr.pr_sarrive_date      AS PrSarriveDate,\r\n" +
            "    pr.pr_unit              AS PrUnit,\r\n" +
            "    pr.pr_purchaser         AS PrPurchaser\r\n" +
            "FROM srm_pr_main pr\r\n" +
            "WHERE pr.pr_mono = @Mono AND pr.state > 1\r\n" +
            "ORDER BY pr.create_time",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 交货进度明细
    // ======================================================================
    private async Task<List<FlowDeliveryScheduleRow>> QueryDeliverySchedule(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Supplier delivery schedule lines for the work order, numbered by request date, with
        // scheduled, sent and remaining quantities.
        return await _db.Ado.SqlQueryAsync<FlowDeliveryScheduleRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY d.requestdate) AS Sno,\r\n" +
            "    d.ponumber      AS PoNumber,\r\n" +
            "    d.dsnum         AS DsNum,\r\n" +
            "    d.itemnum       AS ItemNum,\r\n" +
            "    d.Descr         AS Descr,\r\n" +
            "    d.suppliercode  AS SupplierCode,\r\n" +
            "    d.supplier      AS Supplier,\r\n" +
            "    d.requestdate   AS RequestDate,\r\n" +
            "    d.needdate      AS NeedDate,\r\n" +
            "    d.schedqty      AS SchedQty,\r\n" +
            "    d.sentqty       AS SentQty,\r\n" +
            "    d.restqty       AS RestQty\r\n" +
            "FROM srm_delivery_det d\r\n" +
            "WHERE d.mono = @Mono\r\n" +
            "ORDER BY d.requestdate",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 生产转仓信息
    // ======================================================================
    private async Task<List<FlowNbrRow>> QueryNbr(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Joins transfer headers to their detail lines for type 'SM', the same type the nb and cnb
        // subqueries count in the list query. Line is cast to text, and no Sno column is generated
        // here.
        return await _db.Ado.SqlQueryAsync<FlowNbrRow>(
            "SELECT\r\n" +
            "    CAST(d.Line AS CHAR) AS Line,\r\n" +
            "    n.Nbr, d.ItemNum, d.Descr, d.Descr1,\r\n" +
            "    d.LocationFrom, d.LocationTo,\r\n" +
            "    d.CurrQtyOpened, d.QtyOrd, d.QtyFrom, d.QtyRec,\r\n" +
            "    d.unit, d.UpdateTime\r\n" +
            "FROM NbrMaster n\r\n" +
            "JOIN NbrDetail d ON n.Nbr = d.Nbr\r\n" +
            "WHERE n.WorkOrd = @Mono AND n.type = 'SM'\r\n" +
            "ORDER BY d.Line",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 一线生产进度 - 生产报工
    // ======================================================================
    private async Task<List<FlowProdReportRow>> QueryProdReport(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Production reports for the work order in production-date order, carrying completed,
        // rejected and scrapped quantities.
        return await _db.Ado.SqlQueryAsync<FlowProdReportRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY r.ProdDate) AS Sno,\r\n" +
            "    r.WorkOrd, r.ItemNum, r.Descr, r.Descr1, r.Um,\r\n" +
            "    r.QtyCompleted, r.QtyReject, r.QtyScrapped,\r\n" +
            "    r.ProdDate, r.Op, r.Name\r\n" +
            "FROM mes_production_report r\r\n" +
            "WHERE r.WorkOrd = @Mono\r\n" +
            "ORDER BY r.ProdDate",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 一线生产进度 - IQC
    // ======================================================================
    private async Task<List<FlowIqcRow>> QueryIqc(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Here the generated sequence is named Line rather than Sno, numbering inspection bills by
        // application time.
        return await _db.Ado.SqlQueryAsync<FlowIqcRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY i.FAPPLYTIME) AS Line,\r\n" +
            "    i.po_bill       AS PoBill,\r\n" +
            "    i.po_billline   AS PoBillLine,\r\n" +
            "    i.FBILLNO       AS FBillNo,\r\n" +
            "    i.FMATERIALCFG  AS FMaterialCfg,\r\n" +
            "    i.wlmc          AS Wlmc,\r\n" +
            "    i.ggxh          AS Ggxh,\r\n" +
            "    i.FRINSQTY      AS FRinsQty,\r\n" +
            "    i.FAPPLYTIME    AS FApplyTime,\r\n" +
            "    i.FINSPESTARTDATE   AS FInspeStartDate,\r\n" +
            "    i.FINSPECTSTATUS    AS FInspecStatus\r\n" +
            "FROM mes_iqc_bill i\r\n" +
            "WHERE i.mono = @Mono\r\n" +
            "ORDER BY i.FAPPLYTIME",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 入库进度 - FQC
    // ======================================================================
    private async Task<List<FlowFqcRow>> QueryFqc(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // FQC bills for the work order, numbered by inspection end date; the unaliased columns map
        // by name.
        return await _db.Ado.SqlQueryAsync<FlowFqcRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY f.FINSPEENDDATE) AS Sno,\r\n" +
            "    f.WorkOrd, f.sczld, f.FBILLNO,\r\n" +
            "    f.FMATERIALCFG  AS FMaterialCfg,\r\n" +
            "    f.wlmc          AS Wlmc,\r\n" +
            "    f.ggxh          AS Ggxh,\r\n" +
            "    f.scph          AS Scph,\r\n" +
            "    f.FRINSQTY      AS FRinsQty,\r\n" +
            "    f.FINSPEENDDATE AS FInspeEndDate\r\n" +
            "FROM mes_fqc_bill f\r\n" +
            "WHERE f.WorkOrd = @Mono\r\n" +
            "ORDER BY f.FINSPEENDDATE",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 入库进度 - 生产入库
    // ======================================================================
    private async Task<List<FlowReceiptRow>> QueryReceipt(string mono)
    {
        // Returns an empty list when no work order number exists.
        if (string.IsNullOrWhiteSpace(mono)) return new();
        // Production receipt records for the work order in creation order, with ordered,
        // completed, inspected and qualified quantities.
        return await _db.Ado.SqlQueryAsync<FlowReceiptRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY r.CreateTime) AS Sno,\r\n" +
            "    r.Status, r.WorkOrd, r.itemnum AS ItemNum, r.descr AS Descr,\r\n" +
            "    r.UM, r.QtyOrded, r.CompQty,\r\n" +
            "    r.inspection_number AS InspectionNumber,\r\n" +
            "    r.qualified_number  AS QualifiedNumber,\r\n" +
            "    r.QtyChangeAdvance,\r\n" +
            "    r.moentry_prdname   AS MoentryPrdName,\r\n" +
            "    r.moentry_wrkcname  AS MoentryWrkcName,\r\n" +
            "    r.OrdDate, r.DueDate, r.CreateTime\r\n" +
            "FROM mes_production_receipt r\r\n" +
            "WHERE r.WorkOrd = @Mono\r\n" +
            "ORDER BY r.CreateTime",
            new[] { new SugarParameter("@Mono", mono) });
    }

    // ======================================================================
    // 入库进度 - 物流发货准备（复用已有ASNBOLShipperDetail逻辑）
    // ======================================================================
    private async Task<List<FlowShipmentRow>> QueryShipment(long entryId)
    {
        // Shipper rows are matched to the line by item number, and to its own order through both
        // bill_no and seorder_id, so other orders with the same item are excluded. Only rows with
        // IsActive = 1 are returned, and Location is returned twice, also as LocationCode.
        return await _db.Ado.SqlQueryAsync<FlowShipmentRow>(
            "SELECT\r\n" +
            "    ROW_NUMBER() OVER (ORDER BY d.ShipDate) AS Sno,\r\n" +
            "    d.Id, d.Location, d.ShipDate,\r\n" +
            "    d.QtyToShip, d.RealQty,\r\n" +
            "    d.Location AS LocationCode\r\n" +
            "FROM ASNBOLShipperDetail d\r\n" +
            "JOIN crm_seorderentry entry ON d.ContainerItem = entry.item_number\r\n" +
            "JOIN crm_seorder sorder     ON d.OrdNbr = sorder.bill_no\r\n" +
            "                           AND sorder.Id = entry.seorder_id\r\n" +
            "WHERE entry.Id = @Id AND d.IsActive = 1\r\n" +
            "ORDER BY d.ShipDate",
            new { Id = entryId });
    }
}
