/*
 * Inputs for the product design pages: a paged, filtered list query, a save that carries the
 * design header together with its BOM and routing lines, and a delete by id. BOM and routing lines
 * each take a nullable Id, so a line may be sent with or without one.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Order;

public class ProductDesignListInput
{
    public string? BillNo { get; set; }
    public string? ContractNo { get; set; }
    public int? ProductKind { get; set; }
    public string? DesignLeadName { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class ProductDesignBomInput
{
    public long? Id { get; set; }
    public long? ParentBomId { get; set; }
    public int? Seq { get; set; }
    public string? ItemNum { get; set; }
    public string? ItemName { get; set; }
    public string? ProcessCode { get; set; }
    public decimal? FixedLossQty { get; set; }
    public string? BatchNo { get; set; }
}

public class ProductDesignRoutingInput
{
    public long? Id { get; set; }
    public int? Seq { get; set; }
    public string? OpName { get; set; }
    public string? OpCode { get; set; }
    public int? IsKeyProcess { get; set; }
    public string? ProductionLine { get; set; }
    public string? RouteCode { get; set; }
}

public class ProductDesignSaveInput
{
    public long? Id { get; set; }
    /// <summary>
    /// Defaults to 1 when omitted, unlike the list filter's ProductKind, which is nullable and can
    /// stay unset.
    /// </summary>
    public int ProductKind { get; set; } = 1;
    public string? ContractNo { get; set; }
    public string? DesignLeadAccount { get; set; }
    public string? DesignLeadName { get; set; }
    public string? DrawingNo { get; set; }
    public string? DrawingPlanStart { get; set; }
    public string? DrawingPlanEnd { get; set; }
    public string? DrawingActualStart { get; set; }
    public string? DrawingActualEnd { get; set; }
    public string? Applicant { get; set; }
    public string? ApplyDate { get; set; }
    public string? ProductModel { get; set; }
    public string? ItemNum { get; set; }
    public string? Language { get; set; }
    public string? LineRemark { get; set; }
    /// <summary>
    /// Both collections start empty rather than null, so a request that omits them still yields
    /// lists that can be enumerated.
    /// </summary>
    public List<ProductDesignBomInput> Boms { get; set; } = new();
    public List<ProductDesignRoutingInput> Routings { get; set; } = new();
}

public class ProductDesignDeleteInput
{
    /// <summary>
    /// Because Id is nullable, Required rejects a request whose Id is missing or null, reporting
    /// this message.
    /// </summary>
    [Required(ErrorMessage = "Id不能为空")]
    public long? Id { get; set; }
}
