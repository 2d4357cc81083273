/*
 * Exercises the sales and supply master-data endpoints under /api/s0 over HTTP: customers,
 * materials, order priority rules, suppliers, item substitute details, substitute schemes and
 * supplier purchase prices. Most bodies are built by Body from a factory reference, a domain code
 * and field pairs. Each test picks a fresh domain and factory, so list totals count only that
 * test's rows. The theory runs one list, get, create, update, toggle and delete cycle over four
 * pages that differ only in route, code field, list key and updated field. The facts cover rules
 * specific to one page: status text, order text, trimming, the blank scheme row, reference checks
 * and duplicate codes.
 */
using System.Text.Json.Nodes;

namespace DradaVo.Tests;

[Collection("host")]
public class SalesSupplyTests(HostFixture host)
{
    /// <summary>
    /// Every call here passes "domainCode" to HostFixture.Body, matching the domainCode query
    /// filter that these lists use. The item substitute test filters on domain instead and posts
    /// anonymous objects.
    /// </summary>
    private static Dictionary<string, object?> Body(long factory, string domain, params (string, object?)[] fields) =>
        HostFixture.Body("domainCode", factory, domain, fields);

    // path, code field, the list's items key, a field the update changes
    public static TheoryData<string, string, string, string> Pages => new()
    {
        { "sales/customers", "cust", "data", "sortName" },
        { "sales/materials", "itemNum", "items", "descr" },
        { "sales/order-priority-rules", "value", "items", "descr" },
        { "supply/suppliers", "supp", "items", "sortName" },
    };

    /// <summary>
    /// Two records, A1 and B2, are created in the same domain and factory, and each step below
    /// works on one of them.
    /// </summary>
    [Theory]
    [MemberData(nameof(Pages))]
    public async Task Master_page_lists_gets_creates_updates_toggles_deletes(string path, string codeField, string itemsKey, string updateField)
    {
        var url = $"/api/s0/{path}";
        var (domain, factory) = (HostFixture.Unique("ss"), HostFixture.UniqueRef());
        // Only the first create is checked for 200. Its id is the record updated and toggled
        // later, while the second record is the one searched for and deleted.
        var (status, first) = await host.Post(url, Body(factory, domain, (codeField, "A1"), ("descr", "甲")));
        Assert.True(status == 200, first?.ToJsonString());
        var (_, second) = await host.Post(url, Body(factory, domain, (codeField, "B2"), ("descr", "乙")));

        // The total is 2 only because the domain and factory were just created for this run.
        var (_, list) = await host.Get($"{url}?domainCode={domain}&factoryRefId={factory}");
        Assert.Equal(2, (int)list!["total"]!);
        // This search omits factoryRefId and matches on the code B2. It must return exactly one
        // row, in whichever list key the page uses.
        var (_, found) = await host.Get($"{url}?domainCode={domain}&keyword=B2");
        Assert.Equal((long)second!["id"]!, (long)found![itemsKey]!.AsArray().Single()!["id"]!);

        var id = (long)first!["id"]!;
        (status, _) = await host.Put($"{url}/{id}", Body(factory, domain, (codeField, "A1"), ("descr", "甲"), (updateField, "changed")));
        Assert.Equal(200, status);
        Assert.Equal("changed", (string)(await host.Get($"{url}/{id}")).Body![updateField]!);

        (status, _) = await host.Send(HttpMethod.Patch, $"{url}/{id}/toggle-enabled", new { isActive = false });
        Assert.Equal(200, status);
        var (_, inactive) = await host.Get($"{url}?domainCode={domain}&isActive=false");
        Assert.Equal(id, (long)inactive![itemsKey]!.AsArray().Single()!["id"]!);

        // After a delete, a GET of the same id must answer 404, not an empty 200.
        Assert.Equal(200, (await host.Delete($"{url}/{(long)second["id"]!}")).Status);
        Assert.Equal(404, (await host.Get($"{url}/{(long)second["id"]!}")).Status);
    }

