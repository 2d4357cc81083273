/*
 * Tests shipping plans at /api/Order/shippingplan and ASN shippers at /api/Order/asnshipper,
 * including the ship action that turns plan lines into shipper details. The tests treat the result
 * of HostFixture.Ok as the response body and the result of HostFixture.Refused as the refusal
 * message. Detail and Line build line bodies, and passing a recID marks an existing line on edit.
 * NewPlan saves a two-line plan (M1 qty 10, M2 qty 20) for a bill and returns its id.
 */
using System.Net.Http.Json;
using Dapper;
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class ShippingTests(HostFixture host)
{
    private const string Plan = "/api/Order/shippingplan";
    private const string Asn = "/api/Order/asnshipper";

    /// <summary>
    /// ordNbr is "SO-" followed by the bill, which the list filter ordNbr=SO- below relies on.
    /// </summary>
    private static object Detail(string bill, string item, decimal qty, int? recID = null) =>
        new { recID, ordNbr = "SO-" + bill, billNo = bill, customNo = "C1", customName = "华东", ordDate = "2026-03-01", country = "德国", itemNum = item, itemName = item + "名", qty };

    /// <summary>
    /// Plans from the same call share the bill, so list queries filtered by that bill see all their
    /// lines.
    /// </summary>
    private async Task<int> NewPlan(string bill, string lot = "LOT-1") =>
        (int)(await HostFixture.Ok(host.Post($"{Plan}/save", new { lotSerial = lot, shippingDate = "2026-05-01", consignee = "张三", details = new[] { Detail(bill, "M1", 10), Detail(bill, "M2", 20) } })))["id"]!;

    [Fact]
    public async Task Shipping_plans_save_list_and_detail()
    {
        var bill = HostFixture.Unique("SB");
        var id = await NewPlan(bill);
        var detail = await HostFixture.Ok(host.Get($"{Plan}/{id}"));
        Assert.Equal(("2026-05-01", "张三"), ((string)detail["shippingDate"]!, (string)detail["consignee"]!));
        var rows = detail["details"]!.AsArray();
        Assert.Equal(["M1", "M2"], rows.Select(r => (string)r!["itemNum"]!));

        var m1 = (int)rows[0]!["id"]!;
        // The edit keeps M1 by its detail id with qty 12, adds M3, and drops M2. It also changes
        // the lot and the date.
        await HostFixture.Ok(host.Post($"{Plan}/save", new { recID = id, lotSerial = "LOT-2", shippingDate = "2026-05-03", details = new[] { Detail(bill, "M1", 12, m1), Detail(bill, "M3", 5) } }));
        var edited = await HostFixture.Ok(host.Get($"{Plan}/{id}"));
        Assert.Equal("LOT-2", (string)edited["lotSerial"]!);
        Assert.Equal([("M1", 12m), ("M3", 5m)], edited["details"]!.AsArray().Select(r => ((string)r!["itemNum"]!, (decimal)r["qty"]!)));

        // The total counts the plan's detail lines, M1 and M3, while the page holds one row.
        var list = await HostFixture.Ok(host.Get($"{Plan}/list?billNo={bill}&page=1&pageSize=1"));
        Assert.Equal(2, (int)list["total"]!);
        Assert.Single(list["items"]!.AsArray());
        // Every filter must match at once. The shipping date 05-03 passes the 05-02 lower bound,
        // and SO- matches the front of the ordNbr.
        var filtered = await HostFixture.Ok(host.Get($"{Plan}/list?billNo={bill}&itemNum=M3&country=德国&shippingDateFrom=2026-05-02&customNo=C1&ordNbr=SO-"));
        Assert.Equal(("M3", id, "LOT-2"), ((string)filtered["items"]!.AsArray().Single()!["itemNum"]!, (int)filtered["items"]![0]!["id"]!, (string)filtered["items"]![0]!["lotSerial"]!));
        // A lower bound after the plan's date leaves nothing.
        Assert.Equal(0, (int)(await HostFixture.Ok(host.Get($"{Plan}/list?billNo={bill}&shippingDateFrom=2026-06-01")))["total"]!);

        Assert.Equal("出货计划不存在", await HostFixture.Refused(host.Get($"{Plan}/987654")));
        Assert.Equal("出货计划不存在", await HostFixture.Refused(host.Post($"{Plan}/save", new { recID = 987654 })));

        // Plans saved at the same time each get their own plan and detail ids.
        var ids = await Task.WhenAll(Enumerable.Range(0, 8).Select(_ => NewPlan(bill, "LOT-P")));
        Assert.Equal(8, ids.Distinct().Count());
        Assert.Equal(16, host.Scalar<long>("SELECT COUNT(*) FROM ShippingPlanDetail WHERE plan_id IN @ids", new { ids }));

        // A detail that cannot be written leaves no plan behind.
        var lot = HostFixture.Unique("LOT");
        // The unparseable ordDate makes the detail write fail. The plan header with this lot must
        // not remain either.
        using (var failed = await host.Client.PostAsJsonAsync($"{Plan}/save", new { lotSerial = lot, details = new[] { new { billNo = bill, itemNum = "M9", ordDate = "not-a-date" } } }))
            Assert.Equal((500, 0L), ((int)failed.StatusCode, host.Scalar<long>("SELECT COUNT(*) FROM ShippingPlan WHERE LotSerial = @lot", new { lot })));
    }

    [Fact]
    public async Task Shipping_creates_shippers_that_the_plan_list_shows()
    {
        var bill = HostFixture.Unique("SB");
        await NewPlan(bill);
        var items = (await HostFixture.Ok(host.Get($"{Plan}/list?billNo={bill}")))["items"]!.AsArray();
        // Before shipping, no plan line points at a shipper.
        Assert.All(items, i => Assert.Null(i!["asnRecID"]));
        var m1 = items.Single(i => (string)i!["itemNum"]! == "M1")!;

        // ids takes the sid of the M1 line, so only that line is shipped.
        var shipped = await HostFixture.Ok(host.Post($"{Plan}/ship", new { ids = (string)m1["sid"]! }));
        Assert.Equal("销售出库执行成功", (string)shipped["message"]!);
        var after = (await HostFixture.Ok(host.Get($"{Plan}/list?billNo={bill}")))["items"]!.AsArray();
        var shipLine = (string)after.Single(i => (string)i!["itemNum"]! == "M1")!["asnRecID"]!;
        Assert.Null(after.Single(i => (string)i!["itemNum"]! == "M2")!["asnRecID"]);
        // The new shipper detail stores the bill number, not the SO- prefixed ordNbr, and the
        // line's qty 10. Its creating user is admin.
        Assert.Equal((bill, 10m, "admin"), host.Db().QuerySingle<(string, decimal, string)>(
            "SELECT OrdNbr, QtyToShip, CreateUser FROM ASNBOLShipperDetail WHERE RecID = @shipLine", new { shipLine }));

        // An empty ids value is refused.
        Assert.Equal("ids 不能为空", await HostFixture.Refused(host.Post($"{Plan}/ship", new { ids = "" })));
    }

    /// <summary>
    /// Every line uses the fixed order number SO-1.
    /// </summary>
    private static object Line(string item, decimal qty, int? recID = null) =>
        new { recID, ordNbr = "SO-1", containerItem = item, descr = item + "名", qtyToShip = qty, uM = "PCS" };

    [Fact]
    public async Task Asn_shippers_save_list_detail_and_delete()
    {
        var (dept, ord) = (HostFixture.Unique("D"), HostFixture.Unique("SO"));
        // The department is inserted with an empty domain and is later shown as code and
        // description.
        host.Exec("INSERT INTO DepartmentMaster (Domain, Department, Descr) VALUES ('', @dept, '销售一部')", new { dept });
        // The response's recID is the shipper's numeric key. SH-1 is stored separately as its
        // code.
        var saved = await HostFixture.Ok(host.Post($"{Asn}/save", new { ordNbr = ord, id = "SH-1", department = dept, shipDate = "2026-05-02", details = new[] { Line("M1", 3), Line("M2", 4) } }));
        var id = (int)saved["recID"]!;
        var detail = await HostFixture.Ok(host.Get($"{Asn}/{id}"));
        Assert.Equal((ord, "2026-05-02"), ((string)detail["ordNbr"]!, (string)detail["shipDate"]!));
        var lines = detail["details"]!.AsArray();
        // Lines are numbered 1 and 2 in the order sent.
        Assert.Equal([(1, "M1"), (2, "M2")], lines.Select(l => ((int)l!["line"]!, (string)l["containerItem"]!)));

        // The edit keeps the first line by its recID with qty 5, drops M2, and adds M3.
        await HostFixture.Ok(host.Post($"{Asn}/save", new { recID = id, ordNbr = ord, id = "SH-1", department = dept, shipDate = "2026-05-02", remark = "改", details = new[] { Line("M1", 5, (int)lines[0]!["recID"]!), Line("M3", 1) } }));
        var edited = await HostFixture.Ok(host.Get($"{Asn}/{id}"));
        Assert.Equal([("M1", 5m), ("M3", 1m)], edited["details"]!.AsArray().Select(l => ((string)l!["containerItem"]!, (decimal)l["qtyToShip"]!)));

        // The department filter 销售一 matches part of the department description. shipDateFrom 05-01
        // keeps the 05-02 shipper.
        var list = await HostFixture.Ok(host.Get($"{Asn}/list?ordNbr={ord}&department=销售一&shipDateFrom=2026-05-01"));
        var row = list["items"]!.AsArray().Single()!;
        // In list rows, id is the numeric key and id1 is the code SH-1. departmentName joins the
        // code and description with a space.
        Assert.Equal((id, "SH-1", $"{dept} 销售一部", "改"), ((int)row["id"]!, (string)row["id1"]!, (string)row["departmentName"]!, (string)row["remark"]!));
        Assert.Equal(0, (int)(await HostFixture.Ok(host.Get($"{Asn}/list?ordNbr={ord}&id=NONE")))["total"]!);

        // Deleting answers with its text under "msg". Afterwards the shipper is unknown and none
        // of its detail rows remain.
        Assert.Equal("删除成功", (string)(await HostFixture.Ok(host.Post($"{Asn}/delete", new { recID = id })))["msg"]!);
        Assert.Equal("发货单不存在", await HostFixture.Refused(host.Get($"{Asn}/{id}")));
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ASNBOLShipperDetail WHERE ASNBOLShipperRecID = @id", new { id }));
    }

    [Fact]
    public async Task Asn_rules_refuse_missing_orders_unknown_and_closed_shippers()
    {
        // A save without ordNbr is refused before anything else is checked.
        Assert.Equal("销售单号不能为空", await HostFixture.Refused(host.Post($"{Asn}/save", new { id = "SH-2" })));
        Assert.Equal("发货单不存在", await HostFixture.Refused(host.Post($"{Asn}/save", new { recID = 987654, ordNbr = "SO" })));
        Assert.Equal("发货单不存在", await HostFixture.Refused(host.Post($"{Asn}/delete", new { recID = 987654 })));
        // A shipper saved with status C can be created, but deleting it is refused.
        var id = (int)(await HostFixture.Ok(host.Post($"{Asn}/save", new { ordNbr = HostFixture.Unique("SO"), status = "C" })))["recID"]!;
        Assert.Equal("已关闭的发货单不允许删除", await HostFixture.Refused(host.Post($"{Asn}/delete", new { recID = id })));
    }

    [Fact]
    public async Task Asn_pickers_search_sales_orders_customers_and_departments()
    {
        var key = HostFixture.Unique("P");
        host.Exec("INSERT INTO CustMaster (Cust, SortName) VALUES (@cust, '远洋')", new { cust = key + "C" });
        // Only the active sales order should appear in the picker.
        host.Exec("INSERT INTO SalesOrdMaster (SalesOrd, SoldTo, IsActive) VALUES (@a, @cust, 1), (@b, @cust, 0)", new { a = key + "S1", b = key + "S2", cust = key + "C" });
        host.Exec("INSERT INTO DepartmentMaster (Domain, Department, Descr) VALUES ('', @dept, '物流部')", new { dept = key + "D" });

        var orders = (await HostFixture.Ok(host.Get($"{Asn}/options/salesords?keyword={key}"))).AsArray();
        // The order label joins the order code, the customer code and the customer name with
        // underscores.
        Assert.Equal((key + "S1", $"{key}S1_{key}C_远洋"), ((string)orders.Single()!["value"]!, (string)orders[0]!["label"]!));
        var customers = (await HostFixture.Ok(host.Get($"{Asn}/options/customers?keyword=远洋"))).AsArray();
        // Contains is used because other customers named 远洋 may also match the keyword.
        Assert.Contains(customers, c => (string)c!["label"]! == $"{key}C 远洋");
        var departments = (await HostFixture.Ok(host.Get($"{Asn}/options/departments?keyword={key}"))).AsArray();
        Assert.Equal($"{key}D 物流部", (string)departments.Single()!["label"]!);
    }
}
