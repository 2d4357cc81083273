/*
 * Maps seven warehouse master-data tables to SqlSugar entity classes, one class per table.
 * Attributes declare each table's column names, lengths, nullability and unique indexes. Every
 * class has the same frame: a database-generated bigint key, company and factory reference ids, a
 * domain code, and create and update audit columns. Each declared unique index starts with
 * DomainCode, so business codes only need to be distinct within one domain; the work-duty table
 * declares no unique index. Properties marked IsIgnore hold display values with no column behind
 * them, and SqlSugar never loads or saves them.
 */
using System;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Entity.S0.Warehouse;

/*
 * 通用工厂仓储主数据表结构。
 * - rec_id → Id（自增主键）
 * - company_ref_id/factory_ref_id 关联公司与工厂
 */

// [ADO_S0_BarCodeNbr] 条码规则主数据
// 唯一键: DomainCode + Customer + Type
[SugarTable("ado_s0_wh_barcode_nbr", "条码规则主数据（复刻 BarCodeNbr）")]
[SugarIndex("uk_ado_s0_wh_bcn_domain_customer_type", nameof(DomainCode), OrderByType.Asc, nameof(Customer), OrderByType.Asc, nameof(Type), OrderByType.Asc, true)]
public class AdoS0BarCodeNbr
{
    /// <summary>
    /// Identity column: the database assigns the value on insert. A newly built entity keeps its
    /// default of 0 in memory unless the caller reads the generated key back after inserting.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    /// <summary>
    /// Plain non-nullable bigint with no foreign key declared. An entity whose company and factory
    /// ids are never set is stored with 0 in both.
    /// </summary>
    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    /// <summary>
    /// First column of the unique key. It defaults to an empty string instead of null, so the
    /// non-nullable column always receives a value.
    /// </summary>
    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Customer and Type complete the unique key but are nullable. Whether two rows with null in
    /// the same key column count as duplicates depends on how the database treats nulls in unique
    /// indexes.
    /// </summary>
    [SugarColumn(ColumnName = "customer", ColumnDescription = "客户/供应商编码", Length = 100, IsNullable = true)]
    public string? Customer { get; set; }

    [SugarColumn(ColumnName = "type", ColumnDescription = "条码类型", Length = 50, IsNullable = true)]
    public string? Type { get; set; }

    /// <summary>
    /// The rule text and WaterLen below are both nullable, and nothing here ties them together. A
    /// rule can be stored without a length, or a length without a rule.
    /// </summary>
    [SugarColumn(ColumnName = "water_rules", ColumnDescription = "流水规则", Length = 100, IsNullable = true)]
    public string? WaterRules { get; set; }

    [SugarColumn(ColumnName = "water_len", ColumnDescription = "流水长度", IsNullable = true)]
    public int? WaterLen { get; set; }

    [SugarColumn(ColumnName = "separator", ColumnDescription = "分隔符", Length = 20, IsNullable = true)]
    public string? Separator { get; set; }

    /// <summary>
    /// Nullable, with no check against the sum of the FirmStringLen values that follow.
    /// </summary>
    [SugarColumn(ColumnName = "firm_length", ColumnDescription = "固定长度", IsNullable = true)]
    public int? FirmLength { get; set; }

    /// <summary>
    /// Twelve numbered slots repeat one pattern: a value of up to 100 characters, an int length and
    /// a note of up to 200 characters. All three are nullable and have no column description. Each
    /// slot is separate columns, so a thirteenth slot would need a new property triple and a schema
    /// change.
    /// </summary>
    [SugarColumn(ColumnName = "firm_string1", Length = 100, IsNullable = true)] public string? FirmString1 { get; set; }
    /// <summary>
    /// Column names put the slot number in different places. The length column has it after "len"
    /// (firm_string_len1), while the value and note have it after "string" (firm_string1_note).
    /// Keep that pattern when adding or renaming slots.
    /// </summary>
    [SugarColumn(ColumnName = "firm_string_len1", IsNullable = true)] public int? FirmStringLen1 { get; set; }
    [SugarColumn(ColumnName = "firm_string1_note", Length = 200, IsNullable = true)] public string? FirmString1Note { get; set; }

