/*
 * CRUD, validation and duplicate-code tests for the warehouse pages under /api/s0/warehouse,
 * driven over HTTP through HostFixture. Each test makes a fresh domain with HostFixture.Unique
 * and, where it needs one, a fresh factory with UniqueRef. Totals and keyword searches therefore
 * see only that test's rows, even though the database is shared. The tests check 400 messages for
 * failed rules, 404 with S01001 for unknown ids, and 409 codes for duplicate codes. For most pages
 * a duplicate is caught both by the controller's per-factory check and by a unique index; for
 * barcode rules it is caught by the index alone.
 */
namespace DradaVo.Tests;

[Collection("host")]
public class WarehouseTests(HostFixture host)
{
    /// <summary>
    /// Builds a request body: the key name "domainCode", the factory and domain, then the code pair
    /// followed by any extra pairs.
    /// </summary>
    private static Dictionary<string, object?> Body(long factory, string domain, string codeField, string code, params (string, object?)[] extra) =>
        HostFixture.Body("domainCode", factory, domain, [(codeField, code), .. extra]);

    // path, the field the keyword filter finds, a field the update changes, a field the page requires beside the code
    public static TheoryData<string, string, string, string?> Jobs => new()
    {
        { "employees", "employee", "name", null },
        { "cost-centers", "costCtr", "descr", null },
        { "locations", "location", "descr", null },
        { "location-shelves", "invShelf", "descr", "location" },
        { "barcode-rules", "customer", "waterRules", null },
        { "label-types", "barType", "class", null },
        { "nbr-types", "nbrType", "descr1", null },
        { "nbr-controls", "nbrType", "description", null },
        { "item-packs", "itemNum", "remark", null },
        { "emp-work-duties", "employee", "duty", null },
        { "task-assignments", "wlbm", "bz", null },
    };

    /// <summary>
    /// For each page: create A1 and B2, list by domain and factory and expect 2, search for B2 and
    /// expect only the second row, update A1 and read the change back, delete B2, then expect 1 row
    /// left in the domain.
    /// </summary>
    [Theory]
    [MemberData(nameof(Jobs))]
    public async Task Warehouse_page_lists_gets_creates_updates_deletes(string path, string codeField, string updateField, string? requiredField)
    {
        var url = $"/api/s0/warehouse/{path}";
        var (domain, factory) = (HostFixture.Unique("wh"), HostFixture.UniqueRef());
        // Pages that need a field beside the code get it set to "L1". The other pages get no extra
        // pairs.
        var extra = requiredField == null ? [] : new[] { (requiredField, (object?)"L1") };
        var (status, first) = await host.Post(url, Body(factory, domain, codeField, "A1", extra));
        // On failure, the response JSON is shown as the assert message.
        Assert.True(status == 200, first?.ToJsonString());
        var (_, second) = await host.Post(url, Body(factory, domain, codeField, "B2", extra));

        var (_, list) = await host.Get($"{url}?domainCode={domain}&factoryRefId={factory}");
        Assert.Equal(2, (int)list!["total"]!);
        var (_, found) = await host.Get($"{url}?domainCode={domain}&keyword=B2");
        // The keyword search must return exactly one item, and its id must be the second row's.
        Assert.Equal((long)second!["id"]!, (long)found!["items"]!.AsArray().Single()!["id"]!);

        var id = (long)first!["id"]!;
        (status, _) = await host.Put($"{url}/{id}", Body(factory, domain, codeField, "A1", [.. extra, (updateField, "changed")]));
        Assert.Equal(200, status);
        var (_, got) = await host.Get($"{url}/{id}");
        Assert.Equal("changed", (string)got![updateField]!);

        (status, _) = await host.Delete($"{url}/{(long)second["id"]!}");
        Assert.Equal(200, status);
        // This list filters by domain only, so B2's deletion alone brings the total down to 1.
        Assert.Equal(1, (int)(await host.Get($"{url}?domainCode={domain}")).Body!["total"]!);
    }

