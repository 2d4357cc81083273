using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo.Entity;

/// <summary>
/// 计划实体类 - 对接远程表 ado_plan
/// </summary>
[IgnoreTable]
[SugarTable("ado_plan")]
public class AdoPlan
{
    /// <summary>
    /// 主键Id
    /// </summary>
    [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
    public long Id { get; set; }

    /// <summary>
    /// 产品名称
    /// </summary>
    [SugarColumn(IsNullable = true, Length = 200)]
    public string? ProductName { get; set; }
}