    [SugarColumn(ColumnName = "firm_string2", Length = 100, IsNullable = true)] public string? FirmString2 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len2", IsNullable = true)] public int? FirmStringLen2 { get; set; }
    [SugarColumn(ColumnName = "firm_string2_note", Length = 200, IsNullable = true)] public string? FirmString2Note { get; set; }

    [SugarColumn(ColumnName = "firm_string3", Length = 100, IsNullable = true)] public string? FirmString3 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len3", IsNullable = true)] public int? FirmStringLen3 { get; set; }
    [SugarColumn(ColumnName = "firm_string3_note", Length = 200, IsNullable = true)] public string? FirmString3Note { get; set; }

    [SugarColumn(ColumnName = "firm_string4", Length = 100, IsNullable = true)] public string? FirmString4 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len4", IsNullable = true)] public int? FirmStringLen4 { get; set; }
    [SugarColumn(ColumnName = "firm_string4_note", Length = 200, IsNullable = true)] public string? FirmString4Note { get; set; }

    [SugarColumn(ColumnName = "firm_string5", Length = 100, IsNullable = true)] public string? FirmString5 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len5", IsNullable = true)] public int? FirmStringLen5 { get; set; }
    [SugarColumn(ColumnName = "firm_string5_note", Length = 200, IsNullable = true)] public string? FirmString5Note { get; set; }

    [SugarColumn(ColumnName = "firm_string6", Length = 100, IsNullable = true)] public string? FirmString6 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len6", IsNullable = true)] public int? FirmStringLen6 { get; set; }
    [SugarColumn(ColumnName = "firm_string6_note", Length = 200, IsNullable = true)] public string? FirmString6Note { get; set; }

    [SugarColumn(ColumnName = "firm_string7", Length = 100, IsNullable = true)] public string? FirmString7 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len7", IsNullable = true)] public int? FirmStringLen7 { get; set; }
    [SugarColumn(ColumnName = "firm_string7_note", Length = 200, IsNullable = true)] public string? FirmString7Note { get; set; }

    [SugarColumn(ColumnName = "firm_string8", Length = 100, IsNullable = true)] public string? FirmString8 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len8", IsNullable = true)] public int? FirmStringLen8 { get; set; }
    [SugarColumn(ColumnName = "firm_string8_note", Length = 200, IsNullable = true)] public string? FirmString8Note { get; set; }

    [SugarColumn(ColumnName = "firm_string9", Length = 100, IsNullable = true)] public string? FirmString9 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len9", IsNullable = true)] public int? FirmStringLen9 { get; set; }
    [SugarColumn(ColumnName = "firm_string9_note", Length = 200, IsNullable = true)] public string? FirmString9Note { get; set; }

    /// <summary>
    /// Slots 10 to 12 follow the same naming, so the suffix can be two digits, as in
    /// firm_string_len10 and firm_string10_note.
    /// </summary>
    [SugarColumn(ColumnName = "firm_string10", Length = 100, IsNullable = true)] public string? FirmString10 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len10", IsNullable = true)] public int? FirmStringLen10 { get; set; }
    [SugarColumn(ColumnName = "firm_string10_note", Length = 200, IsNullable = true)] public string? FirmString10Note { get; set; }

    [SugarColumn(ColumnName = "firm_string11", Length = 100, IsNullable = true)] public string? FirmString11 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len11", IsNullable = true)] public int? FirmStringLen11 { get; set; }
    [SugarColumn(ColumnName = "firm_string11_note", Length = 200, IsNullable = true)] public string? FirmString11Note { get; set; }

    [SugarColumn(ColumnName = "firm_string12", Length = 100, IsNullable = true)] public string? FirmString12 { get; set; }
    [SugarColumn(ColumnName = "firm_string_len12", IsNullable = true)] public int? FirmStringLen12 { get; set; }
    [SugarColumn(ColumnName = "firm_string12_note", Length = 200, IsNullable = true)] public string? FirmString12Note { get; set; }

