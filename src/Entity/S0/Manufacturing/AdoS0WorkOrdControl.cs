using Admin.NET.Plugin.DradaVo.Entity;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 工单控制参数设置
/// </summary>
[SugarTable("ado_s0_mfg_work_ord_control", "S0 工单控制参数设置")]
[SugarIndex("uk_ado_s0_mfg_woc_domain", nameof(Domain), OrderByType.Asc, true)]
public class AdoS0WorkOrdControl
{
    /// <summary>
    /// 工单控制参数主键ID，全局唯一
    /// </summary>
    [SugarColumn(ColumnDescription = "工单控制参数主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工单超报百分比(%)，报工超过允许范围
    /// </summary>
    [SugarColumn(ColumnDescription = "工单超报百分比(%)", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? EnteringPer { get; set; }

    /// <summary>
    /// 计划超报百分比(%)，投产超过允许范围
    /// </summary>
    [SugarColumn(ColumnDescription = "计划超报百分比(%)", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? PaintingPer { get; set; }

    /// <summary>
    /// 领料间隔时间(H)
    /// </summary>
    [SugarColumn(ColumnDescription = "领料间隔时间(H)", DecimalDigits = 6, Length = 18, IsNullable = true)]
    public decimal? IssuedInterval { get; set; }

    /// <summary>
    /// 完成数量是否包含不良
    /// </summary>
    [SugarColumn(ColumnDescription = "完成数量是否包含不良", ColumnDataType = "boolean")]
    public bool PostVarsatSFC { get; set; }

    /// <summary>
    /// 是否发料出库模式
    /// </summary>
    [SugarColumn(ColumnDescription = "是否发料出库模式", ColumnDataType = "boolean")]
    public bool IsIssued { get; set; }

    /// <summary>
    /// 是否产生不良品标签
    /// </summary>
    [SugarColumn(ColumnDescription = "是否产生不良品标签", ColumnDataType = "boolean")]
    public bool IsPrintRejectBarcode { get; set; }

    /// <summary>
    /// 是否产生废品标签
    /// </summary>
    [SugarColumn(ColumnDescription = "是否产生废品标签", ColumnDataType = "boolean")]
    public bool IsPrintScrapBarcode { get; set; }

    /// <summary>
    /// 不良品是否需要品保人员确认
    /// </summary>
    [SugarColumn(ColumnDescription = "不良品需要品保人员确认", ColumnDataType = "boolean")]
    public bool IsQualityConfirm { get; set; }

    /// <summary>
    /// 是否确认
    /// </summary>
    [SugarColumn(ColumnDescription = "是否确认", ColumnDataType = "boolean")]
    public bool IsConfirm { get; set; }

    /// <summary>
    /// 工厂域编码
    /// </summary>
    [SugarColumn(ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 是否启用
    /// </summary>
    [SugarColumn(ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// 创建人
    /// </summary>
    [SugarColumn(ColumnDescription = "创建人", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    [SugarColumn(ColumnDescription = "创建时间", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新人
    /// </summary>
    [SugarColumn(ColumnDescription = "更新人", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    [SugarColumn(ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
