/*
 * Request shapes for sales-side master data: customers, items, item substitutes, priority codes
 * and substitute schemes. Query DTOs carry optional filters plus Page and PageSize, which default
 * to 1 and 20. The customer, item and priority-code upserts use DataAnnotations to require
 * positive CompanyRefId and FactoryRefId values, and the customer and item upserts also require a
 * non-blank key code. The three ToggleActive DTOs each hold only an IsActive bool, which arrives
 * false when the body omits it.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Dto.S0.Sales;

public class AdoS0CustMasterQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Cust { get; set; }
    public string? SortName { get; set; }
    public string? Curr { get; set; }
    public string? Slspsn1 { get; set; }
    public string? ShipTo { get; set; }
    /// <summary>
    /// IsActive and IsConfirm are nullable here, so a query can leave either filter unset instead
    /// of sending false.
    /// </summary>
    public bool? IsActive { get; set; }
    public bool? IsConfirm { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0CustMasterUpsertDto
{
    /// <summary>
    /// An omitted company id keeps the default 0, which is below the Range minimum of 1, so
    /// validation fails with the company-missing message.
    /// </summary>
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? DomainCode { get; set; }

    /// <summary>
    /// Required rejects a Cust that is null, empty or only whitespace.
    /// </summary>
    [Required(ErrorMessage = "客户编码不能为空")]
    public string Cust { get; set; } = string.Empty;
    public string? SortName { get; set; }
    public string? Curr { get; set; }
    public string? Slspsn1 { get; set; }
    public string? Slspsn2 { get; set; }
    public string? ShipTo { get; set; }
    public string? TaxClass { get; set; }
    /// <summary>
    /// TaxIn defaults to true and IsActive to true, while IsConfirm arrives false when the body
    /// omits it.
    /// </summary>
    public bool TaxIn { get; set; } = true;
    public string? CustClass { get; set; }
    public string? Remarks { get; set; }
    public bool IsActive { get; set; } = true;
    public bool IsConfirm { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0CustMasterToggleActiveDto
{
    /// <summary>
    /// A body without IsActive binds to false.
    /// </summary>
    public bool IsActive { get; set; }
}

/// <summary>
/// Filters items by DomainCode alongside the two ref ids; every filter is optional.
/// </summary>
public class AdoS0ItemMasterQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? ItemNum { get; set; }
    public string? Descr { get; set; }
    public string? Descr1 { get; set; }
    public string? ItemType { get; set; }
    public string? PurMfg { get; set; }
    public string? Location { get; set; }
    public string? Status { get; set; }
    public bool? IsActive { get; set; }
    public bool? IsConfirm { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0ItemMasterUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? DomainCode { get; set; }

    [Required(ErrorMessage = "物料编码不能为空")]
    public string ItemNum { get; set; } = string.Empty;
    /// <summary>
    /// Descr is not annotated, so it defaults to string.Empty and passes validation when omitted,
    /// unlike ItemNum.
    /// </summary>
    public string Descr { get; set; } = string.Empty;
    public string? Descr1 { get; set; }
    public string? PkgCode { get; set; }
    public string? UM { get; set; }
    public string? PurMfg { get; set; }
    public string? Drawing { get; set; }
    public string? ItemType { get; set; }
    public string? Location { get; set; }
    public string? DefaultShelf { get; set; }
    public bool KeyItem { get; set; }
    public string? Status { get; set; }
    public decimal? NetWeight { get; set; }
    public string? NetWeightUM { get; set; }
    public bool Inspect { get; set; }
    public int? PurLT { get; set; }
    public int? InsLT { get; set; }
    public int? MfgLT { get; set; }
    public decimal? Length { get; set; }
    public decimal? Size { get; set; }
    public string? SizeUM { get; set; }
    public bool IssuePolicy { get; set; }
    public int? MfgMttr { get; set; }
    public string? LocationType { get; set; }
    public string? CommodityCode { get; set; }
    public string? Rev { get; set; }
    /// <summary>
    /// MaxOrd, MinOrd, OrdMult and MinOrdSales are separate nullable decimals, each of which may be
    /// null.
    /// </summary>
    public decimal? MaxOrd { get; set; }
    public decimal? MinOrd { get; set; }
    public decimal? OrdMult { get; set; }
    public decimal? MinOrdSales { get; set; }
    public bool AutoLotNums { get; set; }
    public bool Install { get; set; }
    public decimal? SafetyStk { get; set; }
    public int? DaysBetweenPM { get; set; }
    public int? ExpireAlarmDay { get; set; }
    public decimal? StockTurnOver { get; set; }
    public bool LotSerialControl { get; set; }
    public bool AllocateSingleLot { get; set; }
    public string? Planner { get; set; }
    public bool TraceDetail { get; set; }
    public bool IsMainMas { get; set; }
    public string? Remark { get; set; }
    public string? EMTType { get; set; }
    public string? OwnerApplication { get; set; }
    public int? BOMDesign { get; set; }
    public int? RoutingDes { get; set; }
    public bool IsActive { get; set; } = true;
    public bool IsConfirm { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0ItemMasterToggleActiveDto
{
    public bool IsActive { get; set; }
}

/// <summary>
/// Domain is nullable here, so the query can leave it unset.
/// </summary>
public class AdoS0ItemSubstituteDetailQueryDto
{
    public string? Domain { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0ItemSubstituteDetailUpsertDto
{
    /// <summary>
    /// None of the three item codes is annotated. Each defaults to string.Empty, so a body lacking
    /// them still passes validation.
    /// </summary>
    public string ParentItem { get; set; } = string.Empty;
    public string ItemNum { get; set; } = string.Empty;
    public string SubstituteItem { get; set; } = string.Empty;
    public decimal? SubstituteQty { get; set; }
    public string? Remark { get; set; }
    public string Domain { get; set; } = string.Empty;
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0PriorityCodeQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Descr { get; set; }
    public int? Priority { get; set; }
    public string? SourceTable { get; set; }
    public string? SourceColumn { get; set; }
    public string? Value { get; set; }
    public bool? IsActive { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0PriorityCodeUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? DomainCode { get; set; }
    public string Descr { get; set; } = string.Empty;
    public string? Value { get; set; }
    /// <summary>
    /// Priority has no initializer and arrives 0 when omitted, while OrderByCode arrives 1.
    /// </summary>
    public int Priority { get; set; }
    public int OrderByCode { get; set; } = 1;
    public string? SourceTable { get; set; }
    public string? SourceColumn { get; set; }
    public string? SourceType { get; set; }
    public string? SourceId { get; set; }
    public string? ValueType { get; set; }
    public string? ValueId { get; set; }
    public bool IsActive { get; set; } = true;
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0PriorityCodeToggleActiveDto
{
    public bool IsActive { get; set; }
}

/// <summary>
/// Unlike the other queries here, this one filters by CompanyId and FactoryId rather than the RefId
/// names, and it has no Keyword.
/// </summary>
public class AdoS0SubstituteSchemeQueryDto
{
    public long? CompanyId { get; set; }
    public long? FactoryId { get; set; }
    public string? SubstituteCode { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}
