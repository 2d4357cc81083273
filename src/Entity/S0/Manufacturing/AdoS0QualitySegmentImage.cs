/*
 * Maps SOP file records for a production line, material and operation. Each row stores a file
 * type, path, name, revision and sort order, and is scoped by the factory domain rather than by
 * company and factory ids.
 */
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Manufacturing;

/// <summary>
/// 线体工序 SOP 记录 — SQL: QualitySegmentImage
/// </summary>
[SugarTable("ado_s0_mfg_quality_segment_image", "S0 SOP 维护（QualitySegmentImage）")]
[SugarIndex($"uk_ado_s0_mfg_qsi_scope", nameof(Domain), OrderByType.Asc, nameof(Line), OrderByType.Asc, nameof(ItemNum), OrderByType.Asc, nameof(Op), OrderByType.Asc, nameof(ImageTypeID), OrderByType.Asc, false, IsUnique = false)]
public class AdoS0QualitySegmentImage
{
    /// <summary>
    /// Column names are set explicitly in snake case, so renaming a property does not rename its
    /// column.
    /// </summary>
    [SugarColumn(ColumnName = "id", ColumnDescription = "SOP 主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "line", ColumnDescription = "生产线编码", Length = 100, IsNullable = true)]
    public string? Line { get; set; }

    [SugarColumn(ColumnName = "item_num", ColumnDescription = "物料编码", Length = 100, IsNullable = true)]
    public string? ItemNum { get; set; }

    [SugarColumn(ColumnName = "op", ColumnDescription = "工序编码", Length = 100, IsNullable = true)]
    public string? Op { get; set; }

    /// <summary>
    /// The index is declared non-unique, so several rows may share domain, line, item, operation
    /// and file type, for example two files of one type for the same operation.
    /// </summary>
    [SugarColumn(ColumnName = "image_type_id", ColumnDescription = "文件类型编码", Length = 100, IsNullable = true)]
    public string? ImageTypeID { get; set; }

    [SugarColumn(ColumnName = "path", ColumnDescription = "文件路径", Length = 1000, IsNullable = true)]
    public string? Path { get; set; }

    [SugarColumn(ColumnName = "descr", ColumnDescription = "文件名称", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    [SugarColumn(ColumnName = "rev", ColumnDescription = "文件版本", Length = 50, IsNullable = true)]
    public string? Rev { get; set; }

    [SugarColumn(ColumnName = "sort_id", ColumnDescription = "排序", IsNullable = true)]
    public int? SortID { get; set; }

    /// <summary>
    /// The only non-nullable field besides Id. It is the first column of the index, so lookups that
    /// filter by domain can use that index.
    /// </summary>
    [SugarColumn(ColumnName = "domain", ColumnDescription = "工厂域编码", Length = 50)]
    public string Domain { get; set; } = string.Empty;
}
