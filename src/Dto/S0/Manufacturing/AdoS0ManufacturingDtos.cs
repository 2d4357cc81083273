/*
 * Request shapes for the manufacturing master-data endpoints. They come in pairs: a query DTO with
 * optional filters plus Page and PageSize, and an upsert DTO with the fields to write. The
 * DataAnnotations on the upsert DTOs are the only rules here. They require positive CompanyRefId
 * and FactoryRefId values and non-blank key codes. Pairs are scoped by the numeric CompanyRefId
 * and FactoryRefId, by a Domain string, or both. The classes hold no logic beyond property
 * defaults and the EffectivePage pass-through.
 */
using System.ComponentModel.DataAnnotations;

namespace Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;

/// <summary>
/// Filters for the standard-operation list. The nullable ids and strings can each be left out, and
/// Page and PageSize stay at 1 and 20 when the request does not set them.
/// </summary>
public class AdoS0StdOpMasterQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? Keyword { get; set; }
    public string? StdOp { get; set; }
    public string? MilestoneOp { get; set; }
    /// <summary>
    /// Page 3 with PageSize 20 covers rows 41 to 60 under a (page - 1) * pageSize offset, the
    /// formula ToPagedListAsync uses.
    /// </summary>
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    /// <summary>
    /// EffectivePage returns Page unchanged, with no clamping, so Page 0 stays 0 here.
    /// </summary>
    public int EffectivePage => Page;
}

