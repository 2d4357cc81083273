/*
 * Maps the header table of preprocess (batching) elements. Its parameter lines are the rows that
 * carry this header's Id in PreprocessElementId. Code is unique within each company and factory.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 前处理（配料）要素头 — 参照 Elements Param 模块 PreprocessElement
/// </summary>
[SugarTable("ado_s0_mfg_preprocess_element", "S0 前处理要素头")]
[SugarIndex("uk_ado_s0_mfg_ppe_code", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(Code), OrderByType.Asc, false, IsUnique = true)]
public class AdoS0MfgPreprocessElement
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// Non-nullable and part of the unique key with CompanyRefId and FactoryRefId, so the database
    /// rejects a second header with the same code in the same factory.
    /// </summary>
    [SugarColumn(ColumnDescription = "编码", Length = 100)]
    public string Code { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "名称", Length = 200)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// Optional here, while material-process element rows require both a material and an operation,
    /// so a header may exist before it is tied to either.
    /// </summary>
    [SugarColumn(ColumnDescription = "物料", ColumnDataType = "bigint", IsNullable = true)]
    public long? MaterialId { get; set; }

    [SugarColumn(ColumnDescription = "工序", ColumnDataType = "bigint", IsNullable = true)]
    public long? OperationId { get; set; }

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
