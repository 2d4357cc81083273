/*
 * Request models for the contract review endpoints. They cover a filtered, paged list query and a
 * save whose nullable RecID lets one shape serve requests with or without an id. They also cover
 * delete, submit, approve, reject and flow-update commands, each keyed by a single integer id.
 * Approve and reject carry identical fields: an optional opinion and reviewer account and name
 * beside the review id.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Order;

public class ContractReviewListInput
{
    public string? BillNo { get; set; }
    public string? Title { get; set; }
    public string? CustomerName { get; set; }
    public string? FlowStatus { get; set; }
    /// <summary>
    /// Paging defaults to page 1 with 20 rows when the client sends neither value.
    /// </summary>
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class ContractReviewSaveInput
{
    /// <summary>
    /// Nullable, so a request without an id can be told apart from one that names a record. Every
    /// other field is optional text, and that includes dates and the win rate.
    /// </summary>
    public int? RecID { get; set; }
    public string? Title { get; set; }
    public string? CustomerName { get; set; }
    public string? CustomerNo { get; set; }
    public string? SalesCompany { get; set; }
    public string? SalesArea { get; set; }
    public string? ProjectCode { get; set; }
    public string? CrmNo { get; set; }
    public string? ResponsibleAccount { get; set; }
    public string? ResponsibleName { get; set; }
    public string? ProjectStartDate { get; set; }
    public string? ProjectStatus { get; set; }
    public string? WinRate { get; set; }
    public string? ExpectedOrderMonth { get; set; }
    public string? ExpectedDeliveryDate { get; set; }
    public string? ProjectRequirement { get; set; }
    public string? Remark { get; set; }
}

public class ContractReviewDeleteInput
{
    [Required(ErrorMessage = "RecID不能为空")]
    public int RecID { get; set; }
}

public class ContractReviewSubmitInput
{
    [Required(ErrorMessage = "RecID不能为空")]
    public int RecID { get; set; }
}

public class ContractReviewApproveInput
{
    [Required(ErrorMessage = "ReviewRecID不能为空")]
    public int ReviewRecID { get; set; }
    public string? Opinion { get; set; }
    public string? ReviewerAccount { get; set; }
    public string? ReviewerName { get; set; }
}

public class ContractReviewRejectInput
{
    [Required(ErrorMessage = "ReviewRecID不能为空")]
    public int ReviewRecID { get; set; }
    public string? Opinion { get; set; }
    public string? ReviewerAccount { get; set; }
    public string? ReviewerName { get; set; }
}

public class ContractReviewFlowUpdateInput
{
    [Required(ErrorMessage = "FlowRecID不能为空")]
    public int FlowRecID { get; set; }
    public string? ReviewerAccount { get; set; }
    public string? ReviewerName { get; set; }
    public string? Opinion { get; set; }
}
