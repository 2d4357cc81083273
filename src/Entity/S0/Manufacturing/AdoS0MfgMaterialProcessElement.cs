/*
 * Maps element rows for each material and operation. Each row binds a material and an operation,
 * and optionally a production line, to one element parameter, with the value used there and a
 * key-element flag. No index is declared, so nothing at this level stops two rows for the same
 * material, operation and parameter.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 物料工序要素实例 — 参照 Elements Param 模块 MaterialProcessElement
/// </summary>
[SugarTable("ado_s0_mfg_material_process_element", "S0 物料工艺要素")]
public class AdoS0MfgMaterialProcessElement
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnDescription = "物料", ColumnDataType = "bigint")]
    public long MaterialId { get; set; }

    [SugarColumn(ColumnDescription = "工序", ColumnDataType = "bigint")]
    public long OperationId { get; set; }

    /// <summary>
    /// Nullable, unlike MaterialId and OperationId, so a row can apply to the operation without
    /// naming a line.
    /// </summary>
    [SugarColumn(ColumnDescription = "产线", ColumnDataType = "bigint", IsNullable = true)]
    public long? ProductionLineId { get; set; }

    [SugarColumn(ColumnDescription = "要素类型", Length = 50, IsNullable = true)]
    public string? ElementType { get; set; }

    [SugarColumn(ColumnDescription = "要素编码", Length = 100, IsNullable = true)]
    public string? ElementCode { get; set; }

    [SugarColumn(ColumnDescription = "要素名称", Length = 200, IsNullable = true)]
    public string? ElementName { get; set; }

    /// <summary>
    /// A plain bigint with no foreign key declared here, so the link to a parameter row is kept
    /// only by the code that writes it.
    /// </summary>
    [SugarColumn(ColumnDescription = "要素参数", ColumnDataType = "bigint")]
    public long ElementParamId { get; set; }

    /// <summary>
    /// Allows 500 characters, more than the 200 allowed for the parameter table's StdValue.
    /// </summary>
    [SugarColumn(ColumnDescription = "参数值", Length = 500, IsNullable = true)]
    public string? ParamValue { get; set; }

    [SugarColumn(ColumnDescription = "关键要素", ColumnDataType = "boolean")]
    public bool IsKeyElement { get; set; }

    [SugarColumn(ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