    /// <summary>
    /// Defaults to the local clock when the object is constructed, not when the row is inserted. An
    /// entity built well before saving carries that earlier time. The column is non-nullable, so it
    /// is never written as null.
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    /// <summary>
    /// Free text of up to 100 characters. Nothing in these classes fills it.
    /// </summary>
    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// Nullable and without a default, unlike CreateTime, so a row that was never updated can keep
    /// null here.
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// Has no column. SqlSugar skips it when inserting, updating and mapping query results, so it
    /// stays null unless set on the object in memory.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? SuppName { get; set; }
}

// [ADO_S0_BarCodeType] 标签格式头表
// 唯一键: DomainCode + BarType
[SugarTable("ado_s0_wh_barcode_type", "标签格式头表（复刻 BarCodeType）")]
[SugarIndex("uk_ado_s0_wh_bct_domain_bartype", nameof(DomainCode), OrderByType.Asc, nameof(BarType), OrderByType.Asc, true)]
public class AdoS0BarCodeType
{
    /// <summary>
    /// Same database-generated key as the barcode rule table. It is 0 on a new entity until the
    /// generated value is read back.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Second half of the unique key. Unlike Customer and Type in the barcode rule table, it is
    /// non-nullable and defaults to an empty string, so every row has a concrete value in each key
    /// column.
    /// </summary>
    [SugarColumn(ColumnName = "bar_type", ColumnDescription = "标签类型编码", Length = 100)]
    public string BarType { get; set; } = string.Empty;

    /// <summary>
    /// The property can be called Class because C# is case-sensitive and only the lowercase keyword
    /// is reserved. The column name is given explicitly.
    /// </summary>
    [SugarColumn(ColumnName = "class", ColumnDescription = "分类", Length = 50, IsNullable = true)]
    public string? Class { get; set; }

    /// <summary>
    /// Up to 1000 characters, the widest column in this file.
    /// </summary>
    [SugarColumn(ColumnName = "input_string", ColumnDescription = "输入字符串", Length = 1000, IsNullable = true)]
    public string? InputString { get; set; }

    /// <summary>
    /// Set from the local clock at construction, as in every table here.
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    /// <summary>
    /// Null until a value is assigned, since the property has no default.
    /// </summary>
    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}

// [ADO_S0_CostCtrMaster] 成本中心主数据
// 唯一键: DomainCode + CostCtr
[SugarTable("ado_s0_wh_cost_ctr_master", "成本中心主数据（复刻 CostCtrMaster）")]
[SugarIndex("uk_ado_s0_wh_cost_ctr_domain_code", nameof(DomainCode), OrderByType.Asc, nameof(CostCtr), OrderByType.Asc, true)]
public class AdoS0CostCtrMaster
{
    /// <summary>
    /// Generated by the database on insert, like every rec_id here.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Unique together with DomainCode, so the same cost-center code may appear once in each
    /// domain.
    /// </summary>
    [SugarColumn(ColumnName = "cost_ctr", ColumnDescription = "成本中心编码", Length = 100)]
    public string CostCtr { get; set; } = string.Empty;

    [SugarColumn(ColumnName = "descr", ColumnDescription = "说明", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// Only the first numbered custom field exists on this table. The work-duty table carries Ufld2
    /// instead, and the two are separate columns.
    /// </summary>
    [SugarColumn(ColumnName = "ufld1", ColumnDescription = "自定义字段1", Length = 255, IsNullable = true)]
    public string? Ufld1 { get; set; }

    /// <summary>
    /// Nullable and without a default, so a row saved without it stores null. Nothing in this class
    /// compares it with the current time.
    /// </summary>
    [SugarColumn(ColumnName = "eff_time", ColumnDescription = "生效时间", IsNullable = true)]
    public DateTime? EffTime { get; set; }

    /// <summary>
    /// Default taken from the local clock when the object is created.
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}

// [ADO_S0_DepartmentMaster] 部门主数据
// 唯一键: DomainCode + Department
[SugarTable("ado_s0_wh_department_master", "部门主数据（复刻 DepartmentMaster）")]
[SugarIndex("uk_ado_s0_wh_dept_domain_dept", nameof(DomainCode), OrderByType.Asc, nameof(Department), OrderByType.Asc, true)]
public class AdoS0DepartmentMaster
{
    /// <summary>
    /// Database-assigned key.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Unique within a domain. The Department column on the employee table holds the same kind of
    /// code, but no foreign key is declared, so an employee can refer to a department code with no
    /// row here.
    /// </summary>
    [SugarColumn(ColumnName = "department", ColumnDescription = "部门编码", Length = 100)]
    public string Department { get; set; } = string.Empty;

    [SugarColumn(ColumnName = "descr", ColumnDescription = "部门说明", Length = 255, IsNullable = true)]
    public string? Descr { get; set; }

    /// <summary>
    /// Stored as a boolean column. It defaults to true, so a new entity is enabled unless the
    /// caller sets it to false before saving.
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }
}

// [ADO_S0_EmployeeMaster] 雇员主数据
// 唯一键: DomainCode + Employee
[SugarTable("ado_s0_wh_employee_master", "雇员主数据（复刻 EmployeeMaster）")]
[SugarIndex("uk_ado_s0_wh_emp_domain_employee", nameof(DomainCode), OrderByType.Asc, nameof(Employee), OrderByType.Asc, true)]
public class AdoS0EmployeeMaster
{
    /// <summary>
    /// Database-assigned key.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Unique together with DomainCode. The work-duty table stores the same code in its own
    /// Employee column without a declared link.
    /// </summary>
    [SugarColumn(ColumnName = "employee", ColumnDescription = "员工编码", Length = 100)]
    public string Employee { get; set; } = string.Empty;

