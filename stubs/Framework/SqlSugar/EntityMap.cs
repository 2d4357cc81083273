// Stand-in for SqlSugar's entity metadata: reads the mapping attributes once per type and hands them
// to linq2db, which does the SQL, and to the table creation at start.
using System.Collections.Concurrent;
using System.Reflection;
using LinqToDB.Mapping;
using LinqToDB.Metadata;

namespace SqlSugar;

public sealed record EntityColumn(PropertyInfo Property, string Name, bool IsPrimaryKey, bool IsIdentity, bool IsNullable, SugarColumn? Attribute);

public sealed class EntityMap
{
    private static readonly ConcurrentDictionary<Type, EntityMap> Cache = new();
    private static readonly NullabilityInfoContext Nullability = new();

    public string TableName { get; }
    public IReadOnlyList<EntityColumn> Columns { get; }
    /// <summary>
    /// Only the first IsPrimaryKey column counts here, so CodeFirst writes a one-column primary key
    /// where SqlSugar makes a composite one over all key columns.
    /// </summary>
    public EntityColumn? Key => Columns.FirstOrDefault(c => c.IsPrimaryKey);

    private EntityMap(Type type)
    {
        TableName = type.GetCustomAttribute<SugarTable>()?.TableName ?? type.Name;
        Columns = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
            .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
            .Select(p => (Property: p, Attr: p.GetCustomAttribute<SugarColumn>()))
            .Where(x => x.Attr?.IsIgnore != true)
            .Select(x => new EntityColumn(x.Property, x.Attr?.ColumnName ?? x.Property.Name,
                x.Attr?.IsPrimaryKey == true, x.Attr?.IsIdentity == true,
                x.Attr?.IsPrimaryKey != true && (x.Attr?.IsNullable == true || IsNullableType(x.Property)), x.Attr))
            .ToList();
    }

    public static EntityMap Of(Type type) => Cache.GetOrAdd(type, t => new EntityMap(t));

    public EntityColumn Column(string propertyName) => Columns.First(c => c.Property.Name == propertyName);

    private static bool IsNullableType(PropertyInfo p) =>
        Nullable.GetUnderlyingType(p.PropertyType) != null
        || (!p.PropertyType.IsValueType && Nullability.Create(p).WriteState != NullabilityState.NotNull);

    /// <summary>The one mapping schema of the process: SqlSugar's attributes read as linq2db's.</summary>
    public static readonly MappingSchema Schema = CreateSchema();

    private static MappingSchema CreateSchema()
    {
        var schema = new MappingSchema("SugarMapping");
        schema.AddMetadataReader(new SugarMetadataReader());
        return schema;
    }

    private sealed class SugarMetadataReader : IMetadataReader
    {
        public MappingAttribute[] GetAttributes(Type type) =>
            type.GetCustomAttribute<SugarTable>() is { } table
                ? [new TableAttribute(table.TableName) { IsColumnAttributeRequired = false }]
                : [];

        public MappingAttribute[] GetAttributes(Type type, MemberInfo memberInfo)
        {
            if (memberInfo is not PropertyInfo property || type.GetCustomAttribute<SugarTable>() == null) return [];
            var column = Of(type).Columns.FirstOrDefault(c => c.Property.Name == property.Name);
            if (column == null) return [new NotColumnAttribute()];
            return [new ColumnAttribute(column.Name)
            {
                IsPrimaryKey = column.IsPrimaryKey,
                IsIdentity = column.IsIdentity,
                CanBeNull = column.IsNullable,
            }];
        }

        public MemberInfo[] GetDynamicColumns(Type type) => [];

        public string GetObjectID() => nameof(SugarMetadataReader);
    }
}
