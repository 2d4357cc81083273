/*
 * Seeds a two-level organization tree under the default tenant: one demo company whose parent is
 * the tenant root, and two factories whose parent is that company. The constants tie the rows
 * together, since each factory's Pid is the company's Id.
 */
using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// S0 组织架构种子数据
///
/// - 示范公司（Code=S0-C001）挂在租户根组织下
/// - 工厂用 SysOrg（Type=501）表达，挂在示范公司下
/// </summary>
[IncreSeed]
public class S0OrgSeedData : ISqlSugarEntitySeedData<SysOrg>
{
    /// <summary>
    /// Fixed ids let the factories point at the company without a lookup and keep these rows the
    /// same across runs.
    /// </summary>
    private const long S0CompanyId = 1329900200001L;
    private const long S0Factory1Id = 1329900200002L;
    private const long S0Factory2Id = 1329900200003L;

    public IEnumerable<SysOrg> HasData()
    {
        var ct = DateTime.Parse("2022-02-10 00:00:00");
        // 底座默认租户及其根组织
        var tenantId = 1300000000001L;
        return new[]
        {
            new SysOrg
            {
                Id = S0CompanyId,
                Pid = tenantId,
                Name = "S0示范公司",
                Code = "S0-C001",
                Type = "201",
                Level = 2,
                OrderNo = 200,
                Status = StatusEnum.Enable,
                Remark = "S0 运营建模示范公司",
                TenantId = tenantId,
                CreateTime = ct,
            },
            new SysOrg
            {
                Id = S0Factory1Id,
                Pid = S0CompanyId,
                Name = "一工厂",
                Code = "S0-F001",
                Type = "501",  // 工厂
                Level = 3,
                OrderNo = 201,
                Status = StatusEnum.Enable,
                Remark = "S0 示范工厂 1",
                TenantId = tenantId,
                CreateTime = ct,
            },
            new SysOrg
            {
                Id = S0Factory2Id,
                Pid = S0CompanyId,
                Name = "二工厂",
                Code = "S0-F002",
                Type = "501",  // 工厂
                Level = 3,
                OrderNo = 202,
                Status = StatusEnum.Enable,
                Remark = "S0 示范工厂 2",
                TenantId = tenantId,
                CreateTime = ct,
            },
        };
    }
}
