using Admin.NET.Plugin.DradaVo.Entity;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 标准工序主数据（ado_s0_mfg_std_op_master）
/// </summary>
[SugarTable("ado_s0_mfg_std_op_master", "标准工序主数据表")]
[SugarIndex("uk_ado_s0_std_op_master_scope_name", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(StdOp), OrderByType.Asc, true)]
public class AdoS0StdOpMaster
{
    /// <summary>
    /// 标准工序主键ID
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "标准工序主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 公司ID
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 工厂ID
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 标准工序名称
    /// </summary>
    [SugarColumn(ColumnName = "std_op", ColumnDescription = "标准工序名称", Length = 100)]
    public string StdOp { get; set; } = string.Empty;

    /// <summary>
    /// 是否关键工序
    /// </summary>
    [SugarColumn(ColumnName = "milestone_op", ColumnDescription = "是否关键工序", Length = 20, IsNullable = true)]
    public string? MilestoneOp { get; set; }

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
