/*
 * Request shapes for supplier master data and supplier purchase-price records. Each has a query
 * DTO of optional filters, with Page and PageSize defaulting to 1 and 20, and an upsert DTO
 * checked by DataAnnotations. Both upserts reject a CompanyRefId or FactoryRefId below 1,
 * including an omitted id that stays at 0.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Dto.S0.Supply;

public class AdoS0SuppMasterQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Supp { get; set; }
    public string? SortName { get; set; }
    public string? CrTerms { get; set; }
    public string? Curr { get; set; }
    public string? Type { get; set; }
    /// <summary>
    /// TaxIn is nullable in the query, so the filter can be left unset, while the upsert's TaxIn
    /// defaults to true.
    /// </summary>
    public bool? TaxIn { get; set; }
    public string? TaxClass { get; set; }
    public string? PurContact { get; set; }
    public bool? IsActive { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0SuppMasterUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? DomainCode { get; set; }

    /// <summary>
    /// A Supp that is null, empty or only whitespace fails Required.
    /// </summary>
    [Required(ErrorMessage = "供应商编码不能为空")]
    public string Supp { get; set; } = string.Empty;
    public string? SortName { get; set; }
    public string? PurContact { get; set; }
    public string? CrTerms { get; set; }
    public string? Curr { get; set; }
    public string? Type { get; set; }
    public bool TaxIn { get; set; } = true;
    public string? TaxClass { get; set; }
    /// <summary>
    /// The four AP day fields are nullable ints with no Range check, so zero, negative or absent
    /// values pass validation.
    /// </summary>
    public int? APStartDay1 { get; set; }
    public int? APEndDay1 { get; set; }
    public int? APStartDay2 { get; set; }
    public int? APEndDay2 { get; set; }
    public string? Remark { get; set; }
    public bool IsActive { get; set; } = true;
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0SrmPurchaseQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? SupplierType { get; set; }
    public bool? IsActive { get; set; }
    public string? SupplierName { get; set; }
    public string? SupplierNumber { get; set; }
    public string? CurrencyType { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0SrmPurchaseUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? DomainCode { get; set; }
    /// <summary>
    /// IcitemId and SupplierId carry no Range check. Unlike the two ref ids above, an omitted id
    /// arrives as 0 and still passes validation.
    /// </summary>
    public long IcitemId { get; set; }
    public string? IcitemName { get; set; }
    public string? SupplierType { get; set; }
    public bool IsActive { get; set; } = true;
    public long SupplierId { get; set; }
    public string? SupplierName { get; set; }
    public string? SupplierNumber { get; set; }
    /// <summary>
    /// Price, tax, tariff, freight and quota values are optional decimals with no bounds checked
    /// here.
    /// </summary>
    public decimal? OrderPrice { get; set; }
    public string? CurrencyType { get; set; }
    public decimal? Taxrate { get; set; }
    public decimal? Tariff { get; set; }
    public decimal? Freight { get; set; }
    public string? PriceTerms { get; set; }
    public DateTime? EffectiveDate { get; set; }
    public DateTime? ExpiringDate { get; set; }
    public decimal? QuotaRate { get; set; }
    public int? LeadTime { get; set; }
    public decimal? QtyMin { get; set; }
    public decimal? PackagingQty { get; set; }
    public string? OrderRectorName { get; set; }
    public string? OrderRectorNum { get; set; }
    /// <summary>
    /// IsRequireGoods has no initializer and arrives false when omitted, while IsActive arrives
    /// true.
    /// </summary>
    public bool IsRequireGoods { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}
