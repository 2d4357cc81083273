using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 工作中心。
/// </summary>
[SugarTable("ado_s0_mfg_work_center", "S0 工作中心")]
[SugarIndex("uk_ado_s0_mfg_wc_code", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(Code), OrderByType.Asc, true)]
public class AdoS0MfgWorkCenter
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
    /// 编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "编码", Length = 100)]
    public string Code { get; set; } = string.Empty;

    /// <summary>
    /// 名称。
    /// </summary>
    [SugarColumn(ColumnDescription = "名称", Length = 200)]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 中心类型。
    /// </summary>
    [SugarColumn(ColumnDescription = "中心类型", Length = 50, IsNullable = true)]
    public string? CenterType { get; set; }

    /// <summary>
    /// 产能。
    /// </summary>
    [SugarColumn(ColumnDescription = "产能", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? Capacity { get; set; }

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
    /// 部门。
    /// </summary>
    [SugarColumn(ColumnDescription = "部门", ColumnDataType = "bigint", IsNullable = true)]
    public long? DepartmentId { get; set; }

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
