using Admin.NET.Plugin.DradaVo.Entity;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 工作中心主数据
/// </summary>
[SugarTable("ado_s0_mfg_work_ctr_master", "工作中心主数据表")]
[SugarIndex("uk_ado_s0_mfg_wcm_domain_ctr", nameof(Domain), OrderByType.Asc, nameof(WorkCtr), OrderByType.Asc, true)]
public class AdoS0WorkCtrMaster
{
    /// <summary>
    /// 工作中心主键ID
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "工作中心主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工作中心编码
    /// </summary>
    [SugarColumn(ColumnName = "work_ctr", ColumnDescription = "工作中心编码", Length = 100)]
    public string WorkCtr { get; set; } = string.Empty;

    /// <summary>
    /// 工作中心描述
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "工作中心描述", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// 所属部门编码
    /// </summary>
    [SugarColumn(ColumnName = "department", ColumnDescription = "所属部门编码", Length = 100, IsNullable = true)]
    public string? Department { get; set; }

    /// <summary>
    /// 状态
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "状态", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 创建人
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
