/*
 * Input shapes for an ASN shipper API: a filtered, paged list query, a save request holding a
 * header plus its detail lines, and a delete request that names one record by RecID. Only the
 * save's OrdNbr and the delete's RecID carry validation attributes; every other field is optional.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Order;
public class AsnShipperListInput
{
    public string? Id { get; set; }
    public string? OrdNbr { get; set; }
    public string? Department { get; set; }
    public string? ShipDateFrom { get; set; }
    /// <summary>
    /// Page counts from 1 and defaults to 1, with 10 rows per page unless the caller sends other
    /// values.
    /// </summary>
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 10;
}

public class AsnShipperDetailInput
{
    public int? RecID { get; set; }
    public int? Line { get; set; }
    public string? OrdNbr { get; set; }
    public int? OrdLine { get; set; }
    public string? ContainerItem { get; set; }
    public string? Descr { get; set; }
    public string? UM { get; set; }
    public string? Location { get; set; }
    public string? LotSerial { get; set; }
    public decimal? QtyToShip { get; set; }
    public decimal? PickingQty { get; set; }
    public decimal? RealQty { get; set; }
    public string? Status { get; set; }
    public string? Remark { get; set; }
}

public class AsnShipperSaveInput
{
    public int? RecID { get; set; }

    /// <summary>
    /// Model validation rejects a missing or empty order number with this message.
    /// </summary>
    [Required(ErrorMessage = "销售单号不能为空")]
    public string OrdNbr { get; set; } = string.Empty;

    public string? Id { get; set; }
    public string? SoldTo { get; set; }
    public string? Department { get; set; }
    public string? ShipDate { get; set; }
    public string? Status { get; set; }
    public string? Remark { get; set; }

    public List<AsnShipperDetailInput> Details { get; set; } = new();
}

public class AsnShipperDeleteInput
{
    [Required]
    public int RecID { get; set; }
}
