using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 产线岗位技能明细。
/// </summary>
[SugarTable("ado_s0_mfg_line_skill_detail", "产线岗位技能明细")]
public class AdoS0LineSkillDetail
{
    /// <summary>
    /// 明细主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "明细主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 产线岗位主表ID。
    /// </summary>
    [SugarColumn(ColumnName = "line_skill_master_id", ColumnDescription = "产线岗位主表ID", ColumnDataType = "bigint")]
    public long LineSkillMasterId { get; set; }

    /// <summary>
    /// 人员技能主数据ID。
    /// </summary>
    [SugarColumn(ColumnName = "person_skill_id", ColumnDescription = "人员技能主数据ID", ColumnDataType = "bigint")]
    public long PersonSkillId { get; set; }

    /// <summary>
    /// 要求等级。
    /// </summary>
    [SugarColumn(ColumnName = "required_level", ColumnDescription = "要求等级", Length = 50, IsNullable = true)]
    public string? RequiredLevel { get; set; }

    /// <summary>
    /// 生效日期。
    /// </summary>
    [SugarColumn(ColumnName = "effective_date", ColumnDescription = "生效日期", IsNullable = true)]
    public DateTime? EffectiveDate { get; set; }

    /// <summary>
    /// 备注。
    /// </summary>
    [SugarColumn(ColumnName = "remark", ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// 启用。
    /// </summary>
    [SugarColumn(ColumnName = "is_enabled", ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;
}
