/*
 * Maps standard BOM lines, each linking a parent material to one component with quantity, unit,
 * scrap and validity dates. A multi-level structure is built from rows whose component is itself
 * the parent in other rows. The non-unique index on company, factory and parent serves the step of
 * fetching a parent's direct components. For A→B→C, rows with parent A return B, and rows with
 * parent B then return C.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 标准 BOM 行（父件→子件），多级在同一表 ParentMaterialId 链式表达；
/// 复刻 Product Structure 模块 ProductStructureMaster 业务含义。
/// </summary>
[SugarTable("ado_s0_mfg_product_structure_master", "标准BOM行维护（复刻 ProductStructureMaster）")]
[SugarIndex("ix_ado_s0_psm_factory_parent", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(ParentMaterialId), OrderByType.Asc, false)]
public class AdoS0ProductStructureMaster
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnDescription = "父项物料", ColumnDataType = "bigint")]
    public long ParentMaterialId { get; set; }

    [SugarColumn(ColumnDescription = "子项物料", ColumnDataType = "bigint")]
    public long ComponentMaterialId { get; set; }

    /// <summary>
    /// Defaults to 1 with precision 18 and scale 5, so a line saved without a quantity stores 1.
    /// </summary>
    [SugarColumn(ColumnDescription = "标准用量", Length = 18, DecimalDigits = 5)]
    public decimal Qty { get; set; } = 1m;

    [SugarColumn(ColumnDescription = "单位", Length = 50, IsNullable = true)]
    public string? UM { get; set; }

    /// <summary>
    /// The scrap rate and the fixed loss quantity below are both non-nullable and default to 0, so
    /// a line with no loss data stores zeros rather than nulls.
    /// </summary>
    [SugarColumn(ColumnDescription = "损耗率", Length = 18, DecimalDigits = 5)]
    public decimal Scrap { get; set; }

    [SugarColumn(ColumnDescription = "固定损耗量", Length = 18, DecimalDigits = 5)]
    public decimal QtyConsumed { get; set; }

    [SugarColumn(ColumnDescription = "行工序号", IsNullable = true)]
    public int? LineOp { get; set; }

    [SugarColumn(ColumnDescription = "参考", Length = 200, IsNullable = true)]
    public string? Refs { get; set; }

    [SugarColumn(ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// Both validity dates are nullable, so a line may have an open start, an open end, or neither.
    /// </summary>
    [SugarColumn(ColumnDescription = "生效开始", IsNullable = true)]
    public DateTime? StartEff { get; set; }

    [SugarColumn(ColumnDescription = "生效结束", IsNullable = true)]
    public DateTime? EndEff { get; set; }

    [SugarColumn(ColumnDescription = "结构类型", Length = 10, IsNullable = true)]
    public string? StructureType { get; set; }

    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
