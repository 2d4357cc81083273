using Admin.NET.Core;

namespace Admin.NET.Plugin.DradaVo.Entity;

/// <summary>
/// 订单实体类 - 对接远程表 ado_order
/// </summary>
[IgnoreTable]
[SugarTable("ado_order")]
public class AdoOrder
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
    /// 订单编码
    /// </summary>
    [SugarColumn(IsNullable = true, Length = 100)]
    public string? OrderNo { get; set; }
}
