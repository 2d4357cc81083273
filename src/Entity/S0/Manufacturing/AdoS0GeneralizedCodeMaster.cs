namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 通用码表。
/// </summary>
[SugarTable("ado_s0_mfg_generalized_code_master", "通用码表")]
public class AdoS0GeneralizedCodeMaster
{
    /// <summary>
    /// 主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 字段名。
    /// </summary>
    [SugarColumn(ColumnName = "fld_name", ColumnDescription = "字段名", Length = 100)]
    public string FldName { get; set; } = string.Empty;

    /// <summary>
    /// 码值。
    /// </summary>
    [SugarColumn(ColumnName = "val", ColumnDescription = "码值", Length = 100)]
    public string Val { get; set; } = string.Empty;

    /// <summary>
    /// 描述/注释。
    /// </summary>
    [SugarColumn(ColumnName = "comments", ColumnDescription = "描述/注释", Length = 255, IsNullable = true)]
    public string? Comments { get; set; }
}
