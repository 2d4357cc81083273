/*
 * Maps the optional operations used by a standard BOM line: one row per operation number, with a
 * sort order.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 标准 BOM 使用工序（可选），关联标准 BOM 行。
/// 复刻 Product Structure 模块 ProductStructureOp 业务含义。
/// </summary>
[SugarTable("ado_s0_mfg_product_structure_op", "标准BOM行工序（复刻 ProductStructureOp）")]
[SugarIndex("ix_ado_s0_pso_factory_pc", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(ParentMaterialId), OrderByType.Asc, nameof(ComponentMaterialId), OrderByType.Asc, false)]
public class AdoS0ProductStructureOp
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnDescription = "标准BOM行", ColumnDataType = "bigint")]
    public long ProductStructureMasterId { get; set; }

    /// <summary>
    /// The parent and component are copies of the values on the referenced BOM line, and the index
    /// is built on them. If the line's materials change, these copies must be changed to match.
    /// </summary>
    [SugarColumn(ColumnDescription = "父项物料", ColumnDataType = "bigint")]
    public long ParentMaterialId { get; set; }

    [SugarColumn(ColumnDescription = "子项物料", ColumnDataType = "bigint")]
    public long ComponentMaterialId { get; set; }

    [SugarColumn(ColumnDescription = "工序号")]
    public int Op { get; set; }

    [SugarColumn(ColumnDescription = "排序")]
    public int SortNo { get; set; }

    /// <summary>
    /// Unlike the BOM line, this table has no enabled flag and no update-time column.
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;
}
