namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 生产要素参数表。
/// </summary>
[SugarTable("ado_s0_mfg_dev_monitor", "生产要素参数表")]
public class AdoS0DevMonitor
{
    /// <summary>
    /// 生产要素参数主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "生产要素参数主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 要素编码。
    /// </summary>
    [SugarColumn(ColumnName = "device_number", ColumnDescription = "要素编码", Length = 100)]
    public string DeviceNumber { get; set; } = string.Empty;

    /// <summary>
    /// 要素描述。
    /// </summary>
    [SugarColumn(ColumnName = "device_descr", ColumnDescription = "要素描述", Length = 255, IsNullable = true)]
    public string? DeviceDescr { get; set; }

    /// <summary>
    /// 参数编码。
    /// </summary>
    [SugarColumn(ColumnName = "message_code", ColumnDescription = "参数编码", Length = 100)]
    public string MessageCode { get; set; } = string.Empty;

    /// <summary>
    /// 参数描述。
    /// </summary>
    [SugarColumn(ColumnName = "code_descr", ColumnDescription = "参数描述", Length = 255, IsNullable = true)]
    public string? CodeDescr { get; set; }

    /// <summary>
    /// 值类型。
    /// </summary>
    [SugarColumn(ColumnName = "value_type", ColumnDescription = "值类型", Length = 50, IsNullable = true)]
    public string? ValueType { get; set; }

    /// <summary>
    /// 参数分组类型。
    /// </summary>
    [SugarColumn(ColumnName = "code_type", ColumnDescription = "参数分组类型", Length = 50)]
    public string CodeType { get; set; } = "Prod";

    /// <summary>
    /// 标准值。
    /// </summary>
    [SugarColumn(ColumnName = "std_value", ColumnDescription = "标准值", Length = 255, IsNullable = true)]
    public string? StdValue { get; set; }

    /// <summary>
    /// 上限值。
    /// </summary>
    [SugarColumn(ColumnName = "top_limit", ColumnDescription = "上限值", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? TopLimit { get; set; }

    /// <summary>
    /// 下限值。
    /// </summary>
    [SugarColumn(ColumnName = "low_limit", ColumnDescription = "下限值", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? LowLimit { get; set; }

    /// <summary>
    /// 值选择数据。
    /// </summary>
    [SugarColumn(ColumnName = "ufld1", ColumnDescription = "值选择数据", Length = 1000, IsNullable = true)]
    public string? Ufld1 { get; set; }

    /// <summary>
    /// 单位。
    /// </summary>
    [SugarColumn(ColumnName = "um", ColumnDescription = "单位", Length = 50, IsNullable = true)]
    public string? UM { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 创建人。
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人。
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
