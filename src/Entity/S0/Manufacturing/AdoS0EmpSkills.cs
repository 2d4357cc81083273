namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 人员技能关系表。
/// </summary>
[SugarTable("ado_s0_mfg_emp_skills", "人员技能关系表")]
public class AdoS0EmpSkills
{
    /// <summary>
    /// 人员技能主键。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员技能主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 人员编号。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员编号", Length = 100)]
    public string Employee { get; set; } = string.Empty;

    /// <summary>
    /// 人员内部 ID。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员内部 ID", Length = 100, IsNullable = true)]
    public string? EmployeeId { get; set; }

    /// <summary>
    /// 人员名称。
    /// </summary>
    [SugarColumn(ColumnDescription = "人员名称", Length = 100, IsNullable = true)]
    public string? EmployeeName { get; set; }

    /// <summary>
    /// 技能编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能编码", Length = 100)]
    public string SkillNo { get; set; } = string.Empty;

    /// <summary>
    /// 工作组。
    /// </summary>
    [SugarColumn(ColumnDescription = "工作组", Length = 100, IsNullable = true)]
    public string? Site { get; set; }

    /// <summary>
    /// 技能描述。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能描述", Length = 255, IsNullable = true)]
    public string? SkillDescription { get; set; }

    /// <summary>
    /// 技能等级。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能等级", Length = 50, IsNullable = true)]
    public string? SkillLevel { get; set; }

    /// <summary>
    /// 生产效率。
    /// </summary>
    [SugarColumn(ColumnDescription = "生产效率", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? EfficiencyCoefficient { get; set; }

    /// <summary>
    /// 技能日期。
    /// </summary>
    [SugarColumn(ColumnDescription = "技能日期", IsNullable = true)]
    public DateTime? DateSkill { get; set; }

    /// <summary>
    /// 创建人。
    /// </summary>
    [SugarColumn(ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人。
    /// </summary>
    [SugarColumn(ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
