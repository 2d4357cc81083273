namespace Admin.NET.Plugin.DradaVo.Entity.S0.Sales;

/// <summary>
/// 物料替代关系表。
/// </summary>
[SugarTable("ado_s0_sales_item_substitute_detail", "物料替代关系表")]
public class AdoS0ItemSubstituteDetail
{
    /// <summary>
    /// 物料替代关系主键。
    /// </summary>
    [SugarColumn(ColumnDescription = "物料替代关系主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 父级物料编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "父级物料编码", Length = 100)]
    public string ParentItem { get; set; } = string.Empty;

    /// <summary>
    /// 物料编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "物料编码", Length = 100)]
    public string ItemNum { get; set; } = string.Empty;

    /// <summary>
    /// 替代物料编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "替代物料编码", Length = 100)]
    public string SubstituteItem { get; set; } = string.Empty;

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 替代数量。
    /// </summary>
    [SugarColumn(ColumnDescription = "替代数量", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? SubstituteQty { get; set; }

    /// <summary>
    /// 备注。
    /// </summary>
    [SugarColumn(ColumnDescription = "备注", Length = 255, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// 创建人。
    /// </summary>
    [SugarColumn(ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人。
    /// </summary>
    [SugarColumn(ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
