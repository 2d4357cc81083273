/*
 * Maps one material task-assignment row to ado_s0_wh_task_assignment through SqlSugar. It records
 * the raise date, applicant, material, quantity, batch, source and target locations, required
 * time, handler, remark and status. No unique index is declared, so only the identity key rec_id
 * tells rows apart, and repeated tasks are allowed. The status is a free string of up to 50
 * characters, and the class enforces no set of values or transitions. The two location fields are
 * 100-character strings, the same length as the location code in AdoS0LocationMaster, but no key
 * links them. Sl has no ColumnDataType, so its database precision comes from SqlSugar's default
 * decimal mapping rather than the decimal(18,4) used in the supply tables.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;

/// <summary>
/// 物料状态任务指派（复刻 wms_rwzp）
/// </summary>
[SugarTable("ado_s0_wh_task_assignment", "物料状态任务指派（复刻 wms_rwzp）")]
public class AdoS0TaskAssignment
{
    /// <summary>
    /// 主键
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 关联公司 ID
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 关联工厂 ID
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// 提出日期
    /// </summary>
    [SugarColumn(ColumnName = "tcrq", ColumnDescription = "提出日期", IsNullable = true)]
    public DateTime? Tcrq { get; set; }

    /// <summary>
    /// 申请人
    /// </summary>
    [SugarColumn(ColumnName = "sqr", ColumnDescription = "申请人", Length = 100, IsNullable = true)]
    public string? Sqr { get; set; }

    /// <summary>
    /// 任务类型
    /// </summary>
    [SugarColumn(ColumnName = "rwlx", ColumnDescription = "任务类型", Length = 50, IsNullable = true)]
    public string? Rwlx { get; set; }

    /// <summary>
    /// 物料编码
    /// </summary>
    [SugarColumn(ColumnName = "wlbm", ColumnDescription = "物料编码", Length = 100, IsNullable = true)]
    public string? Wlbm { get; set; }

    /// <summary>
    /// 数量
    /// </summary>
    [SugarColumn(ColumnName = "sl", ColumnDescription = "数量", IsNullable = true)]
    public decimal? Sl { get; set; }

    /// <summary>
    /// 批次
    /// </summary>
    [SugarColumn(ColumnName = "rqpc", ColumnDescription = "批次", Length = 100, IsNullable = true)]
    public string? Rqpc { get; set; }

    /// <summary>
    /// 原始库位
    /// </summary>
    [SugarColumn(ColumnName = "yskw", ColumnDescription = "原始库位", Length = 100, IsNullable = true)]
    public string? Yskw { get; set; }

    /// <summary>
    /// 目的库位
    /// </summary>
    [SugarColumn(ColumnName = "mdkw", ColumnDescription = "目的库位", Length = 100, IsNullable = true)]
    public string? Mdkw { get; set; }

    /// <summary>
    /// 需求时间
    /// </summary>
    [SugarColumn(ColumnName = "xqsj", ColumnDescription = "需求时间", IsNullable = true)]
    public DateTime? Xqsj { get; set; }

    /// <summary>
    /// 处理人
    /// </summary>
    [SugarColumn(ColumnName = "clr", ColumnDescription = "处理人", Length = 100, IsNullable = true)]
    public string? Clr { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [SugarColumn(ColumnName = "bz", ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Bz { get; set; }

    /// <summary>
    /// 状态
    /// </summary>
    [SugarColumn(ColumnName = "zt", ColumnDescription = "状态", Length = 50, IsNullable = true)]
    public string? Zt { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// 创建人
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 更新人
    /// </summary>
    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// This property is unmapped. Wlbm keeps only the material code, so any description shown with
    /// a task must be looked up elsewhere and set here. It is null after every load and dropped on
    /// every save.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? ItemDescr { get; set; }
}