    /// <summary>
    /// Personal fields are all nullable, so only the domain, the employee code and the audit
    /// columns are required to save a row.
    /// </summary>
    [SugarColumn(ColumnName = "name", ColumnDescription = "姓名", Length = 200, IsNullable = true)]
    public string? Name { get; set; }

    [SugarColumn(ColumnName = "sex", ColumnDescription = "性别", Length = 10, IsNullable = true)]
    public string? Sex { get; set; }

    [SugarColumn(ColumnName = "phone", ColumnDescription = "电话", Length = 50, IsNullable = true)]
    public string? Phone { get; set; }

    [SugarColumn(ColumnName = "email", ColumnDescription = "邮箱", Length = 200, IsNullable = true)]
    public string? Email { get; set; }

    /// <summary>
    /// Date fields are nullable DateTime values with no defaults, so unset dates are stored as null
    /// rather than as a placeholder date.
    /// </summary>
    [SugarColumn(ColumnName = "birth_date", ColumnDescription = "出生日期", IsNullable = true)]
    public DateTime? BirthDate { get; set; }

    /// <summary>
    /// Stores only the department code. The readable description is carried separately in
    /// DepartDescr, which has no column.
    /// </summary>
    [SugarColumn(ColumnName = "department", ColumnDescription = "部门编码", Length = 100, IsNullable = true)]
    public string? Department { get; set; }

    [SugarColumn(ColumnName = "date_employed", ColumnDescription = "入职日期", IsNullable = true)]
    public DateTime? DateEmployed { get; set; }

    [SugarColumn(ColumnName = "employment_status", ColumnDescription = "在职状态", Length = 50, IsNullable = true)]
    public string? EmploymentStatus { get; set; }

    [SugarColumn(ColumnName = "marital_status", ColumnDescription = "婚姻状况", Length = 50, IsNullable = true)]
    public string? MaritalStatus { get; set; }

    [SugarColumn(ColumnName = "job_title", ColumnDescription = "岗位", Length = 100, IsNullable = true)]
    public string? JobTitle { get; set; }

    /// <summary>
    /// Nothing here keeps this date consistent with EmploymentStatus or IsActive. An employee can
    /// have a termination date and still be active.
    /// </summary>
    [SugarColumn(ColumnName = "date_terminated", ColumnDescription = "离职日期", IsNullable = true)]
    public DateTime? DateTerminated { get; set; }

    /// <summary>
    /// Defaults to true for new entities. It is kept apart from the status and termination fields
    /// above.
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    [SugarColumn(ColumnName = "work_ctr", ColumnDescription = "工作中心", Length = 100, IsNullable = true)]
    public string? WorkCtr { get; set; }

    /// <summary>
    /// Free text of up to 100 characters, with no uniqueness declared.
    /// </summary>
    [SugarColumn(ColumnName = "car_id", ColumnDescription = "工号/卡号", Length = 100, IsNullable = true)]
    public string? CarId { get; set; }

