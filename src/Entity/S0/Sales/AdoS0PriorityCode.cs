namespace Admin.NET.Plugin.DradaVo.Entity.S0.Sales;

/// <summary>
/// 订单优先级配置（复刻 PriorityCode）。
/// </summary>
[SugarTable("ado_s0_sales_priority_code", "订单优先级配置（复刻 PriorityCode）")]
public class AdoS0PriorityCode
{
    /// <summary>
    /// 主键。
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 关联公司 ID。
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 关联工厂 ID。
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50, IsNullable = true)]
    public string? DomainCode { get; set; }

    /// <summary>
    /// 名称。
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "名称", Length = 200)]
    public string Descr { get; set; } = string.Empty;

    /// <summary>
    /// 工单表字段。
    /// </summary>
    [SugarColumn(ColumnName = "value", ColumnDescription = "工单表字段", Length = 200, IsNullable = true)]
    public string? Value { get; set; }

    /// <summary>
    /// 优先级。
    /// </summary>
    [SugarColumn(ColumnName = "priority", ColumnDescription = "优先级")]
    public int Priority { get; set; }

    /// <summary>
    /// 排序方式编码。
    /// </summary>
    [SugarColumn(ColumnName = "order_by_code", ColumnDescription = "排序方式编码")]
    public int OrderByCode { get; set; } = 1;

    /// <summary>
    /// 排序方式文本（关联查询列，非表字段）。
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? OrderByText { get; set; }

    /// <summary>
    /// 来源表。
    /// </summary>
    [SugarColumn(ColumnName = "source_table", ColumnDescription = "来源表", Length = 200, IsNullable = true)]
    public string? SourceTable { get; set; }

    /// <summary>
    /// 来源表字段。
    /// </summary>
    [SugarColumn(ColumnName = "source_column", ColumnDescription = "来源表字段", Length = 200, IsNullable = true)]
    public string? SourceColumn { get; set; }

    /// <summary>
    /// 来源表字段类型。
    /// </summary>
    [SugarColumn(ColumnName = "source_type", ColumnDescription = "来源表字段类型", Length = 100, IsNullable = true)]
    public string? SourceType { get; set; }

    /// <summary>
    /// 来源表关联字段。
    /// </summary>
    [SugarColumn(ColumnName = "source_id", ColumnDescription = "来源表关联字段", Length = 200, IsNullable = true)]
    public string? SourceId { get; set; }

    /// <summary>
    /// 工单表字段类型。
    /// </summary>
    [SugarColumn(ColumnName = "value_type", ColumnDescription = "工单表字段类型", Length = 100, IsNullable = true)]
    public string? ValueType { get; set; }

    /// <summary>
    /// 工单表关联字段。
    /// </summary>
    [SugarColumn(ColumnName = "value_id", ColumnDescription = "工单表关联字段", Length = 200, IsNullable = true)]
    public string? ValueId { get; set; }

    /// <summary>
    /// 是否生效。
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否生效", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 创建人。
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 更新人。
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
