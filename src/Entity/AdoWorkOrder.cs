using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo.Entity;

/// <summary>
/// 工单实体类 - 对接远程表 ado_work_order
/// </summary>
[IgnoreTable]
[SugarTable("ado_work_order")]
public class AdoWorkOrder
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
    public string? Product { get; set; }

    /// <summary>
    /// 工作中心
    /// </summary>
    [SugarColumn(IsNullable = true, Length = 100)]
    public string? WorkCenter { get; set; }
}
