/*
 * Holds a flat set of string error codes, each the letter S plus five digits: the first two digits
 * group related failures and the last three number them within the group.
 */
namespace Admin.NET.Plugin.DradaVo.Infrastructure;

/// <summary>
/// Every member is a compile-time constant, so assemblies that reference one embed its literal
/// value and must be rebuilt if it changes.
/// </summary>
public static class AdoS0ErrorCodes
{
    /// <summary>
    /// Group 01 covers failures common to any record: lookup, validation, references, uniqueness,
    /// deletion, status, detail lines and version conflicts.
    /// </summary>
    public const string RecordNotFound = "S01001";
    public const string InvalidRequest = "S01002";
    public const string InvalidReference = "S01003";
    public const string DuplicateCode = "S01004";
    public const string DuplicateName = "S01005";
    public const string DeleteBlocked = "S01006";
    public const string InvalidStatusOperation = "S01007";
    public const string DetailRequired = "S01008";
    public const string DuplicateDetailItem = "S01009";
    public const string DataVersionConflict = "S01010";
    /// <summary>
    /// 999 stands apart from the sequential 001–010 codes, leaving room to add general codes below
    /// it.
    /// </summary>
    public const string InternalServerError = "S01999";

    public const string CustomerCodeExists = "S02001";
    public const string MaterialCodeExists = "S02002";
    public const string OrderPriorityRuleCodeExists = "S02003";
    public const string SupplierCodeExists = "S02004";

    /// <summary>
    /// Group 03 is shared: 001–004 concern BOM items and quantities, while 005–010 concern routing
    /// operations and the references they use.
    /// </summary>
    public const string BomItemRequired = "S03001";
    public const string BomItemDuplicate = "S03002";
    public const string BomParentConflict = "S03003";
    public const string BomQtyDenominatorZero = "S03004";

    public const string RoutingOperationRequired = "S03005";
    public const string StandardOperationReferenceInvalid = "S03006";
    public const string MaterialReferenceInvalid = "S03007";
    public const string PreprocessElementReferenceInvalid = "S03008";
    public const string ElementParamReferenceInvalid = "S03009";
    public const string PersonSkillReferenceInvalid = "S03010";

    /// <summary>
    /// Group 04 holds only duplicate-code errors, one per entity kind, numbered 001 to 011.
    /// </summary>
    public const string DepartmentCodeExists = "S04001";
    public const string EmployeeCodeExists = "S04002";
    public const string CostCtrCodeExists = "S04003";
    public const string LocationCodeExists = "S04004";
    public const string LocationShelfCodeExists = "S04005";
    public const string BarcodeRuleCodeExists = "S04006";
    public const string LabelTypeCodeExists = "S04007";
    public const string NbrTypeCodeExists = "S04008";
    public const string NbrControlCodeExists = "S04009";
    public const string ItemPackCodeExists = "S04010";
    public const string TaskAssignmentCodeExists = "S04011";
}
