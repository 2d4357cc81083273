namespace Admin.NET.Plugin.DradaVo.Entity.S0.Sales;

/// <summary>
/// 替代方案（源平台表映射）。
/// </summary>
[SqlSugar.SugarTable("ic_substitute", "替代方案（源平台表映射）")]
public class IcSubstitute
{
    /// <summary>
    /// 主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "主键", IsPrimaryKey = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 替代方案编码。
    /// </summary>
    [SugarColumn(ColumnName = "substitute_code", ColumnDescription = "替代方案编码", IsNullable = true, Length = 100)]
    public string? SubstituteCode { get; set; }

    /// <summary>
    /// 替代策略。
    /// </summary>
    [SugarColumn(ColumnName = "substitute_strategy", ColumnDescription = "替代策略", IsNullable = true, Length = 100)]
    public string? SubstituteStrategy { get; set; }

    /// <summary>
    /// 替代方式。
    /// </summary>
    [SugarColumn(ColumnName = "substitute_mode", ColumnDescription = "替代方式", IsNullable = true, Length = 100)]
    public string? SubstituteMode { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 公司ID。
    /// </summary>
    [SugarColumn(ColumnName = "company_id", ColumnDescription = "公司ID", IsNullable = true, ColumnDataType = "bigint")]
    public long? CompanyId { get; set; }

    /// <summary>
    /// 工厂ID。
    /// </summary>
    [SugarColumn(ColumnName = "factory_id", ColumnDescription = "工厂ID", IsNullable = true, ColumnDataType = "bigint")]
    public long? FactoryId { get; set; }

    /// <summary>
    /// 逻辑删除标记。
    /// </summary>
    [SugarColumn(ColumnName = "IsDeleted", ColumnDescription = "逻辑删除标记", IsNullable = true, ColumnDataType = "int")]
    public int? IsDeleted { get; set; }
}
