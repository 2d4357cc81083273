// Stand-ins for the Admin.NET.Core system entities that the plug-in reads or writes, with just those
// members (and SysRole, whose Admin row the host seeds for the role links).
using Microsoft.Extensions.Logging;
using SqlSugar;

namespace Admin.NET.Core;

[SugarTable("sys_tenant")]
public class SysTenant
{
    /// <summary>
    /// Every Id here is a plain key without IsIdentity, and nothing in these stubs fills it or
    /// CreateTime on insert. Admin.NET's SqlSugar setup gives a zero long key a snowflake id and
    /// stamps CreateTime, but here a row is stored with whatever Id the caller set.
    /// </summary>
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    [SugarColumn(Length = 64)] public string? Name { get; set; }
}

[SugarTable("sys_role")]
public class SysRole
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    [SugarColumn(Length = 64)] public string Name { get; set; } = string.Empty;
    [SugarColumn(Length = 64)] public string Code { get; set; } = string.Empty;
    public long? TenantId { get; set; }
}

[SugarTable("sys_menu")]
public class SysMenu
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long Pid { get; set; }
    public MenuTypeEnum Type { get; set; }
    [SugarColumn(Length = 64)] public string? Name { get; set; }
    [SugarColumn(Length = 128)] public string? Path { get; set; }
    [SugarColumn(Length = 128)] public string? Component { get; set; }
    [SugarColumn(Length = 64)] public string Title { get; set; } = string.Empty;
    [SugarColumn(Length = 128)] public string? Icon { get; set; }
    public int OrderNo { get; set; }
    [SugarColumn(Length = 256)] public string? Remark { get; set; }
    public DateTime? CreateTime { get; set; }
}

[SugarTable("sys_tenant_menu")]
public class SysTenantMenu
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long TenantId { get; set; }
    public long MenuId { get; set; }
}

[SugarTable("sys_role_menu")]
public class SysRoleMenu
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long RoleId { get; set; }
    public long MenuId { get; set; }
}

[SugarTable("sys_user_menu")]
public class SysUserMenu
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long UserId { get; set; }
    public long MenuId { get; set; }
}

[SugarTable("sys_dict_type")]
public class SysDictType
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    [SugarColumn(Length = 64)] public string Name { get; set; } = string.Empty;
    [SugarColumn(Length = 64)] public string Code { get; set; } = string.Empty;
    public YesNoEnum SysFlag { get; set; }
    public int OrderNo { get; set; }
    [SugarColumn(Length = 256)] public string? Remark { get; set; }
    public StatusEnum Status { get; set; }
    public DateTime? CreateTime { get; set; }
}

[SugarTable("sys_dict_data")]
public class SysDictData
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long DictTypeId { get; set; }
    [SugarColumn(Length = 128)] public string Label { get; set; } = string.Empty;
    [SugarColumn(Length = 128)] public string Value { get; set; } = string.Empty;
    public int OrderNo { get; set; }
    public StatusEnum Status { get; set; }
    public DateTime? CreateTime { get; set; }
}

[SugarTable("sys_org")]
public class SysOrg
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    public long Pid { get; set; }
    [SugarColumn(Length = 64)] public string Name { get; set; } = string.Empty;
    [SugarColumn(Length = 64)] public string? Code { get; set; }
    [SugarColumn(Length = 64)] public string? Type { get; set; }
    public int? Level { get; set; }
    public int OrderNo { get; set; }
    public StatusEnum Status { get; set; }
    [SugarColumn(Length = 128)] public string? Remark { get; set; }
    public long? TenantId { get; set; }
    public DateTime? CreateTime { get; set; }
}

[SugarTable("sys_log_op")]
public class SysLogOp
{
    [SugarColumn(IsPrimaryKey = true)] public long Id { get; set; }
    [SugarColumn(Length = 256)] public string? DisplayTitle { get; set; }
    [SugarColumn(Length = 256)] public string? ControllerName { get; set; }
    [SugarColumn(Length = 256)] public string? ActionName { get; set; }
    [SugarColumn(Length = -1)] public string? Message { get; set; }
    [SugarColumn(Length = -1)] public string? RequestParam { get; set; }
    public DateTime? LogDateTime { get; set; }
    [SugarColumn(Length = 64)] public string? Account { get; set; }
    [SugarColumn(Length = 64)] public string? RealName { get; set; }
    public long? CreateUserId { get; set; }
    public long? TenantId { get; set; }
    [SugarColumn(Length = 32)] public string? Status { get; set; }
    public LogLevel LogLevel { get; set; }
}
