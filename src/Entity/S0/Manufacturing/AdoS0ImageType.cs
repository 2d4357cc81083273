using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// S0 SOP 文件类型（ImageType）。
/// </summary>
[SugarTable("ado_s0_mfg_image_type", "S0 SOP 文件类型（ImageType）")]
[SugarIndex("uk_ado_s0_mfg_image_type_scope", nameof(Domain), OrderByType.Asc, nameof(ImageTypeID), OrderByType.Asc, true)]
public class AdoS0ImageType
{
    /// <summary>
    /// 文件类型主键。
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "文件类型主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// 工厂域编码。
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// 文件类型编码。
    /// </summary>
    [SugarColumn(ColumnName = "image_type_id", ColumnDescription = "文件类型编码", Length = 100)]
    public string ImageTypeID { get; set; } = string.Empty;

    /// <summary>
    /// 文件类型描述。
    /// </summary>
    [SugarColumn(ColumnName = "descr", ColumnDescription = "文件类型描述", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }
}
