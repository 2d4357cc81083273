/*
 * Shipping plan request models plus a SqlSugar entity for shipper detail lines. The list input
 * filters and pages plans. The save input carries header fields such as lot, date, site,
 * consignee, address and phone together with a list of per-order-line details, and the ship input
 * passes its ids as one string. AsnShipperDetail maps one row of the ASNBOLShipperDetail table,
 * with its attributes giving SqlSugar the column names, lengths and nullability.
 */
using System.ComponentModel.DataAnnotations;
using Admin.NET.Core;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Order;

public class ShippingPlanListInput
{
    public string? OrdNbr { get; set; }
    public string? BillNo { get; set; }
    public string? Country { get; set; }
    public string? ShippingDateFrom { get; set; }
    public string? CustomNo { get; set; }
    public string? ItemNum { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 10;
}

public class ShippingPlanDetailInput
{
    /// <summary>
    /// RecID and SentryId are both optional, so a detail may arrive with neither. Country falls
    /// back to a fixed value when the field is omitted.
    /// </summary>
    public int? RecID { get; set; }
    public string? SentryId { get; set; }
    public string? OrdNbr { get; set; }
    public string? BillNo { get; set; }
    public string? CustomNo { get; set; }
    public string? CustomName { get; set; }
    public string? Country { get; set; } = "中国";
    public string? OrdDate { get; set; }
    public string? ItemNum { get; set; }
    public string? ItemName { get; set; }
    public string? Specification { get; set; }
    public decimal? Qty { get; set; }
    public decimal? Weight { get; set; }
    public decimal? Volume { get; set; }
    public string? Packaging { get; set; }
    public string? Remark { get; set; }
}

public class ShippingPlanSaveInput
{
    public int? RecID { get; set; }
    public string? LotSerial { get; set; }
    public string? ShippingDate { get; set; }
    public string? ShippingSite { get; set; }
    public string? Consignee { get; set; }
    public string? ShippingAddress { get; set; }
    public string? Telephone { get; set; }
    public string? Remark { get; set; }
    /// <summary>
    /// Starts empty, so a save without details still has a list to enumerate.
    /// </summary>
    public List<ShippingPlanDetailInput> Details { get; set; } = new();
}

public class ShippingPlanShipInput
{
    [Required(ErrorMessage = "ids 不能为空")]
    public string Ids { get; set; } = string.Empty;
}

/// <summary>
/// SugarTable binds the class to the ASNBOLShipperDetail table, and its second argument is the
/// table description.
/// </summary>
[IgnoreTable]
[SugarTable("ASNBOLShipperDetail", "销售订单发货通知单子表")]
public class AsnShipperDetail
{
    /// <summary>
    /// Marked as primary key and identity, so the database assigns RecID on insert and callers
    /// leave it unset.
    /// </summary>
    [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true, IsIdentity = true)]
    public int RecID { get; set; }

    [SugarColumn(ColumnName = "Domain", Length = 64, IsNullable = true)]
    public string? Domain { get; set; }

    [SugarColumn(ColumnName = "Id", Length = 64, IsNullable = true)]
    public string? Id { get; set; }

    /// <summary>
    /// The property name differs from its column, and ColumnName keeps the mapping to
    /// ASNBOLShipperRecID.
    /// </summary>
    [SugarColumn(ColumnName = "ASNBOLShipperRecID", IsNullable = true)]
    public int? AsnShipperRecID { get; set; }

    [SugarColumn(ColumnName = "Line", IsNullable = true)]
    public int? Line { get; set; }

    [SugarColumn(ColumnName = "OrdNbr", Length = 64, IsNullable = true)]
    public string? OrdNbr { get; set; }

    [SugarColumn(ColumnName = "OrdLine", IsNullable = true)]
    public int? OrdLine { get; set; }

    [SugarColumn(ColumnName = "ContainerItem", Length = 64, IsNullable = true)]
    public string? ContainerItem { get; set; }

    [SugarColumn(ColumnName = "Descr", Length = 256, IsNullable = true)]
    public string? Descr { get; set; }

    [SugarColumn(ColumnName = "UM", Length = 32, IsNullable = true)]
    public string? UM { get; set; }

    [SugarColumn(ColumnName = "Location", Length = 64, IsNullable = true)]
    public string? Location { get; set; }

    [SugarColumn(ColumnName = "LotSerial", Length = 64, IsNullable = true)]
    public string? LotSerial { get; set; }

    /// <summary>
    /// QtyToShip, PickingQty and RealQty are separate nullable decimals, so each can be unset
    /// independently.
    /// </summary>
    [SugarColumn(ColumnName = "QtyToShip", IsNullable = true)]
    public decimal? QtyToShip { get; set; }

    [SugarColumn(ColumnName = "PickingQty", IsNullable = true)]
    public decimal? PickingQty { get; set; }

    [SugarColumn(ColumnName = "RealQty", IsNullable = true)]
    public decimal? RealQty { get; set; }

    [SugarColumn(ColumnName = "Status", Length = 32, IsNullable = true)]
    public string? Status { get; set; }

    [SugarColumn(ColumnName = "Remark", Length = 512, IsNullable = true)]
    public string? Remark { get; set; }

    [SugarColumn(ColumnName = "ShType", Length = 16, IsNullable = true)]
    public string? ShType { get; set; }

    [SugarColumn(ColumnName = "Typed", Length = 16, IsNullable = true)]
    public string? Typed { get; set; }

    [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
    public int? IsActive { get; set; }

    [SugarColumn(ColumnName = "IsConfirm", IsNullable = true)]
    public int? IsConfirm { get; set; }

    [SugarColumn(ColumnName = "ShipDate", IsNullable = true)]
    public DateTime? ShipDate { get; set; }

    [SugarColumn(ColumnName = "Site", Length = 64, IsNullable = true)]
    public string? Site { get; set; }

    [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// Maps to the column CreateTime2, not CreateTime, so SQL written directly against the table
    /// must use that name.
    /// </summary>
    [SugarColumn(ColumnName = "CreateTime2", IsNullable = true)]
    public DateTime? CreateTime { get; set; }

    [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}