    [Fact]
    public async Task Material_status_follows_enabled_and_priority_rules_show_their_order_text()
    {
        var (domain, factory) = (HostFixture.Unique("ss"), HostFixture.UniqueRef());
        // A material created with isActive false reports status "forbidden". After the toggle to
        // true it reports "normal".
        var (_, material) = await host.Post("/api/s0/sales/materials", Body(factory, domain, ("itemNum", "M1"), ("descr", "螺钉"), ("isActive", false)));
        Assert.Equal("forbidden", (string)material!["status"]!);
        var id = (long)material["id"]!;
        var (_, toggled) = await host.Send(HttpMethod.Patch, $"/api/s0/sales/materials/{id}/toggle-enabled", new { isActive = true });
        Assert.Equal("normal", (string)toggled!["status"]!);
        // A status given explicitly on update, here "frozen", is returned as sent.
        var (_, given) = await host.Put($"/api/s0/sales/materials/{id}", Body(factory, domain, ("itemNum", "M1"), ("descr", "螺钉"), ("status", "frozen")));
        Assert.Equal("frozen", (string)given!["status"]!);

        // orderByCode 0 is expected to show 倒序 and 1 to show 正序. The rules are keyed by descr
        // because the list order is not asserted.
        await host.Post("/api/s0/sales/order-priority-rules", Body(factory, domain, ("descr", "交期"), ("orderByCode", 0)));
        await host.Post("/api/s0/sales/order-priority-rules", Body(factory, domain, ("descr", "客户等级"), ("orderByCode", 1)));
        var (_, rules) = await host.Get($"/api/s0/sales/order-priority-rules?domainCode={domain}");
        var texts = rules!["items"]!.AsArray().ToDictionary(r => (string)r!["descr"]!, r => (string)r!["orderByText"]!);
        Assert.Equal(("倒序", "正序"), (texts["交期"], texts["客户等级"]));
    }

