// Stand-in for SqlSugar's insert, update and delete builders, carried out by linq2db on the scope's
// connection (and so inside the scope's transaction, if one is open).
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Async;

namespace SqlSugar;

public interface IInsertable<T>
{
    int ExecuteCommand();
    Task<int> ExecuteCommandAsync();
    Task<T> ExecuteReturnEntityAsync();
}

public interface IUpdateable<T>
{
    IUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns);
    int ExecuteCommand();
    Task<int> ExecuteCommandAsync();
}

public interface IDeleteable<T>
{
    IDeleteable<T> Where(Expression<Func<T, bool>> predicate);
    IDeleteable<T> Where(T entity);
    int ExecuteCommand();
    Task<int> ExecuteCommandAsync();
}

internal sealed class Insertable<T>(SqlSugarClient client, List<T> entities) : IInsertable<T> where T : class, new()
{
    private static readonly EntityMap Map = EntityMap.Of(typeof(T));

    public int ExecuteCommand() => client.Run(dc => entities.Sum(e => dc.Insert(e)));

    public Task<int> ExecuteCommandAsync() => client.RunAsync(async dc =>
    {
        var count = 0;
        foreach (var e in entities) count += await InsertAsync(dc, e);
        return count;
    });

    public async Task<T> ExecuteReturnEntityAsync()
    {
        await ExecuteCommandAsync();
        return entities[0];
    }

    // An identity key is read back into the entity, as SqlSugar does when it returns the entity.
    private static async Task<int> InsertAsync(LinqToDB.Data.DataConnection dc, T entity)
    {
        var key = Map.Key;
        if (key is not { IsIdentity: true }) return await dc.InsertAsync(entity);
        var id = await dc.InsertWithIdentityAsync(entity);
        key.Property.SetValue(entity, Convert.ChangeType(id, Nullable.GetUnderlyingType(key.Property.PropertyType) ?? key.Property.PropertyType));
        return 1;
    }
}

internal sealed class Updateable<T>(SqlSugarClient client, T entity) : IUpdateable<T> where T : class, new()
{
    private HashSet<string>? _columns;

    /// <summary>Only the listed columns are written; the others keep their stored values.</summary>
    public IUpdateable<T> UpdateColumns(Expression<Func<T, object>> columns)
    {
        var body = columns.Body is UnaryExpression u ? u.Operand : columns.Body;
        var members = body switch
        {
            NewExpression n => n.Arguments.OfType<MemberExpression>().Select(m => m.Member.Name),
            MemberExpression m => [m.Member.Name],
            _ => throw new NotSupportedException(columns.ToString())
        };
        var map = EntityMap.Of(typeof(T));
        _columns = members.Select(m => map.Column(m).Name).ToHashSet(StringComparer.OrdinalIgnoreCase);
        return this;
    }

    public int ExecuteCommand() => client.Run(dc => _columns == null
        ? dc.Update(entity)
        : dc.Update(entity, (_, c) => _columns.Contains(c.ColumnName)));

    public Task<int> ExecuteCommandAsync() => client.RunAsync(dc => _columns == null
        ? dc.UpdateAsync(entity)
        : dc.UpdateAsync(entity, (_, c) => _columns.Contains(c.ColumnName)));
}

internal sealed class Deleteable<T>(SqlSugarClient client) : IDeleteable<T> where T : class, new()
{
    private Expression<Func<T, bool>>? _predicate;
    private T? _entity;

    /// <summary>
    /// A second Where replaces the first instead of being ANDed to it as in SqlSugar, and once
    /// Where(entity) has been called any predicate is ignored.
    /// </summary>
    public IDeleteable<T> Where(Expression<Func<T, bool>> predicate)
    {
        _predicate = predicate;
        return this;
    }

    public IDeleteable<T> Where(T entity)
    {
        _entity = entity;
        return this;
    }

    public int ExecuteCommand() => client.Run(dc => _entity != null ? dc.Delete(_entity) : dc.GetTable<T>().Where(_predicate!).Delete());

    public Task<int> ExecuteCommandAsync() => client.RunAsync(dc =>
        _entity != null ? dc.DeleteAsync(_entity) : dc.GetTable<T>().Where(_predicate!).DeleteAsync());
}
