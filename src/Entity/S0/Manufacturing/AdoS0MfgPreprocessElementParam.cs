/*
 * Maps the parameter lines under a preprocess element header: one row per element parameter, with
 * its value and display order.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 前处理要素子表 — 参照 Elements Param 模块 PreprocessElementParam
/// </summary>
[SugarTable("ado_s0_mfg_preprocess_element_param", "S0 前处理要素参数行")]
public class AdoS0MfgPreprocessElementParam
{
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// Holds the header's Id. No unique index covers this column together with ElementParamId, so
    /// the same parameter may be listed twice under one header.
    /// </summary>
    [SugarColumn(ColumnDescription = "前处理要素", ColumnDataType = "bigint")]
    public long PreprocessElementId { get; set; }

    [SugarColumn(ColumnDescription = "要素参数", ColumnDataType = "bigint")]
    public long ElementParamId { get; set; }

    [SugarColumn(ColumnDescription = "参数值", Length = 500, IsNullable = true)]
    public string? ParamValue { get; set; }

    /// <summary>
    /// A non-nullable int, so lines saved without an explicit order all store 0, and their order
    /// among themselves then depends on the query.
    /// </summary>
    [SugarColumn(ColumnDescription = "排序")]
    public int SortNo { get; set; }

    [SugarColumn(ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
