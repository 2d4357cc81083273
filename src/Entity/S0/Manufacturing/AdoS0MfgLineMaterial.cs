using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 线边物料。
/// </summary>
[SugarTable("ado_s0_mfg_line_material", "S0 线边物料")]
public class AdoS0MfgLineMaterial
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
    /// 产线。
    /// </summary>
    [SugarColumn(ColumnDescription = "产线", ColumnDataType = "bigint", IsNullable = true)]
    public long? ProductionLineId { get; set; }

    /// <summary>
    /// 物料。
    /// </summary>
    [SugarColumn(ColumnDescription = "物料", ColumnDataType = "bigint")]
    public long MaterialId { get; set; }

    /// <summary>
    /// 工序。
    /// </summary>
    [SugarColumn(ColumnDescription = "工序", ColumnDataType = "bigint", IsNullable = true)]
    public long? OperationId { get; set; }

    /// <summary>
    /// 工作中心。
    /// </summary>
    [SugarColumn(ColumnDescription = "工作中心", ColumnDataType = "bigint", IsNullable = true)]
    public long? WorkCenterId { get; set; }

    /// <summary>
    /// 设备编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "设备编码", Length = 100, IsNullable = true)]
    public string? EquipmentCode { get; set; }

    /// <summary>
    /// 标准产能。
    /// </summary>
    [SugarColumn(ColumnDescription = "标准产能", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? StdCapacityPerUnit { get; set; }

    /// <summary>
    /// 换型时间。
    /// </summary>
    [SugarColumn(ColumnDescription = "换型时间", Length = 18, DecimalDigits = 5, IsNullable = true)]
    public decimal? ChangeoverTime { get; set; }

    /// <summary>
    /// 启用。
    /// </summary>
    [SugarColumn(ColumnDescription = "启用", ColumnDataType = "boolean")]
    public bool IsEnabled { get; set; } = true;

    /// <summary>
    /// 设备类型。
    /// </summary>
    [SugarColumn(ColumnDescription = "设备类型", Length = 50, IsNullable = true)]
    public string? EquipmentTypeCode { get; set; }

    /// <summary>
    /// 模具类型。
    /// </summary>
    [SugarColumn(ColumnDescription = "模具类型", Length = 50, IsNullable = true)]
    public string? MoldTypeCode { get; set; }

    /// <summary>
    /// 要求技能编码。
    /// </summary>
    [SugarColumn(ColumnDescription = "要求技能编码", Length = 100, IsNullable = true)]
    public string? RequiredSkillCode { get; set; }

    /// <summary>
    /// 物料角色。
    /// </summary>
    [SugarColumn(ColumnDescription = "物料角色", Length = 50, IsNullable = true)]
    public string? MaterialRole { get; set; }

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
