// Stand-in for SqlSugar's code-first table creation: a table for each entity from its attributes
// (columns, key, auto-increment, indexes), created when missing, as the framework does at start.
using System.Text;
using Dapper;
using MySqlConnector;

namespace SqlSugar;

public static class CodeFirst
{
    public static void InitTables(string connectionString, IEnumerable<Type> entityTypes)
    {
        using var connection = new MySqlConnection(connectionString);
        foreach (var type in entityTypes) connection.Execute(CreateTableSql(type));
    }

    public static string CreateTableSql(Type type)
    {
        var map = EntityMap.Of(type);
        // ColumnDescription and TableDescription are never written as COMMENT clauses, as
        // SqlSugar's code-first writes them on MySQL.
        var lines = map.Columns.Select(c =>
            $"`{c.Name}` {SqlType(c)} {(c.IsNullable ? "NULL" : "NOT NULL")}{(c.IsIdentity ? " AUTO_INCREMENT" : "")}").ToList();
        if (map.Key != null) lines.Add($"PRIMARY KEY (`{map.Key.Name}`)");
        foreach (SugarIndex index in type.GetCustomAttributes(typeof(SugarIndex), false))
        {
            var columns = string.Join(", ", index.Fields.Select(f => $"`{map.Column(f.Property).Name}` {f.Order.ToString().ToUpperInvariant()}"));
            lines.Add($"{(index.IsUnique ? "UNIQUE KEY" : "KEY")} `{index.IndexName}` ({columns})");
        }
        // An existing table stays as it is, so a property added later gets no column; SqlSugar's
        // InitTables adds missing columns to existing tables.
        var sql = new StringBuilder($"CREATE TABLE IF NOT EXISTS `{map.TableName}` (\n  ");
        sql.AppendJoin(",\n  ", lines).Append("\n) DEFAULT CHARSET=utf8mb4");
        return sql.ToString();
    }

    private static string SqlType(EntityColumn c)
    {
        var a = c.Attribute;
        if (!string.IsNullOrEmpty(a?.ColumnDataType))
            return a.ColumnDataType is "varchar" or "nvarchar" ? $"varchar({(a.Length > 0 ? a.Length : 255)})" : a.ColumnDataType;
        var type = Nullable.GetUnderlyingType(c.Property.PropertyType) ?? c.Property.PropertyType;
        var length = a?.Length ?? 0;
        if (type.IsEnum) return "int";
        return Type.GetTypeCode(type) switch
        {
            TypeCode.String => length is > 0 and <= 4000 ? $"varchar({length})" : length == 0 ? "varchar(255)" : "longtext",
            TypeCode.Int64 => "bigint",
            TypeCode.Int32 => "int",
            TypeCode.Int16 => "smallint",
            TypeCode.Byte => "tinyint unsigned",
            TypeCode.Boolean => "tinyint(1)",
            TypeCode.Decimal => $"decimal({(length > 0 ? length : 18)},{(a?.DecimalDigits > 0 ? a.DecimalDigits : 4)})",
            TypeCode.Double => "double",
            TypeCode.Single => "float",
            TypeCode.DateTime => "datetime",
            _ when type == typeof(Guid) => "char(36)",
            _ when type == typeof(byte[]) => "longblob",
            _ when type == typeof(DateTimeOffset) => "datetime",
            _ => throw new NotSupportedException($"{c.Property.DeclaringType?.Name}.{c.Property.Name}: {type}")
        };
    }
}
