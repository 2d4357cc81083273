namespace Admin.NET.Plugin.DradaVo.Entity.S0.Sales;

/// <summary>
/// 物料主数据（复刻 ItemMaster）。
/// </summary>
[SugarTable("ado_s0_sales_item_master", "物料主数据（复刻 ItemMaster）")]
[SugarIndex("uk_ado_s0_sales_item_master_factory_item", nameof(FactoryRefId), OrderByType.Asc, nameof(ItemNum), OrderByType.Asc, IsUnique = true)]
public class AdoS0ItemMaster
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
    /// 物料编码。
    /// </summary>
    [SugarColumn(ColumnName = "item_num", ColumnDescription = "物料编码", Length = 100)]
    public string ItemNum { get; set; } = string.Empty;

    /// <summary>
    /// 物料名称。
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "物料名称", Length = 200)]
    public string Descr { get; set; } = string.Empty;

    /// <summary>
    /// 规格型号。
    /// </summary>
    [SugarColumn(ColumnName = "descr1", ColumnDescription = "规格型号", Length = 200, IsNullable = true)]
    public string? Descr1 { get; set; }

    /// <summary>
    /// 语种。
    /// </summary>
    [SugarColumn(ColumnName = "pkg_code", ColumnDescription = "语种", Length = 50, IsNullable = true)]
    public string? PkgCode { get; set; }

    /// <summary>
    /// 单位。
    /// </summary>
    [SugarColumn(ColumnName = "um", ColumnDescription = "单位", Length = 50, IsNullable = true)]
    public string? UM { get; set; }

    /// <summary>
    /// P/L件。
    /// </summary>
    [SugarColumn(ColumnName = "pur_mfg", ColumnDescription = "P/L件", Length = 100, IsNullable = true)]
    public string? PurMfg { get; set; }

    /// <summary>
    /// 图号。
    /// </summary>
    [SugarColumn(ColumnName = "drawing", ColumnDescription = "图号", Length = 100, IsNullable = true)]
    public string? Drawing { get; set; }

    /// <summary>
    /// 物料类型。
    /// </summary>
    [SugarColumn(ColumnName = "item_type", ColumnDescription = "物料类型", Length = 100, IsNullable = true)]
    public string? ItemType { get; set; }

    /// <summary>
    /// 默认库位。
    /// </summary>
    [SugarColumn(ColumnName = "location", ColumnDescription = "默认库位", Length = 100, IsNullable = true)]
    public string? Location { get; set; }

    /// <summary>
    /// 默认货架。
    /// </summary>
    [SugarColumn(ColumnName = "default_shelf", ColumnDescription = "默认货架", Length = 100, IsNullable = true)]
    public string? DefaultShelf { get; set; }

    /// <summary>
    /// 关键物料。
    /// </summary>
    [SugarColumn(ColumnName = "key_item", ColumnDescription = "关键物料", ColumnDataType = "boolean")]
    public bool KeyItem { get; set; }

    /// <summary>
    /// 状态。
    /// </summary>
    [SugarColumn(ColumnName = "status", ColumnDescription = "状态", Length = 50)]
    public string Status { get; set; } = "normal";

    /// <summary>
    /// 净重。
    /// </summary>
    [SugarColumn(ColumnName = "net_weight", ColumnDescription = "净重", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? NetWeight { get; set; }

    /// <summary>
    /// 净重单位。
    /// </summary>
    [SugarColumn(ColumnName = "net_weight_um", ColumnDescription = "净重单位", Length = 50, IsNullable = true)]
    public string? NetWeightUM { get; set; }

    /// <summary>
    /// 检验。
    /// </summary>
    [SugarColumn(ColumnName = "inspect", ColumnDescription = "检验", ColumnDataType = "boolean")]
    public bool Inspect { get; set; }

    /// <summary>
    /// 供应提前期。
    /// </summary>
    [SugarColumn(ColumnName = "pur_lt", ColumnDescription = "供应提前期", IsNullable = true)]
    public int? PurLT { get; set; }

    /// <summary>
    /// 检验天数。
    /// </summary>
    [SugarColumn(ColumnName = "ins_lt", ColumnDescription = "检验天数", IsNullable = true)]
    public int? InsLT { get; set; }

    /// <summary>
    /// 备料提前期。
    /// </summary>
    [SugarColumn(ColumnName = "mfg_lt", ColumnDescription = "备料提前期", IsNullable = true)]
    public int? MfgLT { get; set; }

    /// <summary>
    /// 长度。
    /// </summary>
    [SugarColumn(ColumnName = "length", ColumnDescription = "长度", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? Length { get; set; }

    /// <summary>
    /// 尺寸。
    /// </summary>
    [SugarColumn(ColumnName = "size", ColumnDescription = "尺寸", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? Size { get; set; }

    /// <summary>
    /// 尺寸单位。
    /// </summary>
    [SugarColumn(ColumnName = "size_um", ColumnDescription = "尺寸单位", Length = 50, IsNullable = true)]
    public string? SizeUM { get; set; }

    /// <summary>
    /// 是否前处理。
    /// </summary>
    [SugarColumn(ColumnName = "issue_policy", ColumnDescription = "是否前处理", ColumnDataType = "boolean")]
    public bool IssuePolicy { get; set; }

    /// <summary>
    /// 备料提前期(天)。
    /// </summary>
    [SugarColumn(ColumnName = "mfgmttr", ColumnDescription = "备料提前期(天)", IsNullable = true)]
    public int? MfgMttr { get; set; }

    /// <summary>
    /// 库存类型。
    /// </summary>
    [SugarColumn(ColumnName = "location_type", ColumnDescription = "库存类型", Length = 50, IsNullable = true)]
    public string? LocationType { get; set; }

    /// <summary>
    /// 商品代码。
    /// </summary>
    [SugarColumn(ColumnName = "commodity_code", ColumnDescription = "商品代码", Length = 100, IsNullable = true)]
    public string? CommodityCode { get; set; }

    /// <summary>
    /// 版本。
    /// </summary>
    [SugarColumn(ColumnName = "rev", ColumnDescription = "版本", Length = 50, IsNullable = true)]
    public string? Rev { get; set; }

    /// <summary>
    /// 最大订单。
    /// </summary>
    [SugarColumn(ColumnName = "max_ord", ColumnDescription = "最大订单", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? MaxOrd { get; set; }

    /// <summary>
    /// 最小订单。
    /// </summary>
    [SugarColumn(ColumnName = "min_ord", ColumnDescription = "最小订单", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? MinOrd { get; set; }

    /// <summary>
    /// 订单倍数。
    /// </summary>
    [SugarColumn(ColumnName = "ord_mult", ColumnDescription = "订单倍数", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? OrdMult { get; set; }

    /// <summary>
    /// 起订量。
    /// </summary>
    [SugarColumn(ColumnName = "min_ord_sales", ColumnDescription = "起订量", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? MinOrdSales { get; set; }

    /// <summary>
    /// 自动批次号。
    /// </summary>
    [SugarColumn(ColumnName = "auto_lot_nums", ColumnDescription = "自动批次号", ColumnDataType = "boolean")]
    public bool AutoLotNums { get; set; }

    /// <summary>
    /// 是否打标。
    /// </summary>
    [SugarColumn(ColumnName = "install", ColumnDescription = "是否打标", ColumnDataType = "boolean")]
    public bool Install { get; set; }

    /// <summary>
    /// 安全库存。
    /// </summary>
    [SugarColumn(ColumnName = "safety_stk", ColumnDescription = "安全库存", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? SafetyStk { get; set; }

    /// <summary>
    /// 保质期(天)。
    /// </summary>
    [SugarColumn(ColumnName = "days_between_pm", ColumnDescription = "保质期(天)", IsNullable = true)]
    public int? DaysBetweenPM { get; set; }

    /// <summary>
    /// 过期预警天数。
    /// </summary>
    [SugarColumn(ColumnName = "expire_alarm_day", ColumnDescription = "过期预警天数", IsNullable = true)]
    public int? ExpireAlarmDay { get; set; }

    /// <summary>
    /// 存货周转率。
    /// </summary>
    [SugarColumn(ColumnName = "stock_turn_over", ColumnDescription = "存货周转率", ColumnDataType = "decimal(18,5)", IsNullable = true)]
    public decimal? StockTurnOver { get; set; }

    /// <summary>
    /// 批次先进先出提醒。
    /// </summary>
    [SugarColumn(ColumnName = "lot_serial_control", ColumnDescription = "批次先进先出提醒", ColumnDataType = "boolean")]
    public bool LotSerialControl { get; set; }

    /// <summary>
    /// 批次先进先出强控。
    /// </summary>
    [SugarColumn(ColumnName = "allocate_single_lot", ColumnDescription = "批次先进先出强控", ColumnDataType = "boolean")]
    public bool AllocateSingleLot { get; set; }

    /// <summary>
    /// 计划员。
    /// </summary>
    [SugarColumn(ColumnName = "planner", ColumnDescription = "计划员", Length = 100, IsNullable = true)]
    public string? Planner { get; set; }

    /// <summary>
    /// 按需发料。
    /// </summary>
    [SugarColumn(ColumnName = "trace_detail", ColumnDescription = "按需发料", ColumnDataType = "boolean")]
    public bool TraceDetail { get; set; }

    /// <summary>
    /// 是否主材。
    /// </summary>
    [SugarColumn(ColumnName = "is_main_mas", ColumnDescription = "是否主材", ColumnDataType = "boolean")]
    public bool IsMainMas { get; set; }

    /// <summary>
    /// 备注。
    /// </summary>
    [SugarColumn(ColumnName = "remark", ColumnDescription = "备注", Length = 1000, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// 特殊采购类型。
    /// </summary>
    [SugarColumn(ColumnName = "emt_type", ColumnDescription = "特殊采购类型", Length = 50, IsNullable = true)]
    public string? EMTType { get; set; }

    /// <summary>
    /// 物料属性。
    /// </summary>
    [SugarColumn(ColumnName = "owner_application", ColumnDescription = "物料属性", Length = 100, IsNullable = true)]
    public string? OwnerApplication { get; set; }

    /// <summary>
    /// BOM设计周期(天)。
    /// </summary>
    [SugarColumn(ColumnName = "bom_design", ColumnDescription = "BOM设计周期(天)", IsNullable = true)]
    public int? BOMDesign { get; set; }

    /// <summary>
    /// 工艺设计周期(天)。
    /// </summary>
    [SugarColumn(ColumnName = "routing_des", ColumnDescription = "工艺设计周期(天)", IsNullable = true)]
    public int? RoutingDes { get; set; }

    /// <summary>
    /// 是否生效。
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否生效", ColumnDataType = "boolean")]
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

    /// <summary>
    /// 默认库位描述（关联查询列，非表字段）。
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? LocationDescr { get; set; }
}
