/*
 * Tests the sales order endpoints under /api/Order/seorder: save for create and edit, list with
 * filters, detail, the customer and material pickers, change requests and unlock. Save posts an
 * order and returns its id after asserting 200. Order and Entry build the bodies: on edit, entries
 * that carry an id are updated, new ones are added, and omitted ones are removed. Between calls,
 * some tests change rows with SQL, such as entry progress and change times. They also read the
 * tables directly to check stored changes and the operation log in sys_log_op.
 */
using System.Net.Http.Json;
using Dapper;

namespace DradaVo.Tests;

[Collection("host")]
public class SeOrderTests(HostFixture host)
{
    private const string Url = "/api/Order/seorder";

    /// <summary>
    /// Creates or edits an order and returns the id from the response. A non-200 status fails the
    /// test with the body as its message.
    /// </summary>
    private async Task<long> Save(object order)
    {
        var (status, body) = await host.Post($"{Url}/save", order);
        Assert.True(status == 200, body?.ToJsonString());
        return (long)body!["id"]!;
    }

    /// <summary>
    /// Defaults to orderType 2, urgent 1 and country 中国. Passing an id makes the save an edit of
    /// that order.
    /// </summary>
    private static object Order(string billNo, string customNo, object[] entries, long? id = null, int orderType = 2, string country = "中国") =>
        new { id, billNo, orderType, customNo, customName = "华东机械", date = "2026-03-01", urgent = 1, country, rDate = "2026-02-20", entries };

    /// <summary>
    /// An entry without an id is new. Passing an existing entry id edits that row.
    /// </summary>
    private static object Entry(string item, decimal qty, long? id = null) =>
        new { id, itemNumber = item, itemName = item + "名称", qty, planDate = "2026-04-01", unit = "PCS" };

    [Fact]
    public async Task Order_list_pages_filters_and_shows_customer_changes_and_state()
    {
        var cust = HostFixture.Unique("C");
        host.Exec("INSERT INTO CustMaster (Cust, SortName) VALUES (@cust, '华东')", new { cust });
        var first = await Save(Order(HostFixture.Unique("SO"), cust, [Entry("M1", 1)], orderType: 1));
        var second = await Save(Order(HostFixture.Unique("SO"), cust, [Entry("M2", 2)]));
        // Only the second order is moved to progress 2. The first keeps the progress a new entry
        // gets, which the list shows as 新建.
        host.Exec("UPDATE crm_seorderentry SET progress = 2 WHERE seorder_id = @second", new { second });
        var bill = host.Scalar<string>("SELECT bill_no FROM crm_seorder WHERE Id = @second", new { second });
        await host.Post($"{Url}/{second}/change", new { billNo = bill, changeReason = "客户要求", changeType = "数量", changeContent = "数量改为3" });
        // Moves the first change back five seconds, so the second change is clearly the latest.
        // The list's changeContent must show that second change.
        host.Exec("UPDATE crm_seorder_change SET update_time = update_time - INTERVAL 5 SECOND WHERE bill_no = @bill", new { bill });
        await host.Post($"{Url}/{second}/change", new { billNo = bill, changeReason = "客户要求", changeType = "交期", changeContent = "交期提前" });

        // With one row per page, the order saved second is expected on page one. The total still
        // counts both orders.
        var (_, list) = await host.Get($"{Url}/list?customNo={cust}&page=1&pageSize=1");
        Assert.Equal(2, (int)list!["total"]!);
        var top = list["items"]!.AsArray().Single()!;
        // sortName comes from the CustMaster row inserted for this customer. changeNum counts both
        // change requests.
        Assert.Equal((second, "华东", "评审", 2, "交期提前"), ((long)top["id"]!, (string)top["sortName"]!, (string)top["state"]!, (int)top["changeNum"]!, (string)top["changeContent"]!));

        var (_, byState) = await host.Get($"{Url}/list?customNo={cust}&state=新建");
        Assert.Equal(first, (long)byState!["items"]!.AsArray().Single()!["id"]!);
        var (_, byType) = await host.Get($"{Url}/list?customNo={cust}&orderType=1");
        Assert.Equal(first, (long)byType!["items"]!.AsArray().Single()!["id"]!);
        var (_, byBill) = await host.Get($"{Url}/list?billNo={bill}");
        Assert.Equal(second, (long)byBill!["items"]!.AsArray().Single()!["id"]!);
    }

