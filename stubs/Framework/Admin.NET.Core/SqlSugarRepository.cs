// Stand-in for Admin.NET.Core's repository over one entity, on the scope's SqlSugar client.
using System.Linq.Expressions;
using SqlSugar;

namespace Admin.NET.Core;

public class SqlSugarRepository<T> where T : class, new()
{
    public SqlSugarRepository(ISqlSugarClient context) => Context = context;

    public ISqlSugarClient Context { get; }

    public ISugarQueryable<T> AsQueryable() => Context.Queryable<T>();
    public IInsertable<T> AsInsertable(T entity) => Context.Insertable(entity);
    public IUpdateable<T> AsUpdateable(T entity) => Context.Updateable(entity);
    public IDeleteable<T> AsDeleteable() => Context.Deleteable<T>();

    public Task<T> GetByIdAsync(object id) => AsQueryable().FirstAsync(KeyEquals(id));
    public Task<T> GetFirstAsync(Expression<Func<T, bool>> predicate) => AsQueryable().FirstAsync(predicate);
    public Task<List<T>> GetListAsync(Expression<Func<T, bool>> predicate) => AsQueryable().Where(predicate).ToListAsync();
    public Task<bool> IsAnyAsync(Expression<Func<T, bool>> predicate) => AsQueryable().Where(predicate).AnyAsync();

    public async Task<bool> InsertAsync(T entity) => await AsInsertable(entity).ExecuteCommandAsync() > 0;
    public async Task<bool> UpdateAsync(T entity) => await AsUpdateable(entity).ExecuteCommandAsync() > 0;
    public async Task<bool> DeleteAsync(T entity) => await AsDeleteable().Where(entity).ExecuteCommandAsync() > 0;
    public async Task<bool> DeleteAsync(Expression<Func<T, bool>> predicate) => await AsDeleteable().Where(predicate).ExecuteCommandAsync() > 0;

    /// <summary>x => x.Key == id, on the entity's primary key.</summary>
    private static Expression<Func<T, bool>> KeyEquals(object id)
    {
        var key = EntityMap.Of(typeof(T)).Key!.Property;
        var x = Expression.Parameter(typeof(T), "x");
        var value = Convert.ChangeType(id, Nullable.GetUnderlyingType(key.PropertyType) ?? key.PropertyType);
        Expression<Func<object>> closure = () => value;
        return Expression.Lambda<Func<T, bool>>(
            Expression.Equal(Expression.Property(x, key), Expression.Convert(closure.Body, key.PropertyType)), x);
    }
}

/// <summary>
/// This stub's page result holds only Total and Items. Admin.NET's SqlSugarPagedList also carries
/// Page, PageSize, TotalPages, HasPrevPage and HasNextPage.
/// </summary>
public class SqlSugarPagedList<T>
{
    public int Total { get; set; }
    public List<T> Items { get; set; } = [];
}

public static class SqlSugarPagedExtensions
{
    public static async Task<SqlSugarPagedList<T>> ToPagedListAsync<T>(this ISugarQueryable<T> query, int page, int pageSize) => new()
    {
        Total = await query.CountAsync(),
        Items = await query.Skip((page - 1) * pageSize).Take(pageSize).ToListAsync(),
    };
}
