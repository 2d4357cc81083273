using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 物料工序生产要素表。
/// </summary>
[SugarTable("ado_s0_mfg_item_op_condition", "物料工序生产要素表")]
public class AdoS0ItemOpCondition
{
    /// <summary>
    /// 物料工序生产要素主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "物料工序生产要素主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 物料编码。
    /// </summary>
    [SugarColumn(ColumnName = "item_num", ColumnDescription = "物料编码", Length = 100)]
    public string ItemNum { get; set; } = string.Empty;

    /// <summary>
    /// 工序编码。
    /// </summary>
    [SugarColumn(ColumnName = "op", ColumnDescription = "工序编码", Length = 100, IsNullable = true)]
    public string? Op { get; set; }

    /// <summary>
    /// 生产线编码。
    /// </summary>
    [SugarColumn(ColumnName = "line", ColumnDescription = "生产线编码", Length = 100, IsNullable = true)]
    public string? Line { get; set; }

    /// <summary>
    /// 参数分组类型。
    /// </summary>
    [SugarColumn(ColumnName = "code_type", ColumnDescription = "参数分组类型", Length = 50)]
    public string CodeType { get; set; } = "Prod";

    /// <summary>
    /// 类型编码。
    /// </summary>
    [SugarColumn(ColumnName = "typed", ColumnDescription = "类型编码", Length = 100, IsNullable = true)]
    public string? Typed { get; set; }

    /// <summary>
    /// 要素编码。
    /// </summary>
    [SugarColumn(ColumnName = "item_code", ColumnDescription = "要素编码", Length = 100, IsNullable = true)]
    public string? ItemCode { get; set; }

    /// <summary>
    /// 描述。
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "描述", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// 是否关键。
    /// </summary>
    [SugarColumn(ColumnName = "is_main", ColumnDescription = "是否关键", ColumnDataType = "boolean")]
    public bool IsMain { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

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