    [Fact]
    public async Task Order_state_follows_the_first_entrys_progress()
    {
        var cust = HostFixture.Unique("C");
        // Maps the first entry's progress to the expected state. Both 3 and 9 map to 确认, and 0
        // maps to 再评审.
        var states = new Dictionary<int, string> { [0] = "再评审", [1] = "新建", [2] = "评审", [3] = "确认", [9] = "确认" };
        foreach (var (progress, _) in states)
        {
            var id = await Save(Order(HostFixture.Unique("SO"), cust, [Entry("M1", 1), Entry("M2", 1)]));
            // Only entry_seq 1 gets the tested value. The second entry is always 3, so a state
            // taken from any other entry would show 确认 every time.
            host.Exec("UPDATE crm_seorderentry SET progress = @progress WHERE seorder_id = @id AND entry_seq = 1", new { progress, id });
            host.Exec("UPDATE crm_seorderentry SET progress = 3 WHERE seorder_id = @id AND entry_seq = 2", new { id });
            // bill_from stores the progress number so that each listed row can be matched back to
            // its key when building shown.
            host.Exec("UPDATE crm_seorder SET bill_from = @progress WHERE Id = @id", new { progress, id });
        }
        var (_, list) = await host.Get($"{Url}/list?customNo={cust}&pageSize=10");
        var shown = list!["items"]!.AsArray().ToDictionary(
            r => host.Scalar<int>("SELECT bill_from FROM crm_seorder WHERE Id = @id", new { id = (long)r!["id"]! }), r => (string)r!["state"]!);
        Assert.Equal(states, shown);
    }

    [Fact]
    public async Task Customer_and_material_pickers_search_by_keyword_with_paging()
    {
        var key = HostFixture.Unique("K");
        // Of the three customers, only the two whose codes start with the key match. ZZ-OTHER
        // checks that the keyword does not match everything.
        host.Exec("INSERT INTO CustMaster (Cust, SortName) VALUES (@a, '远东'), (@b, @name), ('ZZ-OTHER', '其他')", new { a = key + "1", b = key + "2", name = "远东二" });
        host.Exec("INSERT INTO bd_material (item_number, item_name, specification, unit, IsDeleted) VALUES (@a, '轴承', '6204', 'PCS', 0), (@b, '轴承座', NULL, 'SET', 0), (@c, '轴承旧', NULL, NULL, 1)",
            new { a = key + "A", b = key + "B", c = key + "C" });

        // Page 2 with size 1 is expected to hold the customer whose code ends in 2. value is the
        // code and label is the sort name.
        var (_, customers) = await host.Get($"{Url}/customers?keyword={key}&page=2&pageSize=1");
        Assert.Equal(2, (int)customers!["total"]!);
        Assert.Equal((key + "2", "远东二"), ((string)customers["items"]![0]!["value"]!, (string)customers["items"]![0]!["label"]!));

        // The deleted material with the C suffix is excluded, so the total is 2.
        var (_, items) = await host.Get($"{Url}/items?keyword={key}");
        Assert.Equal(2, (int)items!["total"]!);
        // extra joins specification and unit with a bar, giving 6204|PCS for the first material.
        Assert.Equal(("轴承", "6204|PCS"), ((string)items["items"]![0]!["label"]!, (string)items["items"]![0]!["extra"]!));
    }

    [Fact]
    public async Task Save_creates_then_edits_an_order_and_logs_both()
    {
        var bill = HostFixture.Unique("SO");
        var id = await Save(Order(bill, "C1", [Entry("M1", 5), Entry("M2", 6)]));
        var (_, detail) = await host.Get($"{Url}/{id}");
        Assert.Equal((bill, "中国", 1), ((string)detail!["billNo"]!, (string)detail["country"]!, (int)detail["urgent"]!));
        var entries = detail["entries"]!.AsArray();
        Assert.Equal(["M1", "M2"], entries.Select(e => (string)e!["itemNumber"]!));
        // The plan date sent as 2026-04-01 must come back as a value that parses to the same date.
        Assert.Equal(DateTime.Parse("2026-04-01"), (DateTime)entries[0]!["planDate"]!);

        var (m1, m2) = ((long)entries[0]!["id"]!, (long)entries[1]!["id"]!);
        // The edit keeps M1 by its id with qty 7, adds M3, and leaves out M2. It also changes the
        // country.
        var (status, _) = await host.Post($"{Url}/save", Order(bill, "C1", [Entry("M1", 7, m1), Entry("M3", 1)], id, country: "德国"));
        Assert.Equal(200, status);
        var (_, edited) = await host.Get($"{Url}/{id}");
        Assert.Equal("德国", (string)edited!["country"]!);
        Assert.Equal([("M1", 7m), ("M3", 1m)], edited["entries"]!.AsArray().Select(e => ((string)e!["itemNumber"]!, (decimal)e["qty"]!)));
        // The omitted entry's id must be gone, not just hidden behind new values.
        Assert.DoesNotContain(m2, edited["entries"]!.AsArray().Select(e => (long)e!["id"]!));

        // The log rows are found by the order id appearing in RequestParam, and are sorted by Id
        // so that the create comes before the edit.
        var logs = host.Db().Query<(string Title, string Message, string? Param)>(
            "SELECT DisplayTitle, Message, RequestParam FROM sys_log_op WHERE ControllerName = 'crm_seorder' AND RequestParam LIKE CONCAT('%', @key, '%') ORDER BY Id", new { key = id.ToString() }).ToList();
        Assert.Equal(["新增订单", "修改订单"], logs.Select(l => l.Title));
        Assert.Contains($"订单编号：{bill}", logs[0].Message);
        var diff = logs[1].Message;
        // The edit log lists each changed header field and entry quantity with its before and
        // after values. It also lists added and removed entries by line and item.
        Assert.Contains("【国家】变动前：「中国」→ 变动后：「德国」", diff);
        Assert.Contains("数量：变动前「5」→ 变动后「7」", diff);
        Assert.Contains("【新增明细】行2 物料：M3", diff);
        Assert.Contains("【删除明细】行2 物料：M2", diff);
    }

