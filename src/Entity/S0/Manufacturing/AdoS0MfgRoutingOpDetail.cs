/*
 * Maps the standard routing detail table, with one row per operation and work-center pair on a
 * route. Rows that share MaterialCode and RouteCode form one route, and SortNo holds the row
 * order. Most column descriptions keep the source field name in parentheses, and those names are
 * the only record here of how each property lines up with the source table. Three activity blocks
 * each store an activity, a quantity and a unit. They are followed by batch size, outsourcing,
 * supplier and lead-time data for the operation.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 标准工艺路线明细（工序行）— SQL: RoutingFactoryMaster
/// 一条路线 = MaterialCode（物料）+ RouteCode（路线版本）；同一路线下多行 OperationCode+WorkCenterCode 组合。
/// </summary>
[SugarTable("ado_s0_mfg_routing_op_detail", "S0 标准工艺路线明细")]
public class AdoS0MfgRoutingOpDetail
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// No index is declared, so nothing here stops two rows from repeating the same material,
    /// route, operation and work center.
    /// </summary>
    [SugarColumn(ColumnDescription = "工艺路线编码(Ufld11)", Length = 100)]
    public string RouteCode { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "工艺路线名称(Ufld12)", Length = 200)]
    public string RouteName { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "物料编码(RoutingCode)", Length = 100)]
    public string MaterialCode { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "工序编码(Op)", Length = 100)]
    public string OperationCode { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "工序名称(Descr)", Length = 200)]
    public string OperationDescription { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "工作中心编码(WorkCtr)", Length = 100)]
    public string WorkCenterCode { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "报工工序(MilestoneOp)", Length = 100, IsNullable = true)]
    public string? MilestoneOperation { get; set; }

    [SugarColumn(ColumnDescription = "自定义字段Ufld1", Length = 200, IsNullable = true)]
    public string? Ufld1 { get; set; }

    /// <summary>
    /// Property numbers do not follow the block numbers. Activity one is Ufld2 with quantity UDeci1
    /// and unit Ufld3, activity two is Ufld5/UDeci2/Ufld6, and activity three is
    /// Ufld8/UDeci3/Ufld9. Each block is preceded by a custom field: Ufld1, Ufld4 or Ufld7.
    /// </summary>
    [SugarColumn(ColumnDescription = "活动一(Ufld2)", Length = 200, IsNullable = true)]
    public string? Ufld2 { get; set; }

    /// <summary>
    /// Precision 18 and scale 5 give up to 13 integer digits and 5 decimals; all five UDeci columns
    /// use the same shape.
    /// </summary>
    [SugarColumn(ColumnDescription = "数量一(UDeci1)", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? UDeci1 { get; set; }

    [SugarColumn(ColumnDescription = "单位一(Ufld3)", Length = 50, IsNullable = true)]
    public string? Ufld3 { get; set; }

    [SugarColumn(ColumnDescription = "自定义字段Ufld4", Length = 200, IsNullable = true)]
    public string? Ufld4 { get; set; }

    [SugarColumn(ColumnDescription = "活动二(Ufld5)", Length = 200, IsNullable = true)]
    public string? Ufld5 { get; set; }

    [SugarColumn(ColumnDescription = "数量二(UDeci2)", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? UDeci2 { get; set; }

    [SugarColumn(ColumnDescription = "单位二(Ufld6)", Length = 50, IsNullable = true)]
    public string? Ufld6 { get; set; }

    [SugarColumn(ColumnDescription = "自定义字段Ufld7", Length = 200, IsNullable = true)]
    public string? Ufld7 { get; set; }

    [SugarColumn(ColumnDescription = "活动三(Ufld8)", Length = 200, IsNullable = true)]
    public string? Ufld8 { get; set; }

    [SugarColumn(ColumnDescription = "数量三(UDeci3)", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? UDeci3 { get; set; }

    [SugarColumn(ColumnDescription = "单位三(Ufld9)", Length = 50, IsNullable = true)]
    public string? Ufld9 { get; set; }

    [SugarColumn(ColumnDescription = "基本批量(UDeci4)", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? UDeci4 { get; set; }

    /// <summary>
    /// Operation outsourcing is kept in a decimal column, like the other UDeci fields, so callers
    /// read it as a number, not a boolean.
    /// </summary>
    [SugarColumn(ColumnDescription = "工序委外(UDeci5)", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? UDeci5 { get; set; }

    [SugarColumn(ColumnDescription = "供应商代码(Supp)", Length = 100, IsNullable = true)]
    public string? SupplierCode { get; set; }

    /// <summary>
    /// Holds the source SetupTime field under a different property name. Because it is a
    /// non-nullable int, an unset lead time is stored as 0.
    /// </summary>
    [SugarColumn(ColumnDescription = "委外提前期(SetupTime)")]
    public int OutsourcedLeadTime { get; set; }

    [SugarColumn(ColumnDescription = "行排序")]
    public int SortNo { get; set; }

    [SugarColumn(ColumnDescription = "是否确认(IsConfirm)", ColumnDataType = "boolean")]
    public bool IsConfirm { get; set; }

    [SugarColumn(ColumnDescription = "批注索引(CommentIndex)", IsNullable = true)]
    public int? CommentIndex { get; set; }

    /// <summary>
    /// Named IsEnabled here but described as IsActive after the source; new objects start enabled.
    /// </summary>
    [SugarColumn(ColumnDescription = "启用(IsActive)", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [SugarColumn(ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
