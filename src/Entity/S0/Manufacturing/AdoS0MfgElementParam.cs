/*
 * Defines the element-parameter master table, mapped through SqlSugar. Each row names a parameter
 * for one company and factory, with its value type, unit, standard value, numeric limits and enum
 * options. The unique index covers CompanyRefId, FactoryRefId, ElementCategory and Code, so one
 * code can appear once in each category of a factory.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 要素参数 — 参照 Elements Param 模块 ElementParam
/// </summary>
[SugarTable("ado_s0_mfg_element_param", "S0 生产要素参数")]
[SugarIndex("uk_ado_s0_mfg_ep_code", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(ElementCategory), OrderByType.Asc, nameof(Code), OrderByType.Asc, false, IsUnique = true)]
public class AdoS0MfgElementParam
{
    /// <summary>
    /// Identity column: the database assigns the value on insert, so a new object holds 0 until it
    /// is saved.
    /// </summary>
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnDescription = "参数编码", Length = 100)]
    public string Code { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "参数名称", Length = 200)]
    public string Name { get; set; } = string.Empty;

    [SugarColumn(ColumnDescription = "要素编码", Length = 100, IsNullable = true)]
    public string? ElementCode { get; set; }

    [SugarColumn(ColumnDescription = "要素名称", Length = 200, IsNullable = true)]
    public string? ElementName { get; set; }

    /// <summary>
    /// Part of the unique key. Whether two rows with a null category and the same Code collide
    /// depends on how the database treats nulls in unique indexes.
    /// </summary>
    [SugarColumn(ColumnDescription = "要素分类", Length = 50, IsNullable = true)]
    public string? ElementCategory { get; set; }

    [SugarColumn(ColumnDescription = "值类型", Length = 50, IsNullable = true)]
    public string? ParamType { get; set; }

    [SugarColumn(ColumnDescription = "单位", Length = 50, IsNullable = true)]
    public string? Unit { get; set; }

    /// <summary>
    /// Stored as text, so this table does not compare it with the decimal limits below.
    /// </summary>
    [SugarColumn(ColumnDescription = "标准值", Length = 200, IsNullable = true)]
    public string? StdValue { get; set; }

    /// <summary>
    /// Precision 18 and scale 6 leave 12 digits before the point; 123456789012.123456 is as wide as
    /// a value can be.
    /// </summary>
    [SugarColumn(ColumnDescription = "上限", Length = 18, DecimalDigits = 6, IsNullable = true)]
    public decimal? UpperLimit { get; set; }

    [SugarColumn(ColumnDescription = "下限", Length = 18, DecimalDigits = 6, IsNullable = true)]
    public decimal? LowerLimit { get; set; }

    [SugarColumn(ColumnDescription = "枚举选项", Length = 2000, IsNullable = true)]
    public string? EnumOptions { get; set; }

    [SugarColumn(ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// Set from the local clock when the object is constructed, not when the row is written.
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
