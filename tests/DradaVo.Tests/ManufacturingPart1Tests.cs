/*
 * Integration tests that drive the manufacturing master-data endpoints under /api/s0/manufacturing
 * through create, list, keyword search, get, update, enable toggle and delete, and check their
 * validation and conflict answers. Each test makes a fresh domain and factory reference, so list
 * totals count only its own rows. Body hands the domain, factory and extra fields to
 * HostFixture.Body. The Pages theory runs one CRUD sequence over five endpoints whose replies name
 * their total and item keys differently. TwoMaterials creates the parent and component materials
 * through the sales materials API before the BOM-line tests post against them.
 */
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class ManufacturingPart1Tests(HostFixture host)
{
    private const string Root = "/api/s0/manufacturing";

    private static Dictionary<string, object?> Body(long factory, string domain, params (string, object?)[] fields) =>
        HostFixture.Body("domain", factory, domain, fields);

    /// <summary>
    /// Route name, material code and operation code go into every page's body. routing-op-details
    /// refuses a body without a material code, as Routing_details_check_their_codes shows.
    /// </summary>
    private static readonly (string, object?)[] Routing = [("routeName", "总装路线"), ("materialCode", "FG-1"), ("operationCode", "OP10")];

    // path, code field, total key, items key, a field the update changes, toggles
    public static TheoryData<string, string, string, string, string, bool> Pages => new()
    {
        { "standard-operations", "stdOp", "total", "list", "milestoneOp", false },
        { "work-centers", "workCtr", "total", "list", "descr", false },
        { "production-lines", "line", "totalCount", "items", "describe", true },
        { "routing-op-details", "routeCode", "totalCount", "items", "workCenterCode", true },
        { "work-order-controls", "code", "total", "items", "remark", true },
    };

    [Theory]
    [MemberData(nameof(Pages))]
    public async Task Manufacturing_page_lists_gets_creates_updates_deletes(string path, string codeField, string totalKey, string itemsKey, string updateField, bool toggles)
    {
        var url = $"{Root}/{path}";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var scope = $"domain={domain}&companyRefId=1&factoryRefId={factory}";
        // Two records, A1 and B2, share one scope. Afterwards the list total must be 2, and
        // keyword B2 must return the second record alone.
        var (status, first) = await host.Post(url, Body(factory, domain, [(codeField, "A1"), .. Routing]));
        Assert.True(status == 200, first?.ToJsonString());
        var (_, second) = await host.Post(url, Body(factory, domain, [(codeField, "B2"), .. Routing]));

        // The scope narrows the list to this test's domain, company 1 and factory, so the total
        // counts just the two records posted above.
        var (_, list) = await host.Get($"{url}?{scope}");
        Assert.Equal(2, (int)list![totalKey]!);
        var (_, found) = await host.Get($"{url}?{scope}&keyword=B2");
        Assert.Equal((long)second!["id"]!, (long)found![itemsKey]!.AsArray().Single()!["id"]!);

        // The update resends code A1 and the routing fields along with the changed field, and the
        // GET that follows proves the change was stored, not just echoed.
        var id = (long)first!["id"]!;
        (status, _) = await host.Put($"{url}/{id}", Body(factory, domain, [(codeField, "A1"), (updateField, "changed"), .. Routing]));
        Assert.Equal(200, status);
        Assert.Equal("changed", (string)(await host.Get($"{url}/{id}")).Body![updateField]!);

        // Only pages with an enable flag are toggled; afterwards the isEnabled=false filter must
        // return the first record alone.
        if (toggles)
        {
            (status, _) = await host.Send(HttpMethod.Patch, $"{url}/{id}/toggle-enabled", new { isEnabled = false });
            Assert.Equal(200, status);
            var (_, disabled) = await host.Get($"{url}?{scope}&isEnabled=false");
            Assert.Equal(id, (long)disabled![itemsKey]!.AsArray().Single()!["id"]!);
        }

        Assert.Equal(200, (await host.Delete($"{url}/{(long)second["id"]!}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?{scope}")).Body![totalKey]!);
    }

    [Fact]
    public async Task Line_materials_list_active_rows_with_line_and_work_center_descriptions()
    {
        var url = $"{Root}/line-materials";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        // A line and a work center are created first so the line-material list can show their
        // descriptions.
        await host.Post($"{Root}/production-lines", Body(factory, domain, ("line", "L1"), ("describe", "一号线")));
        await host.Post($"{Root}/work-centers", Body(factory, domain, ("workCtr", "WC1"), ("descr", "焊接")));
        // part ' P-1 ' is stored trimmed. setupTime 0.5 is listed as 30 setup minutes, that is
        // times 60. siteDesc joins the work-center code and descr with a space, while lineDesc is
        // the line description alone.
        var (status, a) = await host.Post(url, new { part = " P-1 ", op = "10", site = "WC1", line = "L1", setupTime = 0.5, domain });
        Assert.Equal((200, "P-1"), (status, (string)a!["part"]!));
        // This inactive row is left out of the list, which is why Single succeeds below.
        await host.Post(url, new { part = "P-2", line = "L1", domain, isActive = false });

        var (_, list) = await host.Get($"{url}?domain={domain}");
        var row = list!["list"]!.AsArray().Single()!;
        Assert.Equal(("WC1 焊接", "一号线", 30m, "10"), ((string)row["siteDesc"]!, (string)row["lineDesc"]!, (decimal)row["setupTimeMinutes"]!, (string)row["opNo"]!));

        var id = (long)a["id"]!;
        await host.Put($"{url}/{id}", new { part = "P-1", op = "20", site = "WC1", line = "L1", domain });
        Assert.Equal("20", (string)(await host.Get($"{url}/{id}")).Body!["op"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        // The total is 0 after the delete although the inactive P-2 row still exists, so the count
        // also skips inactive rows.
        Assert.Equal(0, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Work_order_control_settings_are_one_row_per_domain()
    {
        var url = $"{Root}/work-ord-control";
        var domain = HostFixture.Unique("mf");
        // Before any upsert, the GET for the domain answers 204.
        Assert.Equal(204, (await host.Get($"{url}?domain={domain}")).Status);

        // The first upsert pads the domain with spaces, and the second, with the bare domain, gets
        // the same id. So the domain is trimmed, and a later upsert updates the existing row
        // instead of adding one.
        var (_, created) = await host.Post($"{url}/upsert", new { domain = $" {domain} ", enteringPer = 1.5, isIssued = true });
        var (_, updated) = await host.Post($"{url}/upsert", new { domain, enteringPer = 2.5, isIssued = false });
        Assert.Equal((long)created!["id"]!, (long)updated!["id"]!);

        var (_, got) = await host.Get($"{url}?domain={domain}");
        // The stored row holds the second upsert's values and the trimmed domain.
        Assert.Equal((2.5m, false, domain), ((decimal)got!["enteringPer"]!, (bool)got["isIssued"]!, (string)got["domain"]!));
    }

    /// <summary>
    /// Creates FG-1 as parent and RM-1 as component in the given factory and domain, and returns
    /// their ids in that order.
    /// </summary>
    private async Task<(long Parent, long Component)> TwoMaterials(long factory, string domain)
    {
        var ids = new List<long>();
        foreach (var item in new[] { "FG-1", "RM-1" })
        {
            var (_, m) = await host.Post("/api/s0/sales/materials", new { companyRefId = 1, factoryRefId = factory, domainCode = domain, itemNum = item, descr = item == "FG-1" ? "成品" : "钢板" });
            ids.Add((long)m!["id"]!);
        }
        return (ids[0], ids[1]);
    }

    [Fact]
    public async Task Standard_bom_lines_list_get_create_update_toggle_delete()
    {
        var url = $"{Root}/standard-bom-lines";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var (parent, component) = await TwoMaterials(factory, domain);
        // opNos 20, 10, 20, 0 come back as 10, 20: the duplicate and the zero are dropped and the
        // rest are sorted. The created line itself sits under m.
        var (status, created) = await host.Post(url, Body(factory, domain, ("parentMaterialId", parent), ("componentMaterialId", component), ("qty", 2), ("lineOp", 10), ("opNos", new[] { 20, 10, 20, 0 })));
        Assert.True(status == 200, created?.ToJsonString());
        Assert.Equal([10, 20], created!["opNos"]!.AsArray().Select(n => (int)n!));
        var id = (long)created["m"]!["id"]!;

        // The keyword matches the component's description, and the row carries both item numbers
        // taken from the material master.
        var (_, list) = await host.Get($"{url}?companyRefId=1&factoryRefId={factory}&keyword=钢板");
        var row = list!["items"]!.AsArray().Single()!;
        Assert.Equal(("FG-1", "RM-1", "钢板", "10"), ((string)row["parentItemNum"]!, (string)row["componentItemNum"]!, (string)row["componentDescr"]!, (string)row["opDisplay"]!));
        Assert.Equal(0, (int)(await host.Get($"{url}?companyRefId=1&factoryRefId={factory}&keyword=不存在")).Body!["total"]!);

        // Updating with opNos [30] replaces the whole operation list rather than adding to it.
        var (_, updated) = await host.Put($"{url}/{id}", Body(factory, domain, ("parentMaterialId", parent), ("componentMaterialId", component), ("qty", 3), ("opNos", new[] { 30 })));
        Assert.Equal((3m, 30), ((decimal)updated!["m"]!["qty"]!, (int)updated["opNos"]!.AsArray().Single()!));
        var (_, got) = await host.Get($"{url}/{id}");
        Assert.Equal(30, (int)got!["opNos"]![0]!);

        await host.Send(HttpMethod.Patch, $"{url}/{id}/toggle-enabled", new { isEnabled = false });
        Assert.Equal(1, (int)(await host.Get($"{url}?companyRefId=1&factoryRefId={factory}&isEnabled=false")).Body!["total"]!);

        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        // After the delete, the line answers 404 and no operation rows remain for its id.
        Assert.Equal(404, (await host.Get($"{url}/{id}")).Status);
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM ado_s0_mfg_product_structure_op WHERE ProductStructureMasterId = @id", new { id }));
    }

    [Fact]
    public async Task Standard_bom_line_rules_answer_400_with_their_message()
    {
        var url = $"{Root}/standard-bom-lines";
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        var (parent, component) = await TwoMaterials(factory, domain);
        // Posts a BOM line with the given parent, component and extra fields, and returns the
        // status, error code and message.
        async Task<(int, string, string)> Answer(long p, long c, params (string, object?)[] fields)
        {
            var (status, body) = await host.Post(url, Body(factory, domain, [("parentMaterialId", p), ("componentMaterialId", c), .. fields]));
            return (status, (string)body!["code"]!, (string)body["message"]!);
        }
        Assert.Equal((400, "S01002", "父项与子项物料不能相同"), await Answer(parent, parent));
        Assert.Equal((400, "S01002", "标准用量不能为负"), await Answer(parent, component, ("qty", -1)));
        Assert.Equal((400, "S01002", "损耗率不能为负"), await Answer(parent, component, ("scrap", -0.1)));
        Assert.Equal((400, "S01002", "固定损耗量不能为负"), await Answer(parent, component, ("qtyConsumed", -2)));
        // 987654321 is an id none of these tests create, so the component reference is invalid.
        Assert.Equal((400, "S01002", "存在无效的物料主数据引用（公司/工厂或 Id 不匹配）"), await Answer(parent, 987654321));
        // These are the same materials, but factoryRefId is one above theirs, and the mismatch
        // gives the same invalid-reference message.
        var (status, body) = await host.Post(url, new { companyRefId = 1, factoryRefId = factory + 1, parentMaterialId = parent, componentMaterialId = component });
        Assert.Equal((400, "存在无效的物料主数据引用（公司/工厂或 Id 不匹配）"), (status, (string)body!["message"]!));
    }

    [Theory]
    [InlineData("standard-operations", "stdOp", "标准工序名称已存在")]
    [InlineData("work-centers", "workCtr", "工作中心编码已存在")]
    [InlineData("production-lines", "line", "生产线编码已存在")]
    [InlineData("work-order-controls", "code", "工单控制参数编码已存在")]
    public async Task Duplicates_caught_by_the_unique_index_answer_409(string path, string codeField, string message)
    {
        var (domain, factory) = (HostFixture.Unique("mf"), HostFixture.UniqueRef());
        // The second post repeats code D1 in the same domain and factory and must answer 409 with
        // S01004 and the page's own message.
        await host.Post($"{Root}/{path}", Body(factory, domain, (codeField, "D1")));
        var (status, body) = await host.Post($"{Root}/{path}", Body(factory, domain, (codeField, "D1")));
        Assert.Equal((409, "S01004", message), (status, (string)body!["code"]!, (string)body["message"]!));
    }

    [Fact]
    public async Task Routing_details_check_their_codes()
    {
        // Without materialCode, the routing detail is refused with 400 and S01002.
        var (status, body) = await host.Post($"{Root}/routing-op-details", Body(1, "x", ("routeCode", "R1"), ("routeName", "总装")));
        Assert.Equal((400, "S01002", "物料编码不能为空"), (status, (string)body!["code"]!, (string)body["message"]!));
        (status, body) = await host.Put($"{Root}/routing-op-details/987654321", Body(1, "x", ("routeName", "总装")));
        // The PUT targets an id the tests never create, yet it answers 400 about the missing route
        // code rather than 404, so the body is checked before the record is looked up.
        Assert.Equal((400, "工艺路线编码不能为空"), (status, (string)body!["message"]!));
    }
}
