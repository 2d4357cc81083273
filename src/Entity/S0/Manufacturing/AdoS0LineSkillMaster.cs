using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 产线岗位主表。
/// </summary>
[SugarTable("ado_s0_mfg_line_skill_master", "产线岗位主表")]
[SugarIndex("uk_ado_s0_mfg_lsm_domain_job", nameof(Domain), OrderByType.Asc, nameof(JOBNo), OrderByType.Asc, true)]
public class AdoS0LineSkillMaster
{
    /// <summary>
    /// 产线岗位主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "产线岗位主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 生产线编码。
    /// </summary>
    [SugarColumn(ColumnName = "prod_line", ColumnDescription = "生产线编码", Length = 100)]
    public string ProdLine { get; set; } = string.Empty;

    /// <summary>
    /// 岗位编码。
    /// </summary>
    [SugarColumn(ColumnName = "job_no", ColumnDescription = "岗位编码", Length = 100)]
    public string JOBNo { get; set; } = string.Empty;

    /// <summary>
    /// 岗位描述。
    /// </summary>
    [SugarColumn(ColumnName = "job_descr", ColumnDescription = "岗位描述", Length = 255, IsNullable = true)]
    public string? JOBDescr { get; set; }

    /// <summary>
    /// 创建人。
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间。
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人。
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间。
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
