using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 人员技能主数据。
/// </summary>
[SugarTable("ado_s0_mfg_person_skill", "S0 人员技能主数据")]
[SugarIndex("uk_ado_s0_mfg_ps_code", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(Code), OrderByType.Asc, true)]
public class AdoS0MfgPersonSkill
{
    /// <summary>
    /// 主键。
    /// </summary>
    [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 公司。
    /// </summary>
    [SugarColumn(ColumnDescription = "公司", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 工厂。
    /// </summary>
    [SugarColumn(ColumnDescription = "工厂", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "编码", Length = 100)]
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// 名称。
    /// </summary>
    [SugarColumn(ColumnDescription = "名称", Length = 200)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 技能等级。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能等级", Length = 50, IsNullable = true)]
    public string? SkillLevel { get; set; }

    /// <summary>
    /// 启用。
    /// </summary>
    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// 备注。
    /// </summary>
    [SugarColumn(ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间")]
    public DateTime CreatedAt { get; set; } = DateTime.Now;

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdatedAt { get; set; }
}
