/*
 * Integration tests for host startup and sign-in rules, run against the database shared by the
 * "host" collection. Starting the host must seed menus, dictionary types and data, three orgs, and
 * the tenant and admin-role menu links. A second start must leave every table count unchanged, and
 * it must also repair menus planted in an outdated shape. The last test calls many API routes with
 * no sign-in: all answer 401 except two endpoints that answer 200.
 */
using System.Net.Http.Json;
using Admin.NET.Plugin.DradaVo;

namespace DradaVo.Tests;

[Collection("host")]
public class StartTests(HostFixture host)
{
    /// <summary>
    /// The tenant and admin role that the seeded menus must be linked to. Both are also bound as
    /// SQL parameters.
    /// </summary>
    private const long Tenant = 1300000000001L, AdminRole = 1300000000101L;

    [Fact]
    public void Start_on_empty_database_seeds_menus_dictionaries_orgs_and_links_once()
    {
        // Menu ids and the dictionary-data count come from the seed classes themselves, so the
        // asserts follow the seed data instead of fixed numbers.
        var menus = new SysMenuSeedData().HasData().Select(m => m.Id).ToList();
        var dictData = new S0DictDataSeedData().HasData().Count();
        // Every query gets the same parameter object, so any query can refer to @Tenant,
        // @AdminRole or the @menus list.
        long Count(string sql) => host.Scalar<long>(sql, new { Tenant, AdminRole, menus });

        Assert.Equal(1, Count("SELECT COUNT(*) FROM sys_menu WHERE Id = 1320990000101"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_menu WHERE Id IN @menus"));
        // The backslash escapes the underscore, so LIKE matches the literal prefix "s0_" instead
        // of "s0" followed by any one character.
        Assert.Equal(12, Count("SELECT COUNT(*) FROM sys_dict_type WHERE Code LIKE 's0\\_%'"));
        Assert.Equal(dictData, Count("SELECT COUNT(*) FROM sys_dict_data d JOIN sys_dict_type t ON t.Id = d.DictTypeId WHERE t.Code LIKE 's0\\_%'"));
        Assert.Equal(3, Count("SELECT COUNT(*) FROM sys_org WHERE Code IN ('S0-C001', 'S0-F001', 'S0-F002')"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_tenant_menu WHERE TenantId = @Tenant AND MenuId IN @menus"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_role_menu WHERE RoleId = @AdminRole AND MenuId IN @menus"));

        // One row count per table, joined with commas, so a single string comparison catches a
        // change in any of the eight tables.
        string Counts() => string.Join(",", new[] { "sys_menu", "sys_dict_type", "sys_dict_data", "sys_org", "sys_tenant", "sys_role", "sys_tenant_menu", "sys_role_menu" }
            .Select(t => Count($"SELECT COUNT(*) FROM {t}")));
        var before = Counts();
        // Building a second host and creating a client runs startup again; the using block
        // disposes that host at once.
        using (var again = host.StartHost()) again.CreateClient();
        // Equal counts show that startup seeding adds no duplicate rows when run a second time.
        Assert.Equal(before, Counts());
    }

    [Fact]
    public void Start_repairs_the_legacy_menus()
    {
        // Plants a legacy menu, with a role link and a tenant link, that startup is expected to
        // remove.
        host.Exec("INSERT INTO sys_menu (Id, Pid, Type, Title, OrderNo) VALUES (1329002000004, 0, 2, '物料替代', 1)");
        host.Exec("INSERT INTO sys_role_menu (Id, RoleId, MenuId) VALUES (7001, @AdminRole, 1329002000004)", new { AdminRole });
        host.Exec("INSERT INTO sys_tenant_menu (Id, TenantId, MenuId) VALUES (7002, @Tenant, 1329002000004)", new { Tenant });
        // Puts an existing seeded menu into the wrong type and component so the repair can be
        // checked.
        host.Exec("UPDATE sys_menu SET Type = 2, Component = 'x' WHERE Id = 1322000000003");

        using (var again = host.StartHost()) again.CreateClient();

        // A sum of zero means the menu and both of its links were all deleted.
        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM sys_menu WHERE Id = 1329002000004")
            + host.Scalar<long>("SELECT COUNT(*) FROM sys_role_menu WHERE MenuId = 1329002000004")
            + host.Scalar<long>("SELECT COUNT(*) FROM sys_tenant_menu WHERE MenuId = 1329002000004"));
        // CONCAT packs type, component and path into one string, so a single assert checks all
        // three restored values.
        Assert.Equal("1|Layout|/dradavo/s1/order-mgmt", host.Scalar<string>("SELECT CONCAT(Type, '|', Component, '|', Path) FROM sys_menu WHERE Id = 1322000000003"));
    }

    /// <summary>
    /// Page routes under /api/s0. Each one is probed with a list GET and a DELETE by id.
    /// </summary>
    private static readonly string[] S0Pages =
    [
        "manufacturing/element-params", "manufacturing/line-materials", "manufacturing/line-posts", "manufacturing/material-process-elements",
        "manufacturing/person-skill-assignments", "manufacturing/person-skills", "manufacturing/preprocess-element-params",
        "manufacturing/preprocess-elements", "manufacturing/production-lines", "manufacturing/routing-op-details", "manufacturing/sop-documents",
        "manufacturing/sop-file-types", "manufacturing/standard-bom-lines", "manufacturing/standard-operations", "manufacturing/work-centers",
        "manufacturing/work-order-controls", "sales/customers", "sales/item-substitute-details", "sales/materials", "sales/order-priority-rules",
        "supply/srm-purchases", "supply/suppliers", "warehouse/barcode-rules", "warehouse/cost-centers", "warehouse/departments",
        "warehouse/emp-work-duties", "warehouse/employees", "warehouse/item-packs", "warehouse/label-types", "warehouse/location-shelves",
        "warehouse/locations", "warehouse/nbr-controls", "warehouse/nbr-types", "warehouse/task-assignments",
    ];

    [Fact]
    public async Task Only_signed_in_callers_reach_the_apis_but_the_dashboard_and_material_picker()
    {
        using var anonymous = host.Anonymous();
        // A wrong password must be refused with 401.
        using var wrong = await anonymous.PostAsJsonAsync("/api/auth/login", new { account = "admin", password = "x" });
        Assert.Equal(401, (int)wrong.StatusCode);

        async Task<int> Status(HttpMethod method, string url)
        {
            // GET requests are sent with no body. Every other method sends an empty JSON object.
            using var request = new HttpRequestMessage(method, url) { Content = method == HttpMethod.Get ? null : JsonContent.Create(new { }) };
            using var response = await anonymous.SendAsync(request);
            return (int)response.StatusCode;
        }
        foreach (var page in S0Pages)
            Assert.Equal((page, 401, 401), (page, await Status(HttpMethod.Get, $"/api/s0/{page}"), await Status(HttpMethod.Delete, $"/api/s0/{page}/1")));
        Assert.Equal(401, await Status(HttpMethod.Get, "/api/s0/sales/substitute-schemes"));
        Assert.Equal(401, await Status(HttpMethod.Post, "/api/s0/manufacturing/work-ord-control/upsert"));
        foreach (var job in new[] { "asnshipper", "contract", "productdesign", "seorder", "shippingplan" })
            Assert.Equal((job, 401, 401), (job, await Status(HttpMethod.Get, $"/api/Order/{job}/list"), await Status(HttpMethod.Post, $"/api/Order/{job}/save")));
        foreach (var write in new[] { "contract/approve", "contract/reject", "contract/delete", "contract/flow/update", "shippingplan/ship", "asnshipper/delete", "productdesign/delete", "seorder/1/change" })
            Assert.Equal((write, 401), (write, await Status(HttpMethod.Post, $"/api/Order/{write}")));
        Assert.Equal(401, await Status(HttpMethod.Get, "/api/Order/delivery/flow/1"));

        // These two routes answer 200 with no sign-in.
        Assert.Equal(200, await Status(HttpMethod.Get, "/api/Universal/item/page"));
        Assert.Equal(200, await Status(HttpMethod.Get, "/api/DradavoKanban/home-l1"));
    }
}
