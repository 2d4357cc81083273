/*
 * Request and logging models for sales orders: a filtered list query, a generic keyword search,
 * and a save of an order header with its entry lines. A change request repeats the header and
 * lines and adds a mandatory reason, type and content. An operation-log record holds before and
 * after JSON snapshots.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Order;

public class SeOrderListInput
{
    public string? BillNo { get; set; }
    public string? CustomNo { get; set; }
    public string? State { get; set; }
    public int? OrderType { get; set; }
    public int Page { get; set; } = 1;
    /// <summary>
    /// List and keyword queries page 10 rows at a time by default, half the size used by the
    /// contract review and delivery lists.
    /// </summary>
    public int PageSize { get; set; } = 10;
}

public class KeywordPageInput
{
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 10;
}

public class SeOrderEntryInput
{
    public long? Id { get; set; }
    public int? EntrySeq { get; set; }
    public string? ItemNumber { get; set; }
    public string? ItemName { get; set; }
    public string? Specification { get; set; }
    public string? Unit { get; set; }
    public decimal? Qty { get; set; }
    /// <summary>
    /// Entry dates travel as strings rather than DateTime, so their format is whatever the caller
    /// sends.
    /// </summary>
    public string? PlanDate { get; set; }
    public string? SysCapacityDate { get; set; }
    public string? Date { get; set; }
    public string? Remark { get; set; }
}

public class SeOrderSaveInput
{
    public long? Id { get; set; }
    /// <summary>
    /// OrderType defaults to 2 on both the save and change inputs, while the list filter keeps it
    /// nullable.
    /// </summary>
    public int OrderType { get; set; } = 2;
    [Required(ErrorMessage = "订单编号不能为空")]
    public string BillNo { get; set; } = string.Empty;
    public long? CustomId { get; set; }
    public string? CustomNo { get; set; }
    public string? CustomName { get; set; }
    public string? Country { get; set; } = "中国";
    public string? Date { get; set; }
    public int? CustomLevel { get; set; }
    public int Urgent { get; set; }
    public string? BillFrom { get; set; }
    public string? RDate { get; set; }
    public List<SeOrderEntryInput> Entries { get; set; } = new();
}

public class SeOrderChangeSaveInput
{
    public long SeOrderId { get; set; }
    public string? BillNo { get; set; }
    public long? CustomId { get; set; }
    public string? CustomNo { get; set; }
    public string? CustomName { get; set; }
    public string? Date { get; set; }
    public int? CustomLevel { get; set; }
    public int Urgent { get; set; }
    public string? BillFrom { get; set; }
    public string? Country { get; set; }
    public string? RDate { get; set; }
    /// <summary>
    /// These strings have no initializer, but Required rejects null, empty and whitespace-only
    /// values. A change request that passes validation therefore carries all three.
    /// </summary>
    [Required(ErrorMessage = "变更原因不能为空")]
    public string ChangeReason { get; set; }
    [Required(ErrorMessage = "变更要求不能为空")]
    public string ChangeType { get; set; }
    [Required(ErrorMessage = "变更内容不能为空")]
    public string ChangeContent { get; set; }
    public int OrderType { get; set; } = 2;
    public List<SeOrderEntryInput> Entries { get; set; } = new();
}

public class SeOrderOperationLogDto
{
    public string Action { get; set; } = string.Empty;
    public string TableName { get; set; } = string.Empty;
    public string KeyValue { get; set; } = string.Empty;
    public string Content { get; set; } = string.Empty;
    public long UserId { get; set; }
    public string? BeforeJson { get; set; }
    public string? AfterJson { get; set; }
}
