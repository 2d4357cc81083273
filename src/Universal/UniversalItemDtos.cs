/*
 * Input and output shapes for a paged item picker. The input carries optional item-number and
 * description filters, a free-text sort field and order, and Page and PageSize defaulting to 1 and
 * 20. Each output row holds the item's identifying and descriptive fields, all of them nullable
 * strings.
 */
namespace Admin.NET.Plugin.DradaVo.Universal;

/// <summary>
/// 物料选择分页查询入参
/// </summary>
public class UniversalItemPageInput
{
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? SortField { get; set; }
    public string? SortOrder { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// 物料选择列表行
/// </summary>
public class UniversalItemOutput
{
    public string? RecId { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Descr1 { get; set; }
    public string? Um { get; set; }
    public string? Location { get; set; }
    public string? Rev { get; set; }
    public string? Drawing { get; set; }
}
