/*
 * Request shapes for master data records: each record kind has a query DTO with optional filters
 * and paging, and an upsert DTO with the record's fields. Query DTOs keep every filter nullable
 * and start at Page 1 with PageSize 20, so an empty request still binds to a usable page. When
 * DataAnnotations validation runs, the upsert DTOs reject a company or factory id below 1. Every
 * upsert DTO except AdoS0BarcodeRuleUpsertDto and AdoS0TaskAssignmentUpsertDto also rejects a
 * blank code field, each with its attached message. Fields without attributes pass through
 * unchecked.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Dto.S0.Warehouse;

/// <summary>
/// Every filter is nullable, so a caller can send any subset; only the paging fields have defaults.
/// </summary>
public class AdoS0BarcodeRuleQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Customer { get; set; }
    public string? Type { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// An empty request arrives with Page 1 and PageSize 20. There is no range attribute, so 0 or
    /// negative values also pass through this DTO unchanged.
    /// </summary>
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Apart from the two scope ids, nothing here is validated, so a rule can be saved with every part
/// left null.
/// </summary>
public class AdoS0BarcodeRuleUpsertDto
{
    /// <summary>
    /// Range rejects anything below 1. Because long defaults to 0, an omitted company id fails with
    /// this message instead of binding silently to 0.
    /// </summary>
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// The domain code is free text, and nothing checks that it matches the company or factory ids
    /// above.
    /// </summary>
    public string? DomainCode { get; set; }
    public string? Customer { get; set; }
    public string? Type { get; set; }
    /// <summary>
    /// WaterRules, WaterLen and Separator are independent optional values; nothing here ties
    /// WaterLen to the length of WaterRules.
    /// </summary>
    public string? WaterRules { get; set; }
    public int? WaterLen { get; set; }
    public string? Separator { get; set; }
    /// <summary>
    /// From here the rule carries twelve numbered slots, each a string, its length and a note. The
    /// DTO does not check that a slot's length agrees with its string, or that FirmLength matches
    /// their total.
    /// </summary>
    public int? FirmLength { get; set; }
    public string? FirmString1 { get; set; }
    public int? FirmStringLen1 { get; set; }
    public string? FirmString1Note { get; set; }
    public string? FirmString2 { get; set; }
    public int? FirmStringLen2 { get; set; }
    public string? FirmString2Note { get; set; }
    public string? FirmString3 { get; set; }
    public int? FirmStringLen3 { get; set; }
    public string? FirmString3Note { get; set; }
    public string? FirmString4 { get; set; }
    public int? FirmStringLen4 { get; set; }
    public string? FirmString4Note { get; set; }
    public string? FirmString5 { get; set; }
    public int? FirmStringLen5 { get; set; }
    public string? FirmString5Note { get; set; }
    public string? FirmString6 { get; set; }
    public int? FirmStringLen6 { get; set; }
    public string? FirmString6Note { get; set; }
    public string? FirmString7 { get; set; }
    public int? FirmStringLen7 { get; set; }
    public string? FirmString7Note { get; set; }
    public string? FirmString8 { get; set; }
    public int? FirmStringLen8 { get; set; }
    public string? FirmString8Note { get; set; }
    public string? FirmString9 { get; set; }
    public int? FirmStringLen9 { get; set; }
    public string? FirmString9Note { get; set; }
    public string? FirmString10 { get; set; }
    public int? FirmStringLen10 { get; set; }
    public string? FirmString10Note { get; set; }
    public string? FirmString11 { get; set; }
    public int? FirmStringLen11 { get; set; }
    public string? FirmString11Note { get; set; }
    public string? FirmString12 { get; set; }
    public int? FirmStringLen12 { get; set; }
    public string? FirmString12Note { get; set; }
    /// <summary>
    /// Audit names come from the caller as optional strings; the DTO neither fills nor checks them.
    /// </summary>
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0LabelTypeQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Class is a separate optional filter alongside the free-text Keyword.
    /// </summary>
    public string? Class { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Unlike the barcode rule, this body requires a type code as well as the two scope ids.
/// </summary>
public class AdoS0LabelTypeUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// Required fails on null, on the empty string the initializer supplies when the field is
    /// omitted, and on whitespace-only text, because AllowEmptyStrings is left false.
    /// </summary>
    [Required(ErrorMessage = "标签类型编码不能为空")]
    public string BarType { get; set; } = string.Empty;
    public string? DomainCode { get; set; }
    public string? Class { get; set; }
    public string? InputString { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0DepartmentQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// IsActive is nullable here, so a query can leave it unset instead of being forced to true or
    /// false.
    /// </summary>
    public bool? IsActive { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0DepartmentUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "部门编码不能为空")]
    public string Department { get; set; } = string.Empty;
    public string? Descr { get; set; }
    /// <summary>
    /// Defaults to true, so a body that omits IsActive binds as active; only an explicit false
    /// binds it as inactive.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0EmployeeQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Department and a nullable IsActive sit beside the keyword as extra optional filters.
    /// </summary>
    public string? Department { get; set; }
    public bool? IsActive { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Only the scope ids and the employee code are checked, so the contact, status and date fields may
/// all be null.
/// </summary>
public class AdoS0EmployeeUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "员工编码不能为空")]
    public string Employee { get; set; } = string.Empty;
    public string? Name { get; set; }
    public string? Sex { get; set; }
    public string? Phone { get; set; }
    public string? Email { get; set; }
    /// <summary>
    /// The three dates are independent nullable values; nothing here requires DateEmployed to come
    /// before DateTerminated.
    /// </summary>
    public DateTime? BirthDate { get; set; }
    public string? Department { get; set; }
    public DateTime? DateEmployed { get; set; }
    public string? EmploymentStatus { get; set; }
    public string? MaritalStatus { get; set; }
    public string? JobTitle { get; set; }
    public DateTime? DateTerminated { get; set; }
    public string? WorkCtr { get; set; }
    public string? CarId { get; set; }
    public string? DefaultWorkLocation { get; set; }
    public bool IsActive { get; set; } = true;
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

/// <summary>
/// Cost centre filters cover only scope, domain and keyword; there is no status filter.
/// </summary>
public class AdoS0CostCtrQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// This body has no IsActive field.
/// </summary>
public class AdoS0CostCtrUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// An omitted, empty or whitespace-only code fails validation with this message.
    /// </summary>
    [Required(ErrorMessage = "成本中心编码不能为空")]
    public string CostCtr { get; set; } = string.Empty;
    public string? Descr { get; set; }
    public string? Ufld1 { get; set; }
    /// <summary>
    /// EffTime is an optional timestamp with no range check.
    /// </summary>
    public DateTime? EffTime { get; set; }
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0LocationQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Typed and the nullable IsActive narrow a keyword search.
    /// </summary>
    public string? Typed { get; set; }
    public bool? IsActive { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0LocationUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "库位编码不能为空")]
    public string Location { get; set; } = string.Empty;
    public string? Descr { get; set; }
    /// <summary>
    /// Storer, Typed and PhysicalAddress are free text with no length or format attributes.
    /// </summary>
    public string? Storer { get; set; }
    public string? Typed { get; set; }
    public string? PhysicalAddress { get; set; }
    public bool IsActive { get; set; } = true;
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0LocationShelfQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    /// <summary>
    /// An optional Location narrows the shelves, alongside keyword and paging.
    /// </summary>
    public string? Location { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Both a location code and a shelf code are required; the DTO does not check that the location
/// exists.
/// </summary>
public class AdoS0LocationShelfUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "库位编码不能为空")]
    public string Location { get; set; } = string.Empty;

    /// <summary>
    /// This is validated independently of Location above, so each blank code yields its own error
    /// message.
    /// </summary>
    [Required(ErrorMessage = "货架编码不能为空")]
    public string InvShelf { get; set; } = string.Empty;
    public string? Descr { get; set; }
    public string? Area { get; set; }
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0NbrTypeQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Dept, NbrClass and the nullable IsActive combine with the keyword as independent optional
    /// filters.
    /// </summary>
    public string? Dept { get; set; }
    public string? NbrClass { get; set; }
    public bool? IsActive { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0NbrTypeUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "单号类型编码不能为空")]
    public string NbrType { get; set; } = string.Empty;
    public string? Dept { get; set; }
    public string? NbrClass { get; set; }
    public string? Descr1 { get; set; }
    /// <summary>
    /// The record defaults to active unless the body sends false.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0NbrControlQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// The number type code is the required key here, and the body holds up to three optional prefixes.
/// </summary>
public class AdoS0NbrControlUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "单号类型编码不能为空")]
    public string NbrType { get; set; } = string.Empty;
    public string? Description { get; set; }
    public string? NbrPre1 { get; set; }
    public string? NbrPre2 { get; set; }
    public string? NbrPre3 { get; set; }
    /// <summary>
    /// The three values are independent nullable ints. Nothing here relates them, so any ordering
    /// between initial, minimum and maximum is left to the code that consumes the DTO.
    /// </summary>
    public int? IniValue { get; set; }
    public int? MinValue { get; set; }
    public int? MaxValue { get; set; }
    /// <summary>
    /// The three Allow flags and IsDateType are plain bools, so each binds false when omitted.
    /// </summary>
    public bool AllowReset { get; set; }
    public bool AllowSkip { get; set; }
    public bool AllowManual { get; set; }
    public string? DateType { get; set; }
    public bool IsDateType { get; set; }
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0ItemPackQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// PackingType and the nullable IsActive combine with the keyword as optional filters.
    /// </summary>
    public string? PackingType { get; set; }
    public bool? IsActive { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0ItemPackUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// The item number is the only required text; quantities, weight and dimensions are all
    /// optional.
    /// </summary>
    [Required(ErrorMessage = "物料编码不能为空")]
    public string ItemNum { get; set; } = string.Empty;
    /// <summary>
    /// Decimal fields carry no Range, so zero or negative quantities and sizes pass this DTO
    /// unchanged.
    /// </summary>
    public decimal? PackingQty { get; set; }
    public decimal? SmallPackingQty { get; set; }
    public string? PackingType { get; set; }
    public decimal? NetWeight { get; set; }
    public string? WeightUM { get; set; }
    public decimal? Length { get; set; }
    public decimal? Width { get; set; }
    public decimal? High { get; set; }
    public string? IssSpecific { get; set; }
    public string? CustItem { get; set; }
    public string? Remark { get; set; }
    public bool IsActive { get; set; } = true;
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0EmpWorkDutyQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Employee and Location narrow the search beside the keyword.
    /// </summary>
    public string? Employee { get; set; }
    public string? Location { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0EmpWorkDutyUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// The employee code is the only required text in this body.
    /// </summary>
    [Required(ErrorMessage = "员工编码不能为空")]
    public string Employee { get; set; } = string.Empty;
    /// <summary>
    /// ItemNum1 and ItemNum2 are independent optional values, with no check that either one is set.
    /// </summary>
    public string? ItemNum1 { get; set; }
    public string? ItemNum2 { get; set; }
    public string? Location { get; set; }
    public string? ProdLine { get; set; }
    public string? Duty { get; set; }
    public string? EmpType { get; set; }
    public string? Ufld2 { get; set; }
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0TaskAssignmentQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? DomainCode { get; set; }
    public string? Keyword { get; set; }
    /// <summary>
    /// Rwlx, Zt and Sqr are each an optional filter in addition to the keyword.
    /// </summary>
    public string? Rwlx { get; set; }
    public string? Zt { get; set; }
    public string? Sqr { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Apart from the scope ids nothing is required, so every other field may be null.
/// </summary>
public class AdoS0TaskAssignmentUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// Tcrq and Xqsj are unrelated by any check here, and Sl is a nullable decimal with no range
    /// limit.
    /// </summary>
    public DateTime? Tcrq { get; set; }
    public string? Sqr { get; set; }
    public string? Rwlx { get; set; }
    public string? Wlbm { get; set; }
    public decimal? Sl { get; set; }
    public string? Rqpc { get; set; }
    public string? Yskw { get; set; }
    public string? Mdkw { get; set; }
    public DateTime? Xqsj { get; set; }
    public string? Clr { get; set; }
    public string? Bz { get; set; }
    public string? Zt { get; set; }
    public string? DomainCode { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}