    [Fact]
    public async Task Save_rules_refuse_duplicates_missing_numbers_and_unknown_orders_and_log_unchanged_edits()
    {
        var bill = HostFixture.Unique("SO");
        var id = await Save(Order(bill, "C1", [Entry("M1", 1)]));
        // A new order that reuses an existing bill number is refused with 400.
        var (status, body) = await host.Post($"{Url}/save", Order(bill, "C1", []));
        Assert.Equal((400, "订单编号已存在"), (status, (string)body!["message"]!));
        (status, body) = await host.Post($"{Url}/save", Order("", "C1", []));
        Assert.Equal((400, "订单编号不能为空"), (status, (string)body!["message"]!));
        (status, body) = await host.Post($"{Url}/save", Order(bill, "C1", [], 987654321));
        Assert.Equal((400, "订单不存在"), (status, (string)body!["message"]!));
        (status, body) = await host.Get($"{Url}/987654321");
        Assert.Equal((400, "订单不存在"), (status, (string)body!["message"]!));

        var entry = host.Scalar<long>("SELECT Id FROM crm_seorderentry WHERE seorder_id = @id", new { id });
        // Resaving the order with identical header and entry values still writes a log entry. Its
        // message notes that nothing changed.
        await host.Post($"{Url}/save", Order(bill, "C1", [Entry("M1", 1, entry)], id));
        var last = host.Scalar<string>("SELECT Message FROM sys_log_op WHERE RequestParam LIKE CONCAT('%', @id, '%') ORDER BY Id DESC LIMIT 1", new { id = id.ToString() });
        Assert.Equal($"修改订单，订单编号：{bill}。（主表与明细字段无变化）", last);

        // An entry that cannot be written takes its header back with it, on create and on edit.
        var badEntries = new[] { new { itemNumber = "M1", planDate = "not-a-date" } };
        var badBill = HostFixture.Unique("SO");
        using (var failed = await host.Client.PostAsJsonAsync($"{Url}/save", new { billNo = badBill, entries = badEntries }))
            Assert.Equal((500, 0L), ((int)failed.StatusCode, host.Scalar<long>("SELECT COUNT(*) FROM crm_seorder WHERE bill_no = @badBill", new { badBill })));
        using (var failed = await host.Client.PostAsJsonAsync($"{Url}/save", new { id, billNo = bill, country = "德国", entries = badEntries }))
            Assert.Equal((500, "中国"), ((int)failed.StatusCode, host.Scalar<string>("SELECT country FROM crm_seorder WHERE Id = @id", new { id })));
    }

    [Fact]
    public async Task Change_requests_are_stored_and_checked_and_unlock_answers()
    {
        var bill = HostFixture.Unique("SO");
        var id = await Save(Order(bill, "C1", [Entry("M1", 1)]));
        // The response carries the new change id, which is then used to read the stored row and
        // check that it points at this order.
        var (status, body) = await host.Post($"{Url}/{id}/change", new { billNo = bill, changeReason = "客户要求", changeType = "交期", changeContent = "提前一周" });
        Assert.Equal((200, "变更申请已保存"), (status, (string)body!["message"]!));
        Assert.Equal(("提前一周", id), host.Db().QuerySingle<(string, long)>("SELECT change_content, seorder_id FROM crm_seorder_change WHERE Id = @cid", new { cid = (long)body["id"]! }));
        var (_, list) = await host.Get($"{Url}/list?billNo={bill}");
        Assert.Equal(1, (int)list!["items"]![0]!["changeNum"]!);

        (status, body) = await host.Post($"{Url}/{id}/change", new { billNo = bill, changeType = "交期", changeContent = "x" });
        Assert.Equal((400, "变更原因不能为空"), (status, (string)body!["message"]!));

        // Unlock takes an empty body and answers with its success message.
        var (_, unlock) = await host.Post($"{Url}/{id}/unlock", new { });
        Assert.Equal("解锁成功", (string)unlock!["message"]!);
    }
}
