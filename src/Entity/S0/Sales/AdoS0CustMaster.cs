namespace Admin.NET.Plugin.DradaVo.Entity.S0.Sales;

/// <summary>
/// 客户主数据（复刻 CustMaster）。
/// </summary>
[SugarTable("ado_s0_sales_cust_master", "客户主数据（复刻 CustMaster）")]
[SugarIndex("uk_ado_s0_sales_cust_master_factory_cust", nameof(FactoryRefId), OrderByType.Asc, nameof(Cust), OrderByType.Asc, IsUnique = true)]
public class AdoS0CustMaster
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
    /// 客户编码。
    /// </summary>
    [SugarColumn(ColumnName = "cust", ColumnDescription = "客户编码", Length = 100)]
    public string Cust { get; set; } = string.Empty;

    /// <summary>
    /// 客户简称。
    /// </summary>
    [SugarColumn(ColumnName = "sort_name", ColumnDescription = "客户简称", Length = 200, IsNullable = true)]
    public string? SortName { get; set; }

    /// <summary>
    /// 币种。
    /// </summary>
    [SugarColumn(ColumnName = "curr", ColumnDescription = "币种", Length = 20, IsNullable = true)]
    public string? Curr { get; set; }

    /// <summary>
    /// 是否含税。
    /// </summary>
    [SugarColumn(ColumnName = "tax_in", ColumnDescription = "是否含税", ColumnDataType = "boolean")]
    public bool TaxIn { get; set; } = true;

    /// <summary>
    /// 主销售员。
    /// </summary>
    [SugarColumn(ColumnName = "slspsn1", ColumnDescription = "主销售员", Length = 100, IsNullable = true)]
    public string? Slspsn1 { get; set; }

    /// <summary>
    /// 备用销售员。
    /// </summary>
    [SugarColumn(ColumnName = "slspsn2", ColumnDescription = "备用销售员", Length = 100, IsNullable = true)]
    public string? Slspsn2 { get; set; }

    /// <summary>
    /// 发至。
    /// </summary>
    [SugarColumn(ColumnName = "ship_to", ColumnDescription = "发至", Length = 200, IsNullable = true)]
    public string? ShipTo { get; set; }

    /// <summary>
    /// 税类型。
    /// </summary>
    [SugarColumn(ColumnName = "tax_class", ColumnDescription = "税类型", Length = 50, IsNullable = true)]
    public string? TaxClass { get; set; }

    /// <summary>
    /// 客户级别。
    /// </summary>
    [SugarColumn(ColumnName = "cust_class", ColumnDescription = "客户级别", Length = 50, IsNullable = true)]
    public string? CustClass { get; set; }

    /// <summary>
    /// 备注。
    /// </summary>
    [SugarColumn(ColumnName = "remarks", ColumnDescription = "备注", Length = 1000, IsNullable = true)]
    public string? Remarks { get; set; }

    /// <summary>
    /// 是否启用。
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 是否确认。
    /// </summary>
    [SugarColumn(ColumnName = "is_confirm", ColumnDescription = "是否确认", ColumnDataType = "boolean")]
    public bool IsConfirm { get; set; }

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
