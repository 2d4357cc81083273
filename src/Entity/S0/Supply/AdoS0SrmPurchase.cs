/*
 * Maps one supply-source record to the ado_s0_supply_srm_purchase table through SqlSugar
 * attributes, tying a company, factory, material and supplier to price, tax, tariff, freight,
 * quota and ordering terms. The class holds data only and runs no checks, so rules such as the
 * effective date coming before the expiring date, or the quota staying within range, are not kept
 * here. IcitemId and SupplierId are non-nullable longs, so if they are never assigned they are
 * saved as 0. No unique index is declared, so the schema allows several rows for the same factory,
 * material and supplier. Money and percentage fields are decimal(18,4), so a price of 12.5 is
 * stored as 12.5000.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Supply;

/// <summary>
/// 货源清单（srm_purchase）
/// </summary>
[SugarTable("ado_s0_supply_srm_purchase", "货源清单（srm_purchase）")]
public class AdoS0SrmPurchase
{
    /// <summary>
    /// 货源清单主键
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "货源清单主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 公司 ID
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 工厂 ID
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50, IsNullable = true)]
    public string? DomainCode { get; set; }

    /// <summary>
    /// 物料 ID（FK 物料主数据）
    /// </summary>
    [SugarColumn(ColumnName = "icitem_id", ColumnDescription = "物料 ID（FK 物料主数据）", ColumnDataType = "bigint")]
    public long IcitemId { get; set; }

    /// <summary>
    /// 物料名称
    /// </summary>
    [SugarColumn(ColumnName = "icitem_name", ColumnDescription = "物料名称", Length = 200, IsNullable = true)]
    public string? IcitemName { get; set; }

    /// <summary>
    /// 供应类别
    /// </summary>
    [SugarColumn(ColumnName = "supplier_type", ColumnDescription = "供应类别", Length = 50, IsNullable = true)]
    public string? SupplierType { get; set; }

    /// <summary>
    /// 供应商 ID（FK 供应商主数据）
    /// </summary>
    [SugarColumn(ColumnName = "supplier_id", ColumnDescription = "供应商 ID（FK 供应商主数据）", ColumnDataType = "bigint")]
    public long SupplierId { get; set; }

    /// <summary>
    /// 供应商名称
    /// </summary>
    [SugarColumn(ColumnName = "supplier_name", ColumnDescription = "供应商名称", Length = 200, IsNullable = true)]
    public string? SupplierName { get; set; }

    /// <summary>
    /// 供应商编码
    /// </summary>
    [SugarColumn(ColumnName = "supplier_number", ColumnDescription = "供应商编码", Length = 100, IsNullable = true)]
    public string? SupplierNumber { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    [SugarColumn(ColumnName = "order_price", ColumnDescription = "价格", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? OrderPrice { get; set; }

    /// <summary>
    /// 币种
    /// </summary>
    [SugarColumn(ColumnName = "currency_type", ColumnDescription = "币种", Length = 20, IsNullable = true)]
    public string? CurrencyType { get; set; }

    /// <summary>
    /// 增值税率(%)
    /// </summary>
    [SugarColumn(ColumnName = "taxrate", ColumnDescription = "增值税率(%)", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? Taxrate { get; set; }

    /// <summary>
    /// 关税(%)
    /// </summary>
    [SugarColumn(ColumnName = "tariff", ColumnDescription = "关税(%)", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? Tariff { get; set; }

    /// <summary>
    /// 运费
    /// </summary>
    [SugarColumn(ColumnName = "freight", ColumnDescription = "运费", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? Freight { get; set; }

    /// <summary>
    /// 价格条款
    /// </summary>
    [SugarColumn(ColumnName = "price_terms", ColumnDescription = "价格条款", Length = 200, IsNullable = true)]
    public string? PriceTerms { get; set; }

    /// <summary>
    /// 生效日期
    /// </summary>
    [SugarColumn(ColumnName = "effective_date", ColumnDescription = "生效日期", IsNullable = true)]
    public DateTime? EffectiveDate { get; set; }

    /// <summary>
    /// 失效日期
    /// </summary>
    [SugarColumn(ColumnName = "expiring_date", ColumnDescription = "失效日期", IsNullable = true)]
    public DateTime? ExpiringDate { get; set; }

    /// <summary>
    /// 配额比例(%)
    /// </summary>
    [SugarColumn(ColumnName = "quota_rate", ColumnDescription = "配额比例(%)", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? QuotaRate { get; set; }

    /// <summary>
    /// 采购前置期(天)
    /// </summary>
    [SugarColumn(ColumnName = "lead_time", ColumnDescription = "采购前置期(天)", IsNullable = true)]
    public int? LeadTime { get; set; }

    /// <summary>
    /// 最小订货数量
    /// </summary>
    [SugarColumn(ColumnName = "qty_min", ColumnDescription = "最小订货数量", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? QtyMin { get; set; }

    /// <summary>
    /// 每箱包装数量
    /// </summary>
    [SugarColumn(ColumnName = "packaging_qty", ColumnDescription = "每箱包装数量", ColumnDataType = "decimal(18,4)", IsNullable = true)]
    public decimal? PackagingQty { get; set; }

    /// <summary>
    /// 下单负责人名称
    /// </summary>
    [SugarColumn(ColumnName = "order_rector_name", ColumnDescription = "下单负责人名称", Length = 100, IsNullable = true)]
    public string? OrderRectorName { get; set; }

    /// <summary>
    /// 下单负责人编号
    /// </summary>
    [SugarColumn(ColumnName = "order_rector_num", ColumnDescription = "下单负责人编号", Length = 100, IsNullable = true)]
    public string? OrderRectorNum { get; set; }

    /// <summary>
    /// 采购类型（需到货）
    /// </summary>
    [SugarColumn(ColumnName = "is_require_goods", ColumnDescription = "采购类型（需到货）", ColumnDataType = "boolean")]
    public bool IsRequireGoods { get; set; }

    /// <summary>
    /// 是否启用
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 创建时间
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 创建人
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 更新人
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    #region 列表/编辑展示用（非表列）

    /// <summary>
    /// IsIgnore makes SqlSugar leave this property out of inserts, updates, table creation and
    /// query mapping. It is therefore null after every load, and any value assigned to it is lost
    /// on save, so code that shows it has to fill it after querying.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? MaterialCode { get; set; }

    /// <summary>
    /// This property has no column, so its value lives only in memory. Reloading the row brings it
    /// back as null even if it was set before the row was saved.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? Model { get; set; }

    /// <summary>
    /// The table stores QtyMin and PackagingQty with no unit column of their own. This unmapped
    /// string is the only member named for a unit, and it is never saved, so the caller has to fill
    /// it each time.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? Unit { get; set; }

    /// <summary>
    /// No member of the class computes this label. It stays null unless the code that builds the
    /// list or edit view sets it.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? ItemTypeLabel { get; set; }

    /// <summary>
    /// This is separate from the stored IcitemId and IcitemName. Those two are written to the table
    /// and this string is not, and the class does nothing to keep the three consistent.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? Icitem { get; set; }

    /// <summary>
    /// This is likewise separate from the saved SupplierId, SupplierName and SupplierNumber. Only
    /// those three are saved, and changing this string changes none of them.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? Supplier { get; set; }

    #endregion
}
