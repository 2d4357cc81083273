using Admin.NET.Plugin.DradaVo;

namespace DradaVo.Tests;

[Collection("host")]
public class StartTests(HostFixture host)
{
    private const long Tenant = 1300000000001L, AdminRole = 1300000000101L;

    [Fact]
    public void Start_on_empty_database_seeds_menus_dictionaries_orgs_and_links_once()
    {
        var menus = new SysMenuSeedData().HasData().Select(m => m.Id).ToList();
        var dictData = new S0DictDataSeedData().HasData().Count();
        long Count(string sql) => host.Scalar<long>(sql, new { Tenant, AdminRole, menus });

        Assert.Equal(1, Count("SELECT COUNT(*) FROM sys_menu WHERE Id = 1320990000101"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_menu WHERE Id IN @menus"));
        Assert.Equal(12, Count("SELECT COUNT(*) FROM sys_dict_type WHERE Code LIKE 's0\\_%'"));
        Assert.Equal(dictData, Count("SELECT COUNT(*) FROM sys_dict_data d JOIN sys_dict_type t ON t.Id = d.DictTypeId WHERE t.Code LIKE 's0\\_%'"));
        Assert.Equal(3, Count("SELECT COUNT(*) FROM sys_org WHERE Code IN ('S0-C001', 'S0-F001', 'S0-F002')"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_tenant_menu WHERE TenantId = @Tenant AND MenuId IN @menus"));
        Assert.Equal(menus.Count, Count("SELECT COUNT(*) FROM sys_role_menu WHERE RoleId = @AdminRole AND MenuId IN @menus"));

        string Counts() => string.Join(",", new[] { "sys_menu", "sys_dict_type", "sys_dict_data", "sys_org", "sys_tenant", "sys_role", "sys_tenant_menu", "sys_role_menu" }
            .Select(t => Count($"SELECT COUNT(*) FROM {t}")));
        var before = Counts();
        using (var again = host.StartHost()) again.CreateClient();
        Assert.Equal(before, Counts());
    }

    [Fact]
    public void Start_repairs_the_legacy_menus()
    {
        host.Exec("INSERT INTO sys_menu (Id, Pid, Type, Title, OrderNo) VALUES (1329002000004, 0, 2, '物料替代', 1)");
        host.Exec("INSERT INTO sys_role_menu (Id, RoleId, MenuId) VALUES (7001, @AdminRole, 1329002000004)", new { AdminRole });
        host.Exec("INSERT INTO sys_tenant_menu (Id, TenantId, MenuId) VALUES (7002, @Tenant, 1329002000004)", new { Tenant });
        host.Exec("UPDATE sys_menu SET Type = 2, Component = 'x' WHERE Id = 1322000000003");

        using (var again = host.StartHost()) again.CreateClient();

        Assert.Equal(0, host.Scalar<long>("SELECT COUNT(*) FROM sys_menu WHERE Id = 1329002000004")
            + host.Scalar<long>("SELECT COUNT(*) FROM sys_role_menu WHERE MenuId = 1329002000004")
            + host.Scalar<long>("SELECT COUNT(*) FROM sys_tenant_menu WHERE MenuId = 1329002000004"));
        Assert.Equal("1|Layout|/dradavo/s1/order-mgmt", host.Scalar<string>("SELECT CONCAT(Type, '|', Component, '|', Path) FROM sys_menu WHERE Id = 1322000000003"));
    }
}
