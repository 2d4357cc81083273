using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 人员技能分配。
/// </summary>
[SugarTable("ado_s0_mfg_person_skill_assignment", "S0 人员技能分配")]
public class AdoS0MfgPersonSkillAssignment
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
    /// 人员编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员编码", Length = 100)]
    public string PersonCode { get; set; } = string.Empty;

    /// <summary>
    /// 工作组。
    /// </summary>
    [SugarColumn(ColumnDescription = "工作组", Length = 100, IsNullable = true)]
    public string? WorkGroup { get; set; }

    /// <summary>
    /// 技能。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能", ColumnDataType = "bigint")]
    public long SkillId { get; set; }

    /// <summary>
    /// 技能等级。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能等级")]
    public int SkillLevel { get; set; }

    /// <summary>
    /// 生产效率。
    /// </summary>
    [SugarColumn(ColumnDescription = "生产效率", Length = 18, DecimalDigits = 5)]
    public decimal ProductionEfficiency { get; set; } = 1m;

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
