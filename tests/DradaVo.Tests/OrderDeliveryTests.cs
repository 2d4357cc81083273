/*
 * Checks the delivery value-stream endpoint by seeding a sales order and one entry with raw SQL,
 * then reading each stage from the JSON the endpoint returns. Order() writes the header and the
 * entry and returns the entry id, bill number and item code. The first test links rows in many
 * other tables to the order through the bill number, the item code and a generated work order
 * number. The second test leaves those tables empty. Flow() stops the test with the response body
 * unless the status is 200, so callers can index the returned node directly.
 */
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class OrderDeliveryTests(HostFixture host)
{
    /// <summary>
    /// Each id comes from its own UniqueRef call times ten, and the entry id gets one added. If the
    /// two calls return 42 and 43, the order id is 420 and the entry id is 431. The entry is seeded
    /// with qty 8 and progress 3, which the first test reads back as basic.qty 8 and progress "3".
    /// </summary>
    private (long Entry, string Bill, string Item) Order()
    {
        var (order, entry) = (HostFixture.UniqueRef() * 10, HostFixture.UniqueRef() * 10 + 1);
        var (bill, item) = (HostFixture.Unique("SO"), HostFixture.Unique("FG"));
        // The entry points at its header through seorder_id = @order. The header's flowstate,
        // auditor and emp_no are what the first test expects under orderInfo.
        host.Exec("""
            INSERT INTO crm_seorder (Id, bill_no, order_type, custom_name, custom_level, flowstate, date, bill_from, emp_name, emp_no, auditor, create_by_name, IsDeleted)
            VALUES (@order, @bill, 1, '华东机械', 2, '已审核', '2026-03-01', 'PO-77', '王五', 'E01', '赵六', '张三', 0);
            INSERT INTO crm_seorderentry (Id, seorder_id, bill_no, entry_seq, item_number, item_name, specification, qty, plan_date, sys_capacity_date, progress, IsDeleted, create_time, update_time)
            VALUES (@entry, @order, @bill, 1, @item, '电机', 'Y2-90', 8, '2026-04-01', '2026-03-25', 3, 0, '2026-03-02', '2026-03-03');
            """, new { order, entry, bill, item });
        return (entry, bill, item);
    }

    /// <summary>
    /// Returns the body of a successful call. A non-200 status fails the test with the body as the
    /// message, so a server error shows its payload instead of a null-node failure further on.
    /// </summary>
    private async Task<JsonNode> Flow(long entry)
    {
        var (status, body) = await host.Get($"/api/Order/delivery/flow/{entry}");
        Assert.True(status == 200, body?.ToJsonString());
        return body!;
    }

    [Fact]
    public async Task Value_stream_fills_every_stage_from_its_tables()
    {
        // Only this entry is linked to a work order, and only through mes_moentry. Every
        // work-order table below is keyed by that mono.
        var (entry, bill, item) = Order();
        var mono = HostFixture.Unique("MO");
        // Several rows are inserted in reverse of their expected order: changes dated 03-09 before
        // 03-05, schedule op 20 before 10, and kitting num 2 before 1. Rows that must not appear
        // are seeded too: PR-0 with state 1, the 'XX' NbrMaster row with its RM-9 detail, and
        // shipment SH-0 with IsActive 0. The change rows carry seorder_id 0 and only share the
        // bill number with the order.
        host.Exec("""
            INSERT INTO crm_seorder_change (Id, seorder_id, bill_no, change_Type, change_Reason, change_content, IsDeleted, update_time)
            VALUES (@entry + 5, 0, @bill, '数量', '客户', '第二次', 0, '2026-03-09'), (@entry + 6, 0, @bill, '交期', '客户', '第一次', 0, '2026-03-05');
            INSERT INTO mes_morder (morder_no, product_code, make_qty, use_qty, mo_qty) VALUES (@mono, @item, 8, 2, 6);
            INSERT INTO mes_moentry (soentry_id, moentry_mono) VALUES (@entry, @mono);
            INSERT INTO PeriodSequenceDet (WorkOrds, WorkDate, Line, Op, WorkQty, ItemNum) VALUES (@mono, '2026-03-12', 'L1', '20', 4, @item), (@mono, '2026-03-11', 'L1', '10', 4, @item);
            INSERT INTO b_kitting_detail (mono, num, item_number, item_name, qty, lack_qty) VALUES (@mono, '2', 'RM-2', '端盖', 8, 0), (@mono, '1', 'RM-1', '定子', 8, 3);
            INSERT INTO srm_po_main (pr_mono, po_billno, supplier_name, po_total, state, create_time) VALUES (@mono, 'PO-1', '钢厂', 1200, '已审核', '2026-03-06');
            INSERT INTO srm_pr_main (pr_mono, state, pr_billno, icitem_name, pr_aqty, create_time) VALUES (@mono, 2, 'PR-1', '定子', 3, '2026-03-05'), (@mono, 1, 'PR-0', '草稿', 1, '2026-03-04');
            INSERT INTO srm_delivery_det (mono, ponumber, dsnum, itemnum, requestdate, schedqty, sentqty, restqty) VALUES (@mono, 'PO-1', 'DS-1', 'RM-1', '2026-03-08', 3, 1, 2);
            INSERT INTO NbrMaster (Nbr, WorkOrd, type) VALUES (@nbr, @mono, 'SM'), (@other, @mono, 'XX');
            INSERT INTO NbrDetail (Nbr, Line, ItemNum, QtyOrd, QtyFrom, unit) VALUES (@nbr, 1, 'RM-1', 3, 3, 'PCS'), (@other, 1, 'RM-9', 1, 1, 'PCS');
            INSERT INTO mes_production_report (WorkOrd, ItemNum, QtyCompleted, ProdDate, Op, Name) VALUES (@mono, @item, 5, '2026-03-13', '10', '李四');
            INSERT INTO mes_iqc_bill (mono, po_bill, po_billline, FBILLNO, wlmc, FRINSQTY, FAPPLYTIME, FINSPECTSTATUS) VALUES (@mono, 'PO-1', '1', 'IQC-1', '定子', 3, '2026-03-09', '合格');
            INSERT INTO mes_fqc_bill (WorkOrd, FBILLNO, wlmc, FRINSQTY, FINSPEENDDATE) VALUES (@mono, 'FQC-1', '电机', 5, '2026-03-14');
            INSERT INTO mes_production_receipt (Status, WorkOrd, itemnum, QtyOrded, CompQty, CreateTime) VALUES ('C', @mono, @item, 8, 5, '2026-03-15');
            INSERT INTO ASNBOLShipperDetail (Id, OrdNbr, ContainerItem, Location, ShipDate, QtyToShip, RealQty, IsActive) VALUES ('SH-1', @bill, @item, 'FG01', '2026-03-16', 5, 5, 1), ('SH-0', @bill, @item, 'FG01', '2026-03-10', 9, 0, 0);
            """, new { entry, bill, item, mono, nbr = mono + "-N", other = mono + "-X" });

        var flow = await Flow(entry);
        // The basic stage comes from the seeded entry row. progress is compared as the string "3"
        // even though the column was given the number 3.
        Assert.Equal((item, 8m, "3"), ((string)flow["basic"]!["itemNumber"]!, (decimal)flow["basic"]!["qty"]!, (string)flow["basic"]!["progress"]!));
        Assert.Equal((bill, "已审核", "赵六", "E01"), ((string)flow["orderInfo"]!["billNo"]!, (string)flow["orderInfo"]!["state"]!, (string)flow["orderInfo"]!["auditor"]!, (string)flow["orderInfo"]!["empNo"]!));
        // moQty 6 is the mo_qty column of the work order, not make_qty 8 or use_qty 2.
        Assert.Equal((mono, 6m), ((string)flow["planReview"]!["check"]!["morderNo"]!, (decimal)flow["planReview"]!["check"]!["moQty"]!));

        // Reads one field from every row as text. A row that lacks the field throws a
        // NullReferenceException on ToString.
        string[] Column(JsonNode? rows, string field) => rows!.AsArray().Select(r => r![field]!.ToString()).ToArray();
        // The expected order follows the change update_time (03-05 before 03-09), not the insert
        // order.
        Assert.Equal(["第一次", "第二次"], Column(flow["planReview"]!["changes"], "changeContent"));
        Assert.Equal(["10", "20"], Column(flow["schedules"], "op"));
        Assert.Equal(["RM-1", "RM-2"], Column(flow["materialPlans"], "itemNumber"));
        Assert.Equal(["PO-1"], Column(flow["procurementPlans"]!["orders"], "poBillNo"));
        Assert.Equal(["PR-1"], Column(flow["procurementPlans"]!["requisitions"], "prBillNo"));
        Assert.Equal(["DS-1"], Column(flow["procurementPlans"]!["deliveries"], "dsNum"));
        // RM-1 belongs to the 'SM' number master. The RM-9 detail under the 'XX' master is
        // expected to be left out.
        Assert.Equal(["RM-1"], Column(flow["shortages"], "itemNum"));
        Assert.Equal(["李四"], Column(flow["fieldProgress"]!["prodReports"], "name"));
        Assert.Equal(["IQC-1"], Column(flow["fieldProgress"]!["iqc"], "fBillNo"));
        Assert.Equal(["FQC-1"], Column(flow["logistics"]!["fqc"], "fBillNo"));
        // The quantity is compared as text, so the four decimal places in the returned value are
        // part of the check.
        Assert.Equal(["5.0000"], Column(flow["logistics"]!["receipt"], "compQty"));
        Assert.Equal(["SH-1"], Column(flow["logistics"]!["shipment"], "id"));
        // sno numbers the schedule rows 1 and 2 after they are sorted by op.
        Assert.Equal([1, 2], flow["schedules"]!.AsArray().Select(r => (int)r!["sno"]!));
    }

    [Fact]
    public async Task Value_stream_of_an_entry_without_work_order_leaves_later_stages_empty()
    {
        // No work order is linked to this entry, so every stage keyed by mono has nothing to find.
        var (entry, bill, _) = Order();
        var flow = await Flow(entry);
        Assert.Equal(bill, (string)flow["orderInfo"]!["billNo"]!);
        // check is still present as an object; only its morderNo is null.
        Assert.Null(flow["planReview"]!["check"]!["morderNo"]);
        // Each stage must be an empty array, not a missing node. AsArray on a null node would
        // throw before Assert.Empty runs.
        foreach (var stage in new[] { flow["planReview"]!["changes"], flow["schedules"], flow["materialPlans"], flow["procurementPlans"]!["orders"],
                     flow["procurementPlans"]!["requisitions"], flow["procurementPlans"]!["deliveries"], flow["shortages"], flow["fieldProgress"]!["prodReports"],
                     flow["fieldProgress"]!["iqc"], flow["logistics"]!["fqc"], flow["logistics"]!["receipt"], flow["logistics"]!["shipment"] })
            Assert.Empty(stage!.AsArray());

        // An unknown entry id still answers 200, since Flow asserts that. The top-level basic and
        // orderInfo come back null.
        var unknown = await Flow(987654321);
        Assert.Null(unknown["basic"]);
        Assert.Null(unknown["orderInfo"]);
    }
}