public class AdoS0StdOpMasterUpsertDto
{
    /// <summary>
    /// Range(1, long.MaxValue) binds to RangeAttribute's double overload, since no long overload
    /// exists. An omitted id keeps the long default 0 and fails with the company-missing message,
    /// as does any negative id.
    /// </summary>
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// Domain carries no annotation, so an omitted value arrives as string.Empty rather than null.
    /// </summary>
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// Required rejects null, empty and whitespace-only strings by default. A body that leaves
    /// StdOp out therefore keeps the string.Empty initializer and still fails validation.
    /// </summary>
    [Required(ErrorMessage = "标准工序名称不能为空")]
    public string StdOp { get; set; } = string.Empty;
    public string? MilestoneOp { get; set; }
    /// <summary>
    /// CreateUser and UpdateUser are optional strings taken from the request body; nothing in this
    /// class fills them.
    /// </summary>
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

/// <summary>
/// Work-centre query scoped only by Domain and a keyword. Unlike the ref-id queries in this file,
/// it has no EffectivePage.
/// </summary>
public class AdoS0WorkCtrMasterQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0WorkCtrMasterUpsertDto
{
    [Required(ErrorMessage = "工作中心编码不能为空")]
    public string WorkCtr { get; set; } = string.Empty;
    public string? Descr { get; set; }
    public string? Department { get; set; }
    /// <summary>
    /// IsActive starts as true, so a body that omits it arrives as active.
    /// </summary>
    public bool IsActive { get; set; } = true;
    public string Domain { get; set; } = string.Empty;
    public string? CreateUser { get; set; }
    /// <summary>
    /// CreateTime and UpdateTime are nullable, so a body may carry no timestamps at all.
    /// </summary>
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0LineMasterQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? Keyword { get; set; }
    public string? Line { get; set; }
    public string? Workshop { get; set; }
    /// <summary>
    /// IsEnabled is a nullable bool, so a request can leave the filter unset, which is distinct
    /// from sending false.
    /// </summary>
    public bool? IsEnabled { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0LineMasterUpsertDto
{
    /// <summary>
    /// Same company check as the other upserts: an omitted or zero CompanyRefId falls below the
    /// minimum of 1.
    /// </summary>
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// Line is the only required text field here; the location fields below are all optional
    /// strings.
    /// </summary>
    [Required(ErrorMessage = "生产线编码不能为空")]
    public string Line { get; set; } = string.Empty;
    public string? Describe { get; set; }
    public string? LineType { get; set; }
    public string? LineCategory { get; set; }
    public string? Location { get; set; }
    public string? Workshop { get; set; }
    public string? VLocation { get; set; }
    public string? Location2 { get; set; }
    public string? Location3 { get; set; }
    public string? PickingLocation { get; set; }
    public string? MidLocation { get; set; }
    public bool IsActive { get; set; } = true;
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

/// <summary>
/// Domain is nullable in this query, whereas the work-centre query's Domain defaults to
/// string.Empty.
/// </summary>
public class AdoS0ProdLineDetailQueryDto
{
    public string? Domain { get; set; }
    public string? Part { get; set; }
    public string? Op { get; set; }
    public string? Site { get; set; }
    public string? Line { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0ProdLineDetailUpsertDto
{
    [Required(ErrorMessage = "物料编码不能为空")]
    public string Part { get; set; } = string.Empty;
    public string? Op { get; set; }
    public string? Site { get; set; }
    public string? Line { get; set; }
    /// <summary>
    /// Rate and SetupTime are nullable decimals with no Range check, so zero, negative or absent
    /// values all pass validation.
    /// </summary>
    public decimal? Rate { get; set; }
    public decimal? SetupTime { get; set; }
    public string? SkillNo { get; set; }
    public string? InternalEquipmentTypeCode { get; set; }
    public string? MoldTypeCode { get; set; }
    public int? StandardStaffCount { get; set; }
    public int? Start { get; set; }
    public bool IsActive { get; set; } = true;
    /// <summary>
    /// IsConfirm has no initializer and arrives false when omitted, while IsActive arrives true.
    /// </summary>
    public bool IsConfirm { get; set; }
    public string Domain { get; set; } = string.Empty;
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0MfgRoutingOpDetailQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? Keyword { get; set; }
    public bool? IsEnabled { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

/// <summary>
/// Only the two ref ids are validated here. Every code and text field, including RouteCode and
/// OperationCode, may be null.
/// </summary>
public class AdoS0MfgRoutingOpDetailUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    public string? RouteCode { get; set; }
    public string? RouteName { get; set; }
    public string? MaterialCode { get; set; }
    public string? OperationCode { get; set; }
    public string? OperationDescription { get; set; }
    public string? WorkCenterCode { get; set; }
    public string? MilestoneOperation { get; set; }
    /// <summary>
    /// Ufld1 to Ufld9 are nine optional text slots, and UDeci1 to UDeci5 are five optional decimal
    /// slots. None of them is validated.
    /// </summary>
    public string? Ufld1 { get; set; }
    public string? Ufld2 { get; set; }
    public decimal? UDeci1 { get; set; }
    public string? Ufld3 { get; set; }
    public string? Ufld4 { get; set; }
    public string? Ufld5 { get; set; }
    public decimal? UDeci2 { get; set; }
    public string? Ufld6 { get; set; }
    public string? Ufld7 { get; set; }
    public string? Ufld8 { get; set; }
    public decimal? UDeci3 { get; set; }
    public string? Ufld9 { get; set; }
    public decimal? UDeci4 { get; set; }
    public decimal? UDeci5 { get; set; }
    public string? SupplierCode { get; set; }
    /// <summary>
    /// OutsourcedLeadTime and SortNo are non-nullable ints, so an omitted value arrives as 0.
    /// </summary>
    public int OutsourcedLeadTime { get; set; }
    public int SortNo { get; set; }
    public bool IsEnabled { get; set; } = true;
    public bool IsConfirm { get; set; }
    public int? CommentIndex { get; set; }
    public string? CreateUser { get; set; }
    public string? UpdateUser { get; set; }
}

public class AdoS0MfgWorkOrderControlQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? Keyword { get; set; }
    public bool? IsEnabled { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0MfgWorkOrderControlUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    [Required(ErrorMessage = "工单控制参数编码不能为空")]
    public string Code { get; set; } = string.Empty;
    /// <summary>
    /// Name is not annotated, so an omitted Name stays string.Empty and passes, while a blank Code
    /// fails.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public string? ControlType { get; set; }
    public string? ParamValue { get; set; }
    public string? Remark { get; set; }
    public bool IsEnabled { get; set; } = true;
}

/// <summary>
/// Carries only the Domain whose work-order control settings are requested; an omitted domain
/// arrives as string.Empty.
/// </summary>
public class AdoS0WorkOrdControlGetDto
{
    public string Domain { get; set; } = string.Empty;
}

public class AdoS0WorkOrdControlUpsertDto
{
    /// <summary>
    /// Id is nullable and is the only Id property among the upsert DTOs in this file, so a body can
    /// either name a record or leave it null.
    /// </summary>
    public long? Id { get; set; }
    public string Domain { get; set; } = string.Empty;
    /// <summary>
    /// EnteringPer, PaintingPer and IssuedInterval are nullable decimals with no Range check.
    /// </summary>
    public decimal? EnteringPer { get; set; }
    public decimal? PaintingPer { get; set; }
    public decimal? IssuedInterval { get; set; }
    /// <summary>
    /// These flags have no initializer and arrive false when omitted; only IsActive below defaults
    /// to true.
    /// </summary>
    public bool PostVarsatSFC { get; set; }
    public bool IsIssued { get; set; }
    public bool IsPrintRejectBarcode { get; set; }
    public bool IsPrintScrapBarcode { get; set; }
    public bool IsQualityConfirm { get; set; }
    public bool IsActive { get; set; } = true;
    public bool IsConfirm { get; set; }
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0ProductStructureQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public bool? IsEnabled { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0ProductStructureUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// ParentMaterialId and ComponentMaterialId have no Range check. Unlike the two ref ids, an
    /// omitted id arrives as 0 and still passes validation.
    /// </summary>
    public long ParentMaterialId { get; set; }
    public long ComponentMaterialId { get; set; }
    /// <summary>
    /// Qty defaults to 1 when omitted, while Scrap and QtyConsumed default to 0.
    /// </summary>
    public decimal Qty { get; set; } = 1m;
    public string? UM { get; set; }
    public decimal Scrap { get; set; }
    public decimal QtyConsumed { get; set; }
    public int? LineOp { get; set; }
    public string? Refs { get; set; }
    public string? Remark { get; set; }
    /// <summary>
    /// StartEff and EndEff are independent nullable dates; either may be left null.
    /// </summary>
    public DateTime? StartEff { get; set; }
    public DateTime? EndEff { get; set; }
    public string? StructureType { get; set; }
    public bool IsEnabled { get; set; } = true;
    /// <summary>
    /// OpNos is nullable with no initializer, so an omitted field arrives as null, which is
    /// distinct from an empty list.
    /// </summary>
    public List<int>? OpNos { get; set; }
}

public class AdoS0MfgPersonSkillQueryDto
{
    public long? CompanyRefId { get; set; }
    public long? FactoryRefId { get; set; }
    public string? Keyword { get; set; }
    public bool? IsEnabled { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0MfgPersonSkillUpsertDto
{
    [Range(1, long.MaxValue, ErrorMessage = "公司不能为空")]
    public long CompanyRefId { get; set; }

    [Range(1, long.MaxValue, ErrorMessage = "工厂不能为空")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// A blank or whitespace-only skill code fails Required; Name below is optional and defaults to
    /// string.Empty.
    /// </summary>
    [Required(ErrorMessage = "人员技能编码不能为空")]
    public string Code { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string? SkillLevel { get; set; }
    public string? Remark { get; set; }
    public bool IsEnabled { get; set; } = true;
}

public class AdoS0EmpSkillsQueryDto
{
    public string? Domain { get; set; }
    public string? Employee { get; set; }
    public string? Site { get; set; }
    public string? SkillNo { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0EmpSkillsUpsertDto
{
    /// <summary>
    /// Employee and SkillNo are the two required keys; the remaining fields, including
    /// EfficiencyCoefficient, may be null.
    /// </summary>
    [Required(ErrorMessage = "员工编码不能为空")]
    public string Employee { get; set; } = string.Empty;
    public string? EmployeeId { get; set; }
    public string? EmployeeName { get; set; }
    public string? Site { get; set; }

    [Required(ErrorMessage = "技能编码不能为空")]
    public string SkillNo { get; set; } = string.Empty;
    public string? SkillDescription { get; set; }
    public string? SkillLevel { get; set; }
    public decimal? EfficiencyCoefficient { get; set; }
    public DateTime? DateSkill { get; set; }
    public string Domain { get; set; } = string.Empty;
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0LineSkillMasterQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// Holds one production-line job together with its required skills. ProdLine and JOBNo must both be
/// non-blank, and Skills holds one detail DTO per skill.
/// </summary>
public class AdoS0LineSkillMasterUpsertDto
{
    public string Domain { get; set; } = string.Empty;

    [Required(ErrorMessage = "生产线编码不能为空")]
    public string ProdLine { get; set; } = string.Empty;

    [Required(ErrorMessage = "线体岗位编码不能为空")]
    public string JOBNo { get; set; } = string.Empty;
    public string? JOBDescr { get; set; }
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
    /// <summary>
    /// Skills is initialized to an empty list, so a body without the array arrives with an empty
    /// list rather than null.
    /// </summary>
    public List<AdoS0LineSkillDetailUpsertDto> Skills { get; set; } = new();
}

public class AdoS0LineSkillDetailUpsertDto
{
    /// <summary>
    /// PersonSkillId is a plain long with no Range check, so a missing id arrives as 0.
    /// </summary>
    public long PersonSkillId { get; set; }
    public string? RequiredLevel { get; set; }
    public string? Remark { get; set; }
    public DateTime? EffectiveDate { get; set; }
    public bool IsEnabled { get; set; } = true;
}

/// <summary>
/// Scoped by FactoryRefId alone, with no company id, plus material and element code filters.
/// </summary>
public class AdoS0MfgPreprocessElementQueryDto
{
    public long? FactoryRefId { get; set; }
    public string? MaterialCode { get; set; }
    public string? ElementCode { get; set; }
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
    public int EffectivePage => Page;
}

public class AdoS0ItemOpConditionQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public string? ItemNum { get; set; }
    public string? Op { get; set; }
    public string? Line { get; set; }
    public string? Typed { get; set; }
    public string? ItemCode { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// ItemNum must be non-blank. IsMain has no initializer and arrives false when omitted.
/// </summary>
public class AdoS0ItemOpConditionUpsertDto
{
    public string Domain { get; set; } = string.Empty;

    [Required(ErrorMessage = "物料编码不能为空")]
    public string ItemNum { get; set; } = string.Empty;
    public string? Op { get; set; }
    public string? Line { get; set; }
    public string? Typed { get; set; }
    public string? ItemCode { get; set; }
    public string? Descr { get; set; }
    public bool IsMain { get; set; }
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0DevMonitorQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0DevMonitorUpsertDto
{
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// DeviceNumber and MessageCode are both required, so a parameter row needs both codes to pass
    /// validation.
    /// </summary>
    [Required(ErrorMessage = "设备编码不能为空")]
    public string DeviceNumber { get; set; } = string.Empty;
    public string? DeviceDescr { get; set; }

    [Required(ErrorMessage = "参数编码不能为空")]
    public string MessageCode { get; set; } = string.Empty;
    public string? CodeDescr { get; set; }
    public string? ValueType { get; set; }
    public string? UM { get; set; }
    /// <summary>
    /// StdValue is text, while TopLimit and LowLimit are nullable decimals, so the standard value
    /// is held in a different type from its bounds.
    /// </summary>
    public string? StdValue { get; set; }
    public decimal? TopLimit { get; set; }
    public decimal? LowLimit { get; set; }
    public string? Ufld1 { get; set; }
    public string? CreateUser { get; set; }
    public DateTime? CreateTime { get; set; }
    public string? UpdateUser { get; set; }
    public DateTime? UpdateTime { get; set; }
}

public class AdoS0MfgSopFileTypeQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

public class AdoS0MfgSopFileTypeUpsertDto
{
    public string Domain { get; set; } = string.Empty;

    /// <summary>
    /// ImageTypeID is the only required field; a blank or whitespace-only code fails.
    /// </summary>
    [Required(ErrorMessage = "SOP 文件类型编码不能为空")]
    public string ImageTypeID { get; set; } = string.Empty;
    public string? Descr { get; set; }
}

public class AdoS0MfgSopDocumentQueryDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Keyword { get; set; }
    public int Page { get; set; } = 1;
    public int PageSize { get; set; } = 20;
}

/// <summary>
/// No field here is annotated, so any body passes validation, even one with every field absent.
/// SortID is nullable.
/// </summary>
public class AdoS0MfgSopDocumentUpsertDto
{
    public string Domain { get; set; } = string.Empty;
    public string? Line { get; set; }
    public string? ItemNum { get; set; }
    public string? Op { get; set; }
    public string? ImageTypeID { get; set; }
    public string? Path { get; set; }
    public string? Descr { get; set; }
    public string? Rev { get; set; }
    public int? SortID { get; set; }
}
