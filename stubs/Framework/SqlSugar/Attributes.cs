// Stand-in for SqlSugar's mapping attributes (SugarTable, SugarColumn, SugarIndex), with the members
// that the plug-in's entities set.
namespace SqlSugar;

public enum OrderByType { Asc, Desc }

[AttributeUsage(AttributeTargets.Class)]
public class SugarTable : Attribute
{
    public SugarTable(string tableName) => TableName = tableName;
    public SugarTable(string tableName, string tableDescription) : this(tableName) => TableDescription = tableDescription;

    public string TableName { get; }
    public string? TableDescription { get; }
}

[AttributeUsage(AttributeTargets.Property)]
public class SugarColumn : Attribute
{
    public string? ColumnName { get; set; }
    public string? ColumnDescription { get; set; }
    public bool IsPrimaryKey { get; set; }
    public bool IsIdentity { get; set; }
    public bool IsNullable { get; set; }
    public bool IsIgnore { get; set; }
    public int Length { get; set; }
    public int DecimalDigits { get; set; }
    public string? ColumnDataType { get; set; }
}

/// <summary>An index over one to five columns, given as property name and order pairs.</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class SugarIndex : Attribute
{
    public SugarIndex(string indexName, string f1, OrderByType o1, bool isUnique = false)
        : this(indexName, [(f1, o1)], isUnique) { }
    public SugarIndex(string indexName, string f1, OrderByType o1, string f2, OrderByType o2, bool isUnique = false)
        : this(indexName, [(f1, o1), (f2, o2)], isUnique) { }
    public SugarIndex(string indexName, string f1, OrderByType o1, string f2, OrderByType o2, string f3, OrderByType o3, bool isUnique = false)
        : this(indexName, [(f1, o1), (f2, o2), (f3, o3)], isUnique) { }
    public SugarIndex(string indexName, string f1, OrderByType o1, string f2, OrderByType o2, string f3, OrderByType o3, string f4, OrderByType o4, bool isUnique = false)
        : this(indexName, [(f1, o1), (f2, o2), (f3, o3), (f4, o4)], isUnique) { }
    public SugarIndex(string indexName, string f1, OrderByType o1, string f2, OrderByType o2, string f3, OrderByType o3, string f4, OrderByType o4, string f5, OrderByType o5, bool isUnique = false)
        : this(indexName, [(f1, o1), (f2, o2), (f3, o3), (f4, o4), (f5, o5)], isUnique) { }

    private SugarIndex(string indexName, (string, OrderByType)[] fields, bool isUnique)
    {
        IndexName = indexName;
        Fields = fields;
        IsUnique = isUnique;
    }

    public string IndexName { get; }
    public (string Property, OrderByType Order)[] Fields { get; }
    /// <summary>Set by name, it overrides the positional flag, since it is applied after the constructor.</summary>
    public bool IsUnique { get; set; }
}

public class SugarParameter
{
    public SugarParameter(string name, object? value)
    {
        ParameterName = name;
        Value = value;
    }

    public string ParameterName { get; set; }
    public object? Value { get; set; }
}
