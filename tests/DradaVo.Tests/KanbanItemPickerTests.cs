/*
 * Integration tests that seed kanban and material data under a fresh tenant, factory or key, call
 * the kanban and item-page endpoints over HTTP, and check filtering, ordering, label mapping and
 * paging in the returned JSON. Seed rows go straight into tables through host.Exec or through the
 * materials API. Every query then narrows to the value just created, so rows from other tests in
 * the shared "host" collection stay out of the counts. Ok hands a GET to HostFixture.Ok, and the
 * tests use its result as the parsed JSON body.
 */
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class KanbanItemPickerTests(HostFixture host)
{
    private const string Kanban = "/api/DradavoKanban";

    private Task<JsonNode> Ok(string url) => HostFixture.Ok(host.Get(url));

    [Fact]
    public async Task Home_l1_lists_the_tenant_and_factory_kpis_by_module()
    {
        var tenant = HostFixture.UniqueRef();
        host.Exec("""
            INSERT INTO ado_s9_kpi_value_l1_day (tenant_id, factory_id, module_code, metric_code, metric_value, target_value, status_color, trend_flag, is_deleted) VALUES
            (@tenant, 7, 'S3', 'S3_OTD', 0.9, 0.95, 'yellow', 'up', 0), (@tenant, 7, 'S1', 'S1_ORD', 120, 100, 'green', 'up', 0),
            (@tenant, 7, 'S2', 'S2_OLD', 1, 1, 'red', 'down', 1), (@tenant, 8, 'S0', 'S0_OTHER', 1, 1, 'red', 'down', 0)
            """, new { tenant });
        // Of the four seeded rows, S2_OLD is soft-deleted (is_deleted 1) and S0_OTHER belongs to
        // factory 8, so only S1_ORD and S3_OTD qualify. They come back S1 before S3 although S3
        // was inserted first.
        var rows = (await Ok($"{Kanban}/home-l1?tenantId={tenant}&factoryId=7")).AsArray();
        Assert.Equal(["S1_ORD", "S3_OTD"], rows.Select(r => (string)r!["metricCode"]!));
        Assert.Equal((120m, "green"), ((decimal)rows[0]!["metricValue"]!, (string)rows[0]!["statusColor"]!));
    }

    [Fact]
    public async Task S8_alerts_show_the_six_latest_with_their_level_labels()
    {
        var tenant = HostFixture.UniqueRef();
        // Alert i is written at 08:0i, so the index is also the age order. Row 0 is the oldest and
        // has no metric code, and row 1 has no message.
        var levels = new[] { "critical", "high", "medium", "low", null, "critical", "high" };
        for (var i = 0; i < levels.Length; i++)
            host.Exec("INSERT INTO ado_s8_alert_record (tenant_id, factory_id, metric_code, alert_time, message, level_code) VALUES (@tenant, 1, @metric, @time, @message, @level)",
                new { tenant, metric = i == 0 ? null : $"S{i}_X", time = new DateTime(2026, 5, 1, 8, i, 0), message = i == 1 ? null : $"告警{i}", level = levels[i] });
        var rows = (await Ok($"{Kanban}/s8-alerts?tenantId={tenant}")).AsArray();
        // Newest first gives alerts 6, 5, 4, 3, 2, 1, so the oldest row falls outside the six-row
        // cap. The null level at i = 4 gets the same label as medium at i = 2.
        Assert.Equal(6, rows.Count);
        Assert.Equal(["高", "严重", "中", "一般", "中", "高"], rows.Select(r => (string)r!["level"]!));
        // Time is shown as HH:mm, and the module is the part of the metric code before the
        // underscore, so S6_X gives S6.
        Assert.Equal(("08:06", "S6"), ((string)rows[0]!["time"]!, (string)rows[0]!["module"]!));
        // rows[5] is alert 1, whose null message is replaced by a fixed default text.
        Assert.Equal("异常告警", (string)rows[5]!["message"]!);
    }

    [Fact]
    public async Task Module_detail_reads_the_modules_kpis_and_alert_timeline()
    {
        var tenant = HostFixture.UniqueRef();
        host.Exec("""
            INSERT INTO ado_s9_kpi_value_l2_day (tenant_id, factory_id, module_code, metric_code, metric_value) VALUES (@tenant, 1, 'S2', 'S2_OEE', 0.8), (@tenant, 1, 'S1', 'S1_X', 1);
            INSERT INTO ado_s9_kpi_value_l3_day (tenant_id, factory_id, module_code, metric_code, metric_value) VALUES (@tenant, 1, 'S2', 'S2_OEE_L1', 0.7), (@tenant, 1, 'S1', 'S1_Y', 2);
            INSERT INTO ado_s8_alert_record (tenant_id, factory_id, module_code, metric_code, alert_time, message, level_code) VALUES
            (@tenant, 1, NULL, 's2_temp', '2026-05-01 09:10:11', '温度超限', 'high'), (@tenant, 1, 's2', NULL, '2026-05-01 09:00:00', '停机', NULL), (@tenant, 1, 'S1', 'S1_Z', '2026-05-01 10:00:00', '其他', 'low');
            """, new { tenant });
        // The lower-case s2 matches regardless of case. The reply's module code is upper-cased,
        // and the timeline takes both the alert whose metric code s2_temp starts with it and the
        // alert whose module code is s2, while the S1 alert is left out.
        var detail = await Ok($"{Kanban}/module-detail?moduleCode=s2&tenantId={tenant}");
        Assert.Equal("S2", (string)detail["moduleCode"]!);
        // subKpis are read from the l2 table and indicators from the l3 table, each narrowed to
        // S2; metricName carries the metric code itself.
        Assert.Equal("S2_OEE", (string)detail["subKpis"]!.AsArray().Single()!["metricName"]!);
        Assert.Equal("S2_OEE_L1", (string)detail["indicators"]!.AsArray().Single()!["metricCode"]!);
        // The timeline is newest first with HH:mm:ss times, and the alert with a null level is
        // reported as medium.
        Assert.Equal([("09:10:11", "温度超限", "high"), ("09:00:00", "停机", "medium")],
            detail["timeline"]!.AsArray().Select(t => ((string)t!["time"]!, (string)t["event_name"]!, (string)t["event_type"]!)));

        // A blank (%20) module code does not fail; for this tenant it answers with module S1 and
        // its single l2 KPI.
        var fallback = await Ok($"{Kanban}/module-detail?moduleCode=%20&tenantId={tenant}");
        Assert.Equal(("S1", "S1_X"), ((string)fallback["moduleCode"]!, (string)fallback["subKpis"]!.AsArray().Single()!["metricCode"]!));
    }

    [Fact]
    public async Task Smart_ops_filter_options_are_distinct_sorted_and_skip_blanks()
    {
        var key = HostFixture.Unique("K");
        host.Exec("""
            INSERT INTO ado_order (Product, OrderNo) VALUES (@b, @o1), (@a, @o1), (' ', NULL), (@a, '');
            INSERT INTO ado_work_order (Product, WorkCenter) VALUES (@c, @l2), (@a, @l1), (NULL, '');
            INSERT INTO ado_plan (ProductName) VALUES (@d), ('');
            """, new { a = key + "A", b = key + "B", c = key + "C", d = key + " D ", o1 = key + "O1", l1 = key + "L1", l2 = key + "L2" });
        var options = await Ok($"{Kanban}/smart-ops-filter-options");
        // Mine keeps only values that begin with this test's key, because the order, work-order
        // and plan tables are shared across tests.
        string[] Mine(string name) => options[name]!.AsArray().Select(x => (string)x!).Where(x => x.StartsWith(key)).ToArray();
        // Products merge three tables, and A appears three times but is listed once. The plan
        // value with " D " loses its trailing space and sorts first because a space orders before
        // letters. The ' ', NULL and '' rows are dropped.
        Assert.Equal([key + " D", key + "A", key + "B", key + "C"], Mine("products"));
        Assert.Equal([key + "O1"], Mine("orderNos"));
        // Order numbers O1 appear twice and are listed once, and lines come from the WorkCenter
        // column sorted L1 before L2 although L2 was inserted first.
        Assert.Equal([key + "L1", key + "L2"], Mine("lines"));
        Assert.DoesNotContain("", options["products"]!.AsArray().Select(x => ((string)x!).Trim()));
    }

    [Fact]
    public async Task Item_picker_finds_sorts_and_pages_materials()
    {
        var (domain, factory, key) = (HostFixture.Unique("ip"), HostFixture.UniqueRef(), HostFixture.Unique("IP"));
        var ids = new List<long>();
        // The values are arranged so that descr, um, rev and drawing each sort items 1 to 3 in a
        // different order; drawing runs DW3, DW2, DW1 against the item number.
        foreach (var (n, descr, um, rev) in new[] { ("1", "B螺栓", "PCS", "B"), ("2", "C螺母", "KG", "A"), ("3", "A垫片", "BOX", "C") })
        {
            var (_, m) = await host.Post("/api/s0/sales/materials", new { companyRefId = 1, factoryRefId = factory, domainCode = domain, itemNum = key + n, descr, descr1 = "d" + n, uM = um, location = "L" + n, rev, drawing = "DW" + (4 - int.Parse(n)) });
            ids.Add((long)m!["id"]!);
        }
        // The spaces around the key are trimmed before matching. pageSize 2 over three matches
        // returns items 1 and 2 while total still reports 3.
        var page = await Ok($"/api/Universal/item/page?itemNum= {key} &page=1&pageSize=2");
        Assert.Equal((3, 1, 2), ((int)page["total"]!, (int)page["page"]!, (int)page["pageSize"]!));
        Assert.Equal([key + "1", key + "2"], page["items"]!.AsArray().Select(i => (string)i!["itemNum"]!));
        // recId is the material id serialized as a JSON string, not a number.
        Assert.Equal(ids[0].ToString(), page["items"]![0]!["recId"]!.GetValue<string>());
        Assert.Equal(("d1", "PCS", "L1", "B", "DW3"), ((string)page["items"]![0]!["descr1"]!, (string)page["items"]![0]!["um"]!,
            (string)page["items"]![0]!["location"]!, (string)page["items"]![0]!["rev"]!, (string)page["items"]![0]!["drawing"]!));
        // descr matches by substring: only item 2 contains 母.
        Assert.Equal(key + "2", (string)(await Ok($"/api/Universal/item/page?itemNum={key}&descr=母"))["items"]!.AsArray().Single()!["itemNum"]!);

        // Expected ascending suffixes: descr A, B, C gives 3,1,2; um BOX, KG, PCS gives 3,2,1; rev
        // A, B, C gives 2,1,3; an unknown field falls back to item-number order.
        var expected = new Dictionary<string, string[]>
        {
            ["descr"] = ["3", "1", "2"], ["descr1"] = ["1", "2", "3"], ["um"] = ["3", "2", "1"],
            ["location"] = ["1", "2", "3"], ["rev"] = ["2", "1", "3"], ["drawing"] = ["3", "2", "1"], ["unknown"] = ["1", "2", "3"],
        };
        foreach (var (field, order) in expected)
        {
            string[] Sorted(JsonNode body) => body["items"]!.AsArray().Select(i => ((string)i!["itemNum"]!)[key.Length..]).ToArray();
            // The ascending call upper-cases the field, so sortField must match
            // case-insensitively. DESC must give exactly the reverse, the unknown-field fallback
            // included.
            var asc = Sorted(await Ok($"/api/Universal/item/page?itemNum={key}&sortField={field.ToUpper()}"));
            var desc = Sorted(await Ok($"/api/Universal/item/page?itemNum={key}&sortField={field}&sortOrder=DESC"));
            Assert.True(order.SequenceEqual(asc) && order.Reverse().SequenceEqual(desc), $"{field}: {string.Join(",", asc)} / {string.Join(",", desc)}");
        }
    }
}