    [SugarColumn(ColumnName = "default_work_location", ColumnDescription = "默认工作地点", Length = 100, IsNullable = true)]
    public string? DefaultWorkLocation { get; set; }

    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// Not a column. It is null after a plain query unless set on the object in memory.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? DepartDescr { get; set; }

    /// <summary>
    /// Display counterpart of JobTitle. Only JobTitle is persisted.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? JobTitleDisplay { get; set; }
}

// [ADO_S0_EmpWorkDutyMaster] 物料职责主数据
// rec_id 为自增主键；本表不设唯一索引。
[SugarTable("ado_s0_wh_emp_work_duty_master", "物料职责主数据（复刻 EmpWorkDutyMaster）")]
public class AdoS0EmpWorkDutyMaster
{
    /// <summary>
    /// No unique index is declared on this table, so identical rows can be inserted and only this
    /// key tells them apart.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Non-nullable employee code, with no declared link to the employee table.
    /// </summary>
    [SugarColumn(ColumnName = "employee", ColumnDescription = "员工编码", Length = 100)]
    public string Employee { get; set; } = string.Empty;

    /// <summary>
    /// ItemNum1 and ItemNum2 bound an item range, and both are nullable strings. Compared as text
    /// they order by collation, not numerically, so ITEM10 sorts before ITEM9.
    /// </summary>
    [SugarColumn(ColumnName = "item_num1", ColumnDescription = "物料编码起", Length = 100, IsNullable = true)]
    public string? ItemNum1 { get; set; }

    [SugarColumn(ColumnName = "item_num2", ColumnDescription = "物料编码止", Length = 100, IsNullable = true)]
    public string? ItemNum2 { get; set; }

    [SugarColumn(ColumnName = "location", ColumnDescription = "库位编码", Length = 100, IsNullable = true)]
    public string? Location { get; set; }

    [SugarColumn(ColumnName = "prod_line", ColumnDescription = "生产线编码", Length = 100, IsNullable = true)]
    public string? ProdLine { get; set; }

    /// <summary>
    /// Holds the raw duty value, up to 500 characters. The readable form goes in DutyDisplay, which
    /// is not stored.
    /// </summary>
    [SugarColumn(ColumnName = "duty", ColumnDescription = "职责编码（原始值）", Length = 500, IsNullable = true)]
    public string? Duty { get; set; }

    [SugarColumn(ColumnName = "emp_type", ColumnDescription = "员工类型", Length = 50, IsNullable = true)]
    public string? EmpType { get; set; }

    /// <summary>
    /// The second numbered custom field, with no counterpart for Ufld1 on this table.
    /// </summary>
    [SugarColumn(ColumnName = "ufld2", ColumnDescription = "自定义字段2", Length = 255, IsNullable = true)]
    public string? Ufld2 { get; set; }

    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// EmployeeName, LocationName, LineName and DutyDisplay are all IsIgnore properties. They
    /// remain null after a plain query unless set in memory.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? EmployeeName { get; set; }

    [SugarColumn(IsIgnore = true)]
    public string? LocationName { get; set; }

    [SugarColumn(IsIgnore = true)]
    public string? LineName { get; set; }

    [SugarColumn(IsIgnore = true)]
    public string? DutyDisplay { get; set; }
}

// [ADO_S0_ItemPackMaster] 零件包装规格主数据
// 唯一键: DomainCode + ItemNum
[SugarTable("ado_s0_wh_item_pack_master", "零件包装规格主数据（复刻 ItemPackMaster）")]
[SugarIndex("uk_ado_s0_wh_ipm_domain_itemnum", nameof(DomainCode), OrderByType.Asc, nameof(ItemNum), OrderByType.Asc, true)]
public class AdoS0ItemPackMaster
{
    /// <summary>
    /// Database-assigned key.
    /// </summary>
    [SugarColumn(ColumnName = "rec_id", ColumnDescription = "主键", IsPrimaryKey = true, IsIdentity = true, ColumnDataType = "bigint")]
    public long Id { get; set; }

    [SugarColumn(ColumnName = "company_ref_id", ColumnDescription = "关联公司 ID", ColumnDataType = "bigint")]
    public long CompanyRefId { get; set; }