    [Fact]
    public async Task Shelves_show_their_location_description()
    {
        var (domain, factory) = (HostFixture.Unique("wh"), HostFixture.UniqueRef());
        await host.Post("/api/s0/warehouse/locations", Body(factory, domain, "location", "L7", ("descr", "原料区")));
        // The shelf is given location L7, the code of the location created just above.
        var (_, shelf) = await host.Post("/api/s0/warehouse/location-shelves", Body(factory, domain, "location", "L7", ("invShelf", "S1")));
        var (_, list) = await host.Get($"/api/s0/warehouse/location-shelves?domainCode={domain}");
        Assert.Equal("原料区", (string)list!["items"]![0]!["locationDescr"]!);
        var (_, got) = await host.Get($"/api/s0/warehouse/location-shelves/{(long)shelf!["id"]!}");
        Assert.Equal(("原料区", "L7:S1"), ((string)got!["locationDescr"]!, (string)got["kwhjName"]!));
    }

    [Fact]
    public async Task Upsert_rules_answer_400_with_each_failed_message_and_404_for_unknown_ids()
    {
        // A body with no codes and factoryRefId 0 fails three rules at once. The single 400
        // response carries S01002 and a message containing all three failure texts.
        var (status, body) = await host.Post("/api/s0/warehouse/location-shelves", new { companyRefId = 1, factoryRefId = 0 });
        Assert.Equal((400, "S01002"), (status, (string)body!["code"]!));
        var message = (string)body["message"]!;
        Assert.All(new[] { "工厂不能为空", "库位编码不能为空", "货架编码不能为空" }, m => Assert.Contains(m, message));

        // 987654321 is an id these tests never create, so both the update and the delete must
        // answer 404.
        var update = Body(1, "x", "costCtr", "C1");
        Assert.Equal(404, (await host.Put("/api/s0/warehouse/cost-centers/987654321", update)).Status);
        (status, body) = await host.Delete("/api/s0/warehouse/cost-centers/987654321");
        Assert.Equal((404, "S01001"), (status, (string)body!["code"]!));
    }

    // path, code field, the code that AdoS0ApiErrors gives the path, a field required beside the code
    public static TheoryData<string, string, string, string?> Duplicates => new()
    {
        { "employees", "employee", "S04002", null },
        { "cost-centers", "costCtr", "S04003", null },
        { "locations", "location", "S04004", null },
        { "location-shelves", "invShelf", "S04005", "location" },
        { "label-types", "barType", "S04007", null },
        { "nbr-types", "nbrType", "S04008", null },
        { "nbr-controls", "nbrType", "S04009", null },
        { "item-packs", "itemNum", "S04010", null },
    };

    [Theory]
    [MemberData(nameof(Duplicates))]
    public async Task Duplicate_codes_answer_409_with_the_paths_code(string path, string codeField, string code, string? requiredField)
    {
        var url = $"/api/s0/warehouse/{path}";
        var (domain, factory) = (HostFixture.Unique("wh"), HostFixture.UniqueRef());
        var extra = requiredField == null ? [] : new[] { (requiredField, (object?)"L1") };
        await host.Post(url, Body(factory, domain, codeField, "A1", extra));
        var (_, other) = await host.Post(url, Body(factory, domain, codeField, "B2", extra));

        // The controller's own check, on create and on update, within the factory.
        var (status, body) = await host.Post(url, Body(factory, domain, codeField, "A1", extra));
        Assert.Equal((409, code), (status, (string)body!["code"]!));
        (status, body) = await host.Put($"{url}/{(long)other!["id"]!}", Body(factory, domain, codeField, "A1", extra));
        Assert.Equal((409, code), (status, (string)body!["code"]!));

        // Another factory of the same domain passes that check; the unique index refuses it.
        (status, body) = await host.Post(url, Body(factory + 1, domain, codeField, "A1", extra));
        Assert.Equal((409, code), (status, (string)body!["code"]!));
    }

    [Fact]
    public async Task Barcode_rules_are_unique_per_domain_customer_and_type_by_index_only()
    {
        var url = "/api/s0/warehouse/barcode-rules";
        var domain = HostFixture.Unique("wh");
        Assert.Equal(200, (await host.Post(url, Body(1, domain, "customer", "C1", ("type", "box")))).Status);
        Assert.Equal(200, (await host.Post(url, Body(1, domain, "customer", "C1", ("type", "pallet")))).Status);
        var (status, body) = await host.Post(url, Body(2, domain, "customer", "C1", ("type", "box")));
        Assert.Equal((409, "S04006", "条码规则已存在"), (status, (string)body!["code"]!, (string)body["message"]!));
    }
}
