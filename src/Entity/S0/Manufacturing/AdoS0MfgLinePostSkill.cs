using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 线体岗位技能。
/// </summary>
[SugarTable("ado_s0_mfg_line_post_skill", "S0 线体岗位技能")]
public class AdoS0MfgLinePostSkill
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
    /// 岗位。
    /// </summary>
    [SugarColumn(ColumnDescription = "岗位", ColumnDataType = "bigint")]
    public long LinePostId { get; set; }

    /// <summary>
    /// 人员技能。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员技能", ColumnDataType = "bigint")]
    public long PersonSkillId { get; set; }

    /// <summary>
    /// 要求等级。
    /// </summary>
    [SugarColumn(ColumnDescription = "要求等级", Length = 50, IsNullable = true)]
    public string? RequiredLevel { get; set; }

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
    /// 生效日期。
    /// </summary>
    [SugarColumn(ColumnDescription = "生效日期", IsNullable = true)]
    public DateTime? EffectiveDate { get; set; }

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