    [Fact]
    public async Task Item_substitute_details_list_get_create_update_delete()
    {
        const string url = "/api/s0/sales/item-substitute-details";
        var domain = HostFixture.Unique("ss");
        // The leading and trailing spaces in parentItem and domain must be stripped before the
        // record is returned. The list below finds it by the unpadded domain.
        var (status, a) = await host.Post(url, new { parentItem = " P1 ", itemNum = "C1", substituteItem = "S1", substituteQty = 2.5, domain = $" {domain} " });
        Assert.Equal((200, "P1", domain), (status, (string)a!["parentItem"]!, (string)a["domain"]!));
        // This second record omits substituteQty.
        await host.Post(url, new { parentItem = "P2", itemNum = "C2", substituteItem = "S2", domain });

        // This list takes a domain query parameter and returns its rows under "data", unlike the
        // pages that use domainCode.
        var (_, list) = await host.Get($"{url}?domain={domain}");
        Assert.Equal(2, (int)list!["total"]!);
        Assert.Single(list!["data"]!.AsArray().Where(r => (string)r!["substituteItem"]! == "S1"));
        // The keyword S2 matches the substituteItem, and the row found is the one whose parentItem
        // is P2.
        var (_, found) = await host.Get($"{url}?domain={domain}&keyword=S2");
        Assert.Equal("P2", (string)found!["data"]![0]!["parentItem"]!);

        var id = (long)a["id"]!;
        await host.Put($"{url}/{id}", new { parentItem = "P1", itemNum = "C1", substituteItem = "S9", domain });
        Assert.Equal("S9", (string)(await host.Get($"{url}/{id}")).Body!["substituteItem"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        // After the delete, the domain holds only the second record.
        Assert.Equal(1, (int)(await host.Get($"{url}?domain={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Substitute_schemes_list_the_company_and_factory_rows_after_a_blank_row()
    {
        // The rows differ only in IsDeleted and factory. TS-01 has 0, TS-02 has NULL, TS-03 has 1,
        // and TS-04 sits in another factory. Row ids are company times ten plus 1 to 4, so they
        // stay distinct for each generated company.
        var (company, factory) = (HostFixture.UniqueRef(), HostFixture.UniqueRef());
        host.Exec("""
            INSERT INTO ic_substitute (id, substitute_code, substitute_strategy, substitute_mode, create_time, company_id, factory_id, IsDeleted) VALUES
            (@a, 'TS-01', '优先', '整体', NOW(), @company, @factory, 0),
            (@b, 'TS-02', NULL, NULL, NOW(), @company, @factory, NULL),
            (@c, 'TS-03', NULL, NULL, NOW(), @company, @factory, 1),
            (@d, 'TS-04', NULL, NULL, NOW(), @company, @other, 0)
            """, new { a = company * 10 + 1, b = company * 10 + 2, c = company * 10 + 3, d = company * 10 + 4, company, factory, other = factory + 1 });
        var (_, body) = await host.Get($"/api/s0/sales/substitute-schemes?companyId={company}&factoryId={factory}");
        var items = body!["items"]!.AsArray();
        // The total of 3 is a blank row plus TS-01 and TS-02. So a NULL IsDeleted counts as not
        // deleted, while the deleted row and the other factory's row are left out.
        Assert.Equal(3, (int)body["total"]!);
        // The first item is a row with an empty code that carries the requested factoryId.
        Assert.Equal(("", factory), ((string)items[0]!["substituteCode"]!, (long)items[0]!["factoryId"]!));
        // The real rows are sorted before comparing because their order is not fixed.
        Assert.Equal(["TS-01", "TS-02"], items.Skip(1).Select(i => (string)i!["substituteCode"]!).Order());
        // substituteCode=02 is a partial match. The blank row is still first, so the match sits at
        // index 1.
        var (_, one) = await host.Get($"/api/s0/sales/substitute-schemes?companyId={company}&factoryId={factory}&substituteCode=02");
        Assert.Equal("TS-02", (string)one!["items"]![1]!["substituteCode"]!);
    }

    /// <summary>
    /// Creates the material RM-1 (descr1 2mm, unit 张) and the supplier V1 (宝钢) that the purchase
    /// price tests refer to by id.
    /// </summary>
    private async Task<(long Item, long Supplier)> MaterialAndSupplier(long factory, string domain)
    {
        var (_, item) = await host.Post("/api/s0/sales/materials", Body(factory, domain, ("itemNum", "RM-1"), ("descr", "钢板"), ("descr1", "2mm"), ("uM", "张")));
        var (_, supp) = await host.Post("/api/s0/supply/suppliers", Body(factory, domain, ("supp", "V1"), ("sortName", "宝钢")));
        return ((long)item!["id"]!, (long)supp!["id"]!);
    }

    [Fact]
    public async Task Supplier_purchase_prices_list_get_create_update_delete()
    {
        const string url = "/api/s0/supply/srm-purchases";
        var (domain, factory) = (HostFixture.Unique("ss"), HostFixture.UniqueRef());
        var (item, supplier) = await MaterialAndSupplier(factory, domain);
        // The response fills materialCode, model and unit from the referenced material. It also
        // returns combined labels, with icitem as RM-1 followed by 钢板 and supplier as 宝钢 followed
        // by V1.
        var (status, a) = await host.Post(url, Body(factory, domain, ("icitemId", item), ("icitemName", "钢板"), ("supplierId", supplier), ("supplierName", "宝钢"), ("supplierNumber", "V1"), ("orderPrice", 12.5)));
        Assert.True(status == 200, a?.ToJsonString());
        Assert.Equal(("RM-1", "2mm", "张", "RM-1钢板", "宝钢V1"), ((string)a!["materialCode"]!, (string)a["model"]!, (string)a["unit"]!, (string)a["icitem"]!, (string)a["supplier"]!));
        // The second price uses the same material and supplier ids but a different supplierName,
        // 鞍钢.
        await host.Post(url, Body(factory, domain, ("icitemId", item), ("supplierId", supplier), ("supplierName", "鞍钢")));

        var (_, list) = await host.Get($"{url}?domainCode={domain}");
        Assert.Equal(2, (int)list!["total"]!);
        // This list returns rows under "list". The supplierName filter 鞍 matches only the second
        // price.
        var (_, byItem) = await host.Get($"{url}?domainCode={domain}&supplierName=鞍");
        Assert.Single(byItem!["list"]!.AsArray());
        // The keyword RM-1 matches both prices through their shared material.
        var (_, byMaterial) = await host.Get($"{url}?domainCode={domain}&keyword=RM-1");
        Assert.Equal(2, (int)byMaterial!["total"]!);

        var id = (long)a["id"]!;
        // The update changes orderPrice from 12.5 to 13, and the GET must return 13.
        await host.Put($"{url}/{id}", Body(factory, domain, ("icitemId", item), ("supplierId", supplier), ("orderPrice", 13)));
        Assert.Equal(13m, (decimal)(await host.Get($"{url}/{id}")).Body!["orderPrice"]!);
        Assert.Equal(200, (await host.Delete($"{url}/{id}")).Status);
        Assert.Equal(1, (int)(await host.Get($"{url}?domainCode={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Purchase_price_rules_check_references_and_dates()
    {
        const string url = "/api/s0/supply/srm-purchases";
        var (domain, factory) = (HostFixture.Unique("ss"), HostFixture.UniqueRef());
        var (item, supplier) = await MaterialAndSupplier(factory, domain);
        // Posts a purchase price and returns the status with the error code and message from the
        // body. It is only used for calls expected to be refused.
        async Task<(int, string, string)> Answer(params (string, object?)[] fields)
        {
            var (status, body) = await host.Post(url, Body(factory, domain, fields));
            return (status, (string)body!["code"]!, (string)body["message"]!);
        }
        // An unknown material id is refused with S03007, even though the supplier is valid.
        Assert.Equal((400, "S03007", "物料主数据引用无效"), await Answer(("icitemId", 987654321), ("supplierId", supplier)));
        Assert.Equal((400, "S01003", "供应商主数据引用无效"), await Answer(("icitemId", item), ("supplierId", 987654321)));
        // An effective date one day after the expiring date is refused with S01002.
        Assert.Equal((400, "S01002", "生效日期不能晚于失效日期"),
            await Answer(("icitemId", item), ("supplierId", supplier), ("effectiveDate", "2026-05-02"), ("expiringDate", "2026-05-01")));
    }

    [Fact]
    public async Task Sales_and_supply_duplicates_and_required_codes()
    {
        var (domain, factory) = (HostFixture.Unique("ss"), HostFixture.UniqueRef());
        // Posts under /api/s0 and returns the status with the code field from the body, for calls
        // expected to be refused.
        async Task<(int, string)> Post(string path, Dictionary<string, object?> body)
        {
            var (status, answer) = await host.Post($"/api/s0/{path}", body);
            return (status, (string)answer!["code"]!);
        }
        // Each page has its own duplicate code: S02001 for customers, S02002 for materials and
        // S02004 for suppliers.
        foreach (var (path, field, code) in new[] { ("sales/customers", "cust", "S02001"), ("sales/materials", "itemNum", "S02002"), ("supply/suppliers", "supp", "S02004") })
        {
            await host.Post($"/api/s0/{path}", Body(factory, domain, (field, "K1"), ("descr", "x")));
            var (_, second) = await host.Post($"/api/s0/{path}", Body(factory, domain, (field, "K2"), ("descr", "x")));
            // Creating K1 a second time is refused with 409.
            Assert.Equal((409, code), await Post(path, Body(factory, domain, (field, "K1"), ("descr", "x"))));
            // Renaming K2 to the existing K1 through a PUT is refused with the same code as a
            // duplicate create.
            var (status, body) = await host.Put($"/api/s0/{path}/{(long)second!["id"]!}", Body(factory, domain, (field, "K1"), ("descr", "x")));
            Assert.Equal((409, code), (status, (string)body!["code"]!));
        }

        // The materials check is per company and factory; the unique index per factory still refuses.
        var other = Body(factory, domain, ("itemNum", "K1"), ("descr", "x"));
        // The company reference changes but the factory stays the same, so the duplicate must
        // still be refused.
        other["companyRefId"] = 2;
        Assert.Equal((409, "S02002"), await Post("sales/materials", other));

        // A customer posted with no code answers 400. Only the text after the last ": " is
        // compared, so any prefix on the message does not matter.
        var (s, missing) = await host.Post("/api/s0/sales/customers", Body(factory, domain));
        Assert.Equal((400, "客户编码不能为空"), (s, ((string)missing!["message"]!).Split(": ")[^1]));
    }
}
