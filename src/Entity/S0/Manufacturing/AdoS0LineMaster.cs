using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 生产线主数据表。
/// </summary>
[SugarTable("ado_s0_mfg_line_master", "生产线主数据表")]
[SugarIndex("uk_ado_s0_line_master_scope_line", nameof(CompanyRefId), OrderByType.Asc, nameof(FactoryRefId), OrderByType.Asc, nameof(Line), OrderByType.Asc, true)]
public class AdoS0LineMaster
{
    /// <summary>
    /// 生产线主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "生产线主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 关联公司 ID。
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    /// <summary>
    /// 关联工厂 ID。
    /// </summary>
    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 生产线编码。
    /// </summary>
    [SugarColumn(ColumnName = "line", ColumnDescription = "生产线编码", Length = 100)]
    public string Line { get; set; } = string.Empty;

    /// <summary>
    /// 生产线描述。
    /// </summary>
    [SugarColumn(ColumnName = "line_describe", ColumnDescription = "生产线描述", Length = 255, IsNullable = true)]
    public string? Describe { get; set; }

    /// <summary>
    /// 产线类型。
    /// </summary>
    [SugarColumn(ColumnName = "line_type", ColumnDescription = "产线类型", Length = 50, IsNullable = true)]
    public string? LineType { get; set; }

    /// <summary>
    /// 产线类别。
    /// </summary>
    [SugarColumn(ColumnName = "line_category", ColumnDescription = "产线类别", Length = 50, IsNullable = true)]
    public string? LineCategory { get; set; }

    /// <summary>
    /// 主库位。
    /// </summary>
    [SugarColumn(ColumnName = "location", ColumnDescription = "主库位", Length = 50, IsNullable = true)]
    public string? Location { get; set; }

    /// <summary>
    /// 车间编码。
    /// </summary>
    [SugarColumn(ColumnName = "workshop", ColumnDescription = "车间编码", Length = 50, IsNullable = true)]
    public string? Workshop { get; set; }

    /// <summary>
    /// 虚拟库位。
    /// </summary>
    [SugarColumn(ColumnName = "v_location", ColumnDescription = "虚拟库位", Length = 50, IsNullable = true)]
    public string? VLocation { get; set; }

    /// <summary>
    /// 辅助库位2。
    /// </summary>
    [SugarColumn(ColumnName = "location2", ColumnDescription = "辅助库位2", Length = 50, IsNullable = true)]
    public string? Location2 { get; set; }

    /// <summary>
    /// 辅助库位3。
    /// </summary>
    [SugarColumn(ColumnName = "location3", ColumnDescription = "辅助库位3", Length = 50, IsNullable = true)]
    public string? Location3 { get; set; }

    /// <summary>
    /// 拣料库位。
    /// </summary>
    [SugarColumn(ColumnName = "picking_location", ColumnDescription = "拣料库位", Length = 50, IsNullable = true)]
    public string? PickingLocation { get; set; }

    /// <summary>
    /// 中间库位。
    /// </summary>
    [SugarColumn(ColumnName = "mid_location", ColumnDescription = "中间库位", Length = 50, IsNullable = true)]
    public string? MidLocation { get; set; }

    /// <summary>
    /// 是否启用。
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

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
