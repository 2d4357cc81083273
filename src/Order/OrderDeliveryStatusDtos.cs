/*
 * Shapes for the order delivery status screens: one paged filter input, a list row, and a family
 * of sealed row types that each hold the columns of one section of an order's flow. Apart from the
 * long Id and the int Sno or Line counters, every member is nullable, so a missing value can be
 * held as null. The types hold no logic and only carry values between queries and callers.
 */
namespace Admin.NET.Plugin.DradaVo.Order;

public class OrderDeliveryListInput
{
    public string? BillNo { get; set; }
    public string? CustomNo { get; set; }
    public string? ItemNumber { get; set; }
    /// <summary>
    /// PlanDateFrom is a string while the row's PlanDate is a DateTime, so the filter carries
    /// unparsed text. Progress shares its name and string type with OrderDeliveryListRow.Progress.
    /// </summary>
    public string? PlanDateFrom { get; set; }
    public string? Progress { get; set; }
    /// <summary>
    /// Defaults to page 1 of 20 rows when the client omits paging.
    /// </summary>
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Id is the only non-nullable member, so every row has a numeric key, which is 0 if never set.
/// </summary>
public sealed class OrderDeliveryListRow
{
    public long Id { get; set; }
    public string? BillNo { get; set; }
    public string? MoentryMono { get; set; }
    public int? EntrySeq { get; set; }
    public string? ItemNumber { get; set; }
    public string? ItemName { get; set; }
    public string? Specification { get; set; }
    public string? Unit { get; set; }
    public string? CustomNo { get; set; }
    public string? CustomOrderBillNo { get; set; }
    public string? CustomOrderItemNo { get; set; }
    public int? CustomLevel { get; set; }
    /// <summary>
    /// Qty and DeliverCount are separate nullable decimals, so either can be null rather than zero.
    /// </summary>
    public decimal? Qty { get; set; }
    public decimal? DeliverCount { get; set; }
    public string? BomNumber { get; set; }
    public string? EmpName { get; set; }
    public string? PlannerName { get; set; }
    /// <summary>
    /// PlanDate, SysCapacityDate, Date and CreateTime are four independent nullable dates.
    /// </summary>
    public DateTime? PlanDate { get; set; }
    public DateTime? SysCapacityDate { get; set; }
    public DateTime? Date { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? CreateByName { get; set; }
    public string? Auditor { get; set; }
    public string? Progress { get; set; }
    public string? ProdLine { get; set; }
    public string? ProdRange { get; set; }
    public DateTime? ShipDate { get; set; }
    /// <summary>
    /// Recid is a string here, unlike the int RecID keys on the request models, and Rstate is an
    /// int beside the string Spstatus. Compare values with those types in mind.
    /// </summary>
    public string? Recid { get; set; }
    public string? Spstatus { get; set; }
    public int? Rstate { get; set; }
}

/// <summary>
/// Holds one item's identity, quantity, source, plan date, progress and Mrptime. Unlike the
/// numbered row types further down, it has no Sno.
/// </summary>
public sealed class FlowBasicRow
{
    public string? ItemNumber { get; set; }
    public string? ItemName { get; set; }
    public string? Specification { get; set; }
    public decimal? Qty { get; set; }
    public string? BillFrom { get; set; }
    public DateTime? PlanDate { get; set; }
    public string? Progress { get; set; }
    public DateTime? Mrptime { get; set; }
}

/// <summary>
/// CustomLevel and OrderType are nullable ints, matching the int types used for the same fields on
/// the order input models.
/// </summary>
public sealed class FlowOrderInfoRow
{
    public string? BillNo { get; set; }
    public string? CustomName { get; set; }
    public int? CustomLevel { get; set; }
    public string? State { get; set; }
    public DateTime? Date { get; set; }
    public string? CreateByName { get; set; }
    public int? OrderType { get; set; }
    public DateTime? AuditDate { get; set; }
    public string? Auditor { get; set; }
    public string? BillFrom { get; set; }
    public string? EmpName { get; set; }
    public string? EmpNo { get; set; }
}

/// <summary>
/// MakeQty, UseQty and MoQty appear again in FlowMaterialRow under the same names and decimal type,
/// so values read into both can be compared directly.
/// </summary>
public sealed class FlowReviewRow
{
    public DateTime? SysCapacityDate { get; set; }
    public string? MorderNo { get; set; }
    public DateTime? CreateTime { get; set; }
    public decimal? MakeQty { get; set; }
    public decimal? UseQty { get; set; }
    public decimal? MoQty { get; set; }
}

/// <summary>
/// ChangeType, ChangeReason and ChangeContent mirror the required fields of SeOrderChangeSaveInput,
/// here as nullable strings for reading back.
/// </summary>
public sealed class FlowChangeRow
{
    public int Sno { get; set; }
    public string? BillNo { get; set; }
    public string? ChangeType { get; set; }
    public string? ChangeReason { get; set; }
    public string? ChangeContent { get; set; }
    public DateTime? UpdateTime { get; set; }
}

/// <summary>
/// Sno is a non-nullable int in each numbered row type, so it is 0 whenever a source supplies none.
/// </summary>
public sealed class FlowScheduleRow
{
    public int Sno { get; set; }
    public string? WorkOrds { get; set; }
    public DateTime? WorkDate { get; set; }
    public string? Line { get; set; }
    public string? Op { get; set; }
    public decimal? WorkQty { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Descr1 { get; set; }
    public DateTime? CreateTime { get; set; }
}

/// <summary>
/// The widest row type. Its quantity columns are nullable decimals, while KittingTime and
/// SatisfyTime are strings rather than DateTime, so they hold text as read.
/// </summary>
public sealed class FlowMaterialRow
{
    public int Sno { get; set; }
    public string? Num { get; set; }
    public string? ItemNumber { get; set; }
    public string? ItemName { get; set; }
    public string? Model { get; set; }
    public string? Unit { get; set; }
    public string? BomNumber { get; set; }
    public string? KittingTime { get; set; }
    public string? ErpClsName { get; set; }
    public string? Backflush { get; set; }
    public decimal? Qty { get; set; }
    public decimal? Scrap { get; set; }
    public decimal? Wastage { get; set; }
    public decimal? NeedCount { get; set; }
    public decimal? SelfLackQty { get; set; }
    public decimal? Sqty { get; set; }
    public decimal? UseQty { get; set; }
    public decimal? LackQty { get; set; }
    public decimal? MoQty { get; set; }
    public decimal? MakeQty { get; set; }
    public decimal? PurchaseQty { get; set; }
    public decimal? PurchaseOccupyQty { get; set; }
    public decimal? SubcontractingQty { get; set; }
    public string? SatisfyTime { get; set; }
    public string? Type { get; set; }
    public string? HaveIcSubs { get; set; }
    public string? SubstituteCode { get; set; }
}

public sealed class FlowPoRow
{
    public int Sno { get; set; }
    public string? PoBillNo { get; set; }
    public string? SupplierNo { get; set; }
    public string? SupplierName { get; set; }
    public decimal? PoTotal { get; set; }
    public string? PoPurchaser { get; set; }
    public string? State { get; set; }
    public DateTime? PoSsendDate { get; set; }
    public DateTime? CreateTime { get; set; }
}

public sealed class FlowPrRow
{
    public int Sno { get; set; }
    public string? PrBillNo { get; set; }
    public string? Number { get; set; }
    public string? IcItemName { get; set; }
    public string? Model { get; set; }
    public string? PrPurchaseNumber { get; set; }
    public string? PrPurchaseName { get; set; }
    public decimal? PrAQty { get; set; }
    public DateTime? PrSsendDate { get; set; }
    public DateTime? PrSarriveDate { get; set; }
    public string? PrUnit { get; set; }
    public string? PrPurchaser { get; set; }
}

public sealed class FlowDeliveryScheduleRow
{
    public int Sno { get; set; }
    public string? PoNumber { get; set; }
    public string? DsNum { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? SupplierCode { get; set; }
    public string? Supplier { get; set; }
    public DateTime? RequestDate { get; set; }
    public DateTime? NeedDate { get; set; }
    /// <summary>
    /// SchedQty, SentQty and RestQty are stored as read; nothing here derives RestQty from the
    /// other two.
    /// </summary>
    public decimal? SchedQty { get; set; }
    public decimal? SentQty { get; set; }
    public decimal? RestQty { get; set; }
}

/// <summary>
/// Has no Sno, and Line is a string here, whereas FlowIqcRow counts its rows with an int Line.
/// </summary>
public sealed class FlowNbrRow
{
    public string? Line { get; set; }
    public string? Nbr { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Descr1 { get; set; }
    public string? LocationFrom { get; set; }
    public string? LocationTo { get; set; }
    public decimal? CurrQtyOpened { get; set; }
    public decimal? QtyOrd { get; set; }
    public decimal? QtyFrom { get; set; }
    public decimal? QtyRec { get; set; }
    public string? Unit { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public sealed class FlowProdReportRow
{
    public int Sno { get; set; }
    public string? WorkOrd { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Descr1 { get; set; }
    public string? Um { get; set; }
    /// <summary>
    /// Completed, rejected and scrapped quantities are separate nullable decimals.
    /// </summary>
    public decimal? QtyCompleted { get; set; }
    public decimal? QtyReject { get; set; }
    public decimal? QtyScrapped { get; set; }
    public DateTime? ProdDate { get; set; }
    public string? Op { get; set; }
    public string? Name { get; set; }
}

public sealed class FlowIqcRow
{
    /// <summary>
    /// Line takes the place of Sno as this type's non-nullable int counter.
    /// </summary>
    public int Line { get; set; }
    public string? PoBill { get; set; }
    public string? PoBillLine { get; set; }
    public string? FBillNo { get; set; }
    public string? FMaterialCfg { get; set; }
    public string? Wlmc { get; set; }
    public string? Ggxh { get; set; }
    public decimal? FRinsQty { get; set; }
    public DateTime? FApplyTime { get; set; }
    public DateTime? FInspeStartDate { get; set; }
    public string? FInspecStatus { get; set; }
}

public sealed class FlowFqcRow
{
    public int Sno { get; set; }
    public string? WorkOrd { get; set; }
    public string? Sczld { get; set; }
    public string? FBillNo { get; set; }
    public string? FMaterialCfg { get; set; }
    public string? Wlmc { get; set; }
    public string? Ggxh { get; set; }
    public string? Scph { get; set; }
    public decimal? FRinsQty { get; set; }
    public DateTime? FInspeEndDate { get; set; }
}

public sealed class FlowReceiptRow
{
    public int Sno { get; set; }
    public string? Status { get; set; }
    public string? WorkOrd { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Um { get; set; }
    /// <summary>
    /// QtyOrded, CompQty, InspectionNumber, QualifiedNumber and QtyChangeAdvance are independent
    /// nullable decimals, with no relation enforced between them.
    /// </summary>
    public decimal? QtyOrded { get; set; }
    public decimal? CompQty { get; set; }
    public decimal? InspectionNumber { get; set; }
    public decimal? QualifiedNumber { get; set; }
    public decimal? QtyChangeAdvance { get; set; }
    public string? MoentryPrdName { get; set; }
    public string? MoentryWrkcName { get; set; }
    public DateTime? OrdDate { get; set; }
    public DateTime? DueDate { get; set; }
    public DateTime? CreateTime { get; set; }
}

/// <summary>
/// Id, Location, ShipDate, QtyToShip and RealQty share names with AsnShipperDetail columns, and Id
/// is a string there too.
/// </summary>
public sealed class FlowShipmentRow
{
    public int Sno { get; set; }
    public string? Id { get; set; }
    public string? Location { get; set; }
    public DateTime? ShipDate { get; set; }
    public decimal? QtyToShip { get; set; }
    public decimal? RealQty { get; set; }
    public string? LocationCode { get; set; }
}
