using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 生产线物料维护表（与 SQL prod_line_detail 等价）
/// </summary>
[SugarTable("ado_s0_mfg_prod_line_detail", "生产线物料维护表")]
public class AdoS0ProdLineDetail
{
    /// <summary>
    /// 业务主键
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "生产线物料主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 物料编码
    /// </summary>
    [SugarColumn(ColumnName = "part", ColumnDescription = "物料编码", Length = 100)]
    public string Part { get; set; } = string.Empty;

    /// <summary>
    /// 工序编码
    /// </summary>
    [SugarColumn(ColumnName = "op", ColumnDescription = "工序编码", Length = 100, IsNullable = true)]
    public string? Op { get; set; }

    /// <summary>
    /// 工作中心编码
    /// </summary>
    [SugarColumn(ColumnName = "site", ColumnDescription = "工作中心编码", Length = 100, IsNullable = true)]
    public string? Site { get; set; }

    /// <summary>
    /// 设备/生产线编码
    /// </summary>
    [SugarColumn(ColumnName = "line", ColumnDescription = "设备/生产线编码", Length = 100, IsNullable = true)]
    public string? Line { get; set; }

    /// <summary>
    /// 单位标准产能（小时）
    /// </summary>
    [SugarColumn(ColumnName = "rate", ColumnDescription = "单位标准产能(小时)", Length = 18, DecimalDigits = 6, IsNullable = true)]
    public decimal? Rate { get; set; }

    /// <summary>
    /// 换模时间（小时）
    /// </summary>
    [SugarColumn(ColumnName = "setup_time", ColumnDescription = "换模时间(小时)", Length = 18, DecimalDigits = 6, IsNullable = true)]
    public decimal? SetupTime { get; set; }

    /// <summary>
    /// 员工技能编码
    /// </summary>
    [SugarColumn(ColumnName = "skill_no", ColumnDescription = "员工技能编码", Length = 100, IsNullable = true)]
    public string? SkillNo { get; set; }

    /// <summary>
    /// 厂内设备类型编码
    /// </summary>
    [SugarColumn(ColumnName = "internal_equipment_type_code", ColumnDescription = "厂内设备类型编码", Length = 100, IsNullable = true)]
    public string? InternalEquipmentTypeCode { get; set; }

    /// <summary>
    /// 模具类型编码
    /// </summary>
    [SugarColumn(ColumnName = "mold_type_code", ColumnDescription = "模具类型编码", Length = 100, IsNullable = true)]
    public string? MoldTypeCode { get; set; }

    /// <summary>
    /// 标准人数
    /// </summary>
    [SugarColumn(ColumnName = "standard_staff_count", ColumnDescription = "标准人数", IsNullable = true)]
    public int? StandardStaffCount { get; set; }

    /// <summary>
    /// 起始标记/顺序（与 SQL 一致）
    /// </summary>
    [SugarColumn(ColumnName = "start", ColumnDescription = "起始标记/顺序", IsNullable = true)]
    public int? Start { get; set; }

    /// <summary>
    /// 是否启用
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 是否确认
    /// </summary>
    [SugarColumn(ColumnName = "is_confirm", ColumnDescription = "是否确认", ColumnDataType = "boolean")]
    public bool IsConfirm { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 审计字段：创建人
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 审计字段：创建时间
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 审计字段：更新人
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 审计字段：更新时间
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