    [SugarColumn(ColumnName = "factory_ref_id", ColumnDescription = "关联工厂 ID", ColumnDataType = "bigint")]
    public long FactoryRefId { get; set; }

    [SugarColumn(ColumnName = "domain_code", ColumnDescription = "工厂域编码", Length = 50)]
    public string DomainCode { get; set; } = string.Empty;

    /// <summary>
    /// Unique within a domain, so each item has at most one packing row per domain.
    /// </summary>
    [SugarColumn(ColumnName = "item_num", ColumnDescription = "物料编码", Length = 100)]
    public string ItemNum { get; set; } = string.Empty;

    /// <summary>
    /// Quantities and measurements are nullable decimals with no precision or scale given.
    /// SqlSugar's default decimal mapping for the database applies.
    /// </summary>
    [SugarColumn(ColumnName = "packing_qty", ColumnDescription = "包装数量", IsNullable = true)]
    public decimal? PackingQty { get; set; }

    [SugarColumn(ColumnName = "small_packing_qty", ColumnDescription = "小包装数量", IsNullable = true)]
    public decimal? SmallPackingQty { get; set; }

    [SugarColumn(ColumnName = "packing_type", ColumnDescription = "包装类型", Length = 50, IsNullable = true)]
    public string? PackingType { get; set; }

    /// <summary>
    /// Weight is stored separately from its unit in WeightUM. No conversion happens here, and both
    /// fields are nullable independently.
    /// </summary>
    [SugarColumn(ColumnName = "net_weight", ColumnDescription = "净重", IsNullable = true)]
    public decimal? NetWeight { get; set; }

    [SugarColumn(ColumnName = "weight_um", ColumnDescription = "重量单位", Length = 20, IsNullable = true)]
    public string? WeightUM { get; set; }

    /// <summary>
    /// This Length is a decimal property of the entity. It is unrelated to the Length named
    /// argument used inside the SugarColumn attributes.
    /// </summary>
    [SugarColumn(ColumnName = "length", ColumnDescription = "长", IsNullable = true)]
    public decimal? Length { get; set; }

    [SugarColumn(ColumnName = "width", ColumnDescription = "宽", IsNullable = true)]
    public decimal? Width { get; set; }

    [SugarColumn(ColumnName = "high", ColumnDescription = "高", IsNullable = true)]
    public decimal? High { get; set; }

    [SugarColumn(ColumnName = "iss_specific", ColumnDescription = "发料特性", Length = 50, IsNullable = true)]
    public string? IssSpecific { get; set; }

    [SugarColumn(ColumnName = "cust_item", ColumnDescription = "客户物料号", Length = 100, IsNullable = true)]
    public string? CustItem { get; set; }

    [SugarColumn(ColumnName = "remark", ColumnDescription = "备注", Length = 500, IsNullable = true)]
    public string? Remark { get; set; }

    /// <summary>
    /// Defaults to true, so a new packing row is enabled unless set otherwise.
    /// </summary>
    [SugarColumn(ColumnName = "is_active", ColumnDescription = "是否启用", ColumnDataType = "boolean")]
    public bool IsActive { get; set; } = true;

    /// <summary>
    /// Taken from the local clock when the object is constructed.
    /// </summary>
    [SugarColumn(ColumnName = "create_time", ColumnDescription = "创建时间")]
    public DateTime CreateTime { get; set; } = DateTime.Now;

    [SugarColumn(ColumnName = "create_user", ColumnDescription = "创建人", Length = 100, IsNullable = true)]
    public string? CreateUser { get; set; }

    [SugarColumn(ColumnName = "update_user", ColumnDescription = "更新人", Length = 100, IsNullable = true)]
    public string? UpdateUser { get; set; }

    [SugarColumn(ColumnName = "update_time", ColumnDescription = "更新时间", IsNullable = true)]
    public DateTime? UpdateTime { get; set; }

    /// <summary>
    /// ItemDescr and ItemDescr1 have no columns. SqlSugar never loads them from or saves them to
    /// this table.
    /// </summary>
    [SugarColumn(IsIgnore = true)]
    public string? ItemDescr { get; set; }

    [SugarColumn(IsIgnore = true)]
    public string? ItemDescr1 { get; set; }
}
