// Stand-in for SqlSugar's queryables: each call composes a linq2db IQueryable, which runs as SQL on
// MariaDB when a terminal call (ToList, Count, First, Any) is made. Joins keep their tables in a row
// type (JoinRow) and each (a, b, ...) lambda is rewritten onto that row; a SqlFunc subquery in a join's
// condition becomes a linq2db subquery.
using System.Linq.Expressions;
using LinqToDB;
using LinqToDB.Async;

namespace SqlSugar;

public interface ISugarQueryable<T>
{
    ISugarQueryable<T> Where(Expression<Func<T, bool>> predicate);
    ISugarQueryable<T> WhereIF(bool condition, Expression<Func<T, bool>> predicate);
    ISugarQueryable<T> OrderBy<TKey>(Expression<Func<T, TKey>> key, OrderByType type = OrderByType.Asc);
    ISugarQueryable<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> key);
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> selector);
    ISugarQueryable<T> Distinct();
    ISugarQueryable<T> Skip(int count);
    ISugarQueryable<T> Take(int count);
    ISugarQueryable<T, T2> LeftJoin<T2>(Expression<Func<T, T2, bool>> on) where T2 : class, new();
    Task<int> CountAsync();
    bool Any(Expression<Func<T, bool>> predicate);
    Task<bool> AnyAsync();
    T First(Expression<Func<T, bool>> predicate);
    Task<T> FirstAsync();
    Task<T> FirstAsync(Expression<Func<T, bool>> predicate);
    List<T> ToList();
    Task<List<T>> ToListAsync();
    IQueryable<T> AsLinq();
}

public sealed class SugarQueryable<T> : ISugarQueryable<T>
{
    private readonly IQueryable<T> _query;
    private readonly bool _ordered;

    internal SugarQueryable(SqlSugarClient client, IQueryable<T> query, bool ordered)
    {
        Client = client;
        _query = query;
        _ordered = ordered;
    }

    private SqlSugarClient Client { get; }
    public IQueryable<T> AsLinq() => _query;

    private SugarQueryable<T> With(IQueryable<T> query, bool? ordered = null) => new(Client, query, ordered ?? _ordered);

    /// <summary>
    /// A SqlFunc subquery in this predicate is not passed through Subqueries, which only join
    /// conditions go through, whereas SqlSugar accepts such subqueries in Where and Select as well.
    /// </summary>
    public ISugarQueryable<T> Where(Expression<Func<T, bool>> predicate) => With(_query.Where(predicate));
    public ISugarQueryable<T> WhereIF(bool condition, Expression<Func<T, bool>> predicate) => condition ? Where(predicate) : this;

    // A second OrderBy adds to the first, as SqlSugar does.
    public ISugarQueryable<T> OrderBy<TKey>(Expression<Func<T, TKey>> key, OrderByType type = OrderByType.Asc)
    {
        var ordered = _ordered ? (IOrderedQueryable<T>)_query : null;
        return With(type == OrderByType.Asc
            ? ordered != null ? ordered.ThenBy(key) : _query.OrderBy(key)
            : ordered != null ? ordered.ThenByDescending(key) : _query.OrderByDescending(key), true);
    }

    public ISugarQueryable<T> OrderByDescending<TKey>(Expression<Func<T, TKey>> key) => OrderBy(key, OrderByType.Desc);

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, TResult>> selector) =>
        new SugarQueryable<TResult>(Client, _query.Select(selector), false);

    public ISugarQueryable<T> Distinct() => With(_query.Distinct());
    public ISugarQueryable<T> Skip(int count) => With(_query.Skip(count));
    public ISugarQueryable<T> Take(int count) => With(_query.Take(count));

    public ISugarQueryable<T, T2> LeftJoin<T2>(Expression<Func<T, T2, bool>> on) where T2 : class, new()
    {
        var inner = Client.Queryable<T2>().AsLinq();
        return new SugarQueryable<T, T2>(Client,
            _query.LeftJoin(inner, Subqueries.Expand(Client, on), (a, b) => new JoinRow<T, T2, object, object> { A = a, B = b }));
    }

    public Task<int> CountAsync() => Client.RunAsync(_ => _query.CountAsync());
    public bool Any(Expression<Func<T, bool>> predicate) => Client.Run(_ => _query.Any(predicate));
    public Task<bool> AnyAsync() => Client.RunAsync(_ => _query.AnyAsync());
    public T First(Expression<Func<T, bool>> predicate) => Client.Run(_ => _query.FirstOrDefault(predicate))!;
    public Task<T> FirstAsync() => Client.RunAsync(async _ => (await _query.FirstOrDefaultAsync())!);
    public Task<T> FirstAsync(Expression<Func<T, bool>> predicate) => Client.RunAsync(async _ => (await _query.FirstOrDefaultAsync(predicate))!);
    public List<T> ToList() => Client.Run(_ => _query.ToList());
    public Task<List<T>> ToListAsync() => Client.RunAsync(_ => _query.ToListAsync());
}

/// <summary>The row of a join: the tables' entities side by side (unused slots stay object).</summary>
public sealed class JoinRow<T1, T2, T3, T4>
{
    public T1 A { get; set; } = default!;
    public T2 B { get; set; } = default!;
    public T3 C { get; set; } = default!;
    public T4 D { get; set; } = default!;
}

/// <summary>Rewrites a lambda over the joined tables (a, b, ...) onto the join row.</summary>
internal static class JoinLambda
{
    private static readonly string[] Slots = ["A", "B", "C", "D"];

    public static Expression<Func<TRow, TResult>> OnRow<TRow, TResult>(LambdaExpression lambda)
    {
        var row = Expression.Parameter(typeof(TRow), "row");
        var map = lambda.Parameters.Select((p, i) => (p, (Expression)Expression.Property(row, Slots[i])))
            .ToDictionary(x => x.p, x => x.Item2);
        return Expression.Lambda<Func<TRow, TResult>>(new Replacer(map).Visit(lambda.Body), row);
    }

    /// <summary>(a, b, ..., next) => body becomes (row, next) => body with a, b, ... read from the row.</summary>
    public static Expression<Func<TRow, TNext, TResult>> OnRowAnd<TRow, TNext, TResult>(LambdaExpression lambda)
    {
        var row = Expression.Parameter(typeof(TRow), "row");
        var last = lambda.Parameters[^1];
        var map = lambda.Parameters.Take(lambda.Parameters.Count - 1)
            .Select((p, i) => (p, (Expression)Expression.Property(row, Slots[i])))
            .ToDictionary(x => x.p, x => x.Item2);
        return Expression.Lambda<Func<TRow, TNext, TResult>>(new Replacer(map).Visit(lambda.Body), row, last);
    }

    private sealed class Replacer(Dictionary<ParameterExpression, Expression> map) : ExpressionVisitor
    {
        protected override Expression VisitParameter(ParameterExpression node) =>
            map.TryGetValue(node, out var replacement) ? replacement : node;
    }
}

/// <summary>SqlSugar's SqlFunc: a subquery over table T inside a query's lambda.</summary>
public static class SqlFunc
{
    public static Subqueryable<T> Subqueryable<T>() where T : class, new() => new();
}

/// <summary>Only a marker in an expression: the queryables turn it into SQL, it never runs itself.</summary>
public sealed class Subqueryable<T> where T : class, new()
{
    /// <summary>
    /// Only Where and Min exist here, while SqlSugar's subqueryable also offers Any, Count, Max,
    /// Sum and Select.
    /// </summary>
    public Subqueryable<T> Where(Expression<Func<T, bool>> predicate) => this;
    public TResult Min<TResult>(Expression<Func<T, TResult>> selector) => throw new NotSupportedException("SqlFunc runs only inside a query");
}

/// <summary>Rewrites SqlFunc.Subqueryable&lt;T&gt;().Where(p).Min(s) into the linq2db subquery
/// table&lt;T&gt;.Where(p).Min(s) on the client's connection.</summary>
internal sealed class Subqueries(SqlSugarClient client) : ExpressionVisitor
{
    public static TLambda Expand<TLambda>(SqlSugarClient client, TLambda lambda) where TLambda : LambdaExpression =>
        (TLambda)new Subqueries(client).Visit(lambda);

    protected override Expression VisitMethodCall(MethodCallExpression node)
    {
        if (node.Object?.Type is not { IsGenericType: true } type || type.GetGenericTypeDefinition() != typeof(Subqueryable<>) || node.Method.Name != "Min")
            return base.VisitMethodCall(node);
        var entity = type.GetGenericArguments()[0];
        // Only the Where right before Min is read, so with Where(p).Where(q).Min(s) the subquery
        // filters on q alone, while SqlSugar applies both conditions.
        var where = (MethodCallExpression)node.Object;
        var table = typeof(SqlSugarClient).GetMethod(nameof(SqlSugarClient.Queryable))!.MakeGenericMethod(entity).Invoke(client, null)!;
        var source = Expression.Constant(table.GetType().GetMethod("AsLinq")!.Invoke(table, null), typeof(IQueryable<>).MakeGenericType(entity));
        var filtered = Expression.Call(typeof(Queryable), nameof(Queryable.Where), [entity], source, Visit(where.Arguments[0]));
        return Expression.Call(typeof(Queryable), nameof(Queryable.Min), [entity, node.Type], filtered, Visit(node.Arguments[0]));
    }
}

public interface ISugarQueryable<T, T2>
{
    ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> predicate);
    ISugarQueryable<T, T2> WhereIF(bool condition, Expression<Func<T, T2, bool>> predicate);
    ISugarQueryable<T, T2, T3> LeftJoin<T3>(Expression<Func<T, T2, T3, bool>> on) where T3 : class, new();
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> selector);
}

public interface ISugarQueryable<T, T2, T3>
{
    ISugarQueryable<T, T2, T3> Where(Expression<Func<T, T2, T3, bool>> predicate);
    ISugarQueryable<T, T2, T3> WhereIF(bool condition, Expression<Func<T, T2, T3, bool>> predicate);
    ISugarQueryable<T, T2, T3, T4> LeftJoin<T4>(Expression<Func<T, T2, T3, T4, bool>> on) where T4 : class, new();
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, TResult>> selector);
}

public interface ISugarQueryable<T, T2, T3, T4>
{
    ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, T2, T3, T4, bool>> predicate);
    ISugarQueryable<T, T2, T3, T4> WhereIF(bool condition, Expression<Func<T, T2, T3, T4, bool>> predicate);
    ISugarQueryable<T, T2, T3, T4> OrderByDescending<TKey>(Expression<Func<T, T2, T3, T4, TKey>> key);
    ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, TResult>> selector);
}

/// <summary>Two, three or four joined tables; the rows are JoinRow with the unused slots as object.</summary>
public sealed class SugarQueryable<T, T2> : ISugarQueryable<T, T2>
{
    private readonly SqlSugarClient _client;
    private readonly IQueryable<JoinRow<T, T2, object, object>> _rows;

    internal SugarQueryable(SqlSugarClient client, IQueryable<JoinRow<T, T2, object, object>> rows)
    {
        _client = client;
        _rows = rows;
    }

    public ISugarQueryable<T, T2> Where(Expression<Func<T, T2, bool>> predicate) =>
        new SugarQueryable<T, T2>(_client, _rows.Where(JoinLambda.OnRow<JoinRow<T, T2, object, object>, bool>(predicate)));

    public ISugarQueryable<T, T2> WhereIF(bool condition, Expression<Func<T, T2, bool>> predicate) => condition ? Where(predicate) : this;

    public ISugarQueryable<T, T2, T3> LeftJoin<T3>(Expression<Func<T, T2, T3, bool>> on) where T3 : class, new() =>
        new SugarQueryable<T, T2, T3>(_client, _rows.LeftJoin(_client.Queryable<T3>().AsLinq(),
            JoinLambda.OnRowAnd<JoinRow<T, T2, object, object>, T3, bool>(Subqueries.Expand(_client, on)),
            (r, c) => new JoinRow<T, T2, T3, object> { A = r.A, B = r.B, C = c }));

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, TResult>> selector) =>
        new SugarQueryable<TResult>(_client, _rows.Select(JoinLambda.OnRow<JoinRow<T, T2, object, object>, TResult>(selector)), false);
}

public sealed class SugarQueryable<T, T2, T3> : ISugarQueryable<T, T2, T3>
{
    private readonly SqlSugarClient _client;
    private readonly IQueryable<JoinRow<T, T2, T3, object>> _rows;

    internal SugarQueryable(SqlSugarClient client, IQueryable<JoinRow<T, T2, T3, object>> rows)
    {
        _client = client;
        _rows = rows;
    }

    public ISugarQueryable<T, T2, T3> Where(Expression<Func<T, T2, T3, bool>> predicate) =>
        new SugarQueryable<T, T2, T3>(_client, _rows.Where(JoinLambda.OnRow<JoinRow<T, T2, T3, object>, bool>(predicate)));

    public ISugarQueryable<T, T2, T3> WhereIF(bool condition, Expression<Func<T, T2, T3, bool>> predicate) => condition ? Where(predicate) : this;

    public ISugarQueryable<T, T2, T3, T4> LeftJoin<T4>(Expression<Func<T, T2, T3, T4, bool>> on) where T4 : class, new() =>
        new SugarQueryable<T, T2, T3, T4>(_client, _rows.LeftJoin(_client.Queryable<T4>().AsLinq(),
            JoinLambda.OnRowAnd<JoinRow<T, T2, T3, object>, T4, bool>(Subqueries.Expand(_client, on)),
            (r, d) => new JoinRow<T, T2, T3, T4> { A = r.A, B = r.B, C = r.C, D = d }));

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, TResult>> selector) =>
        new SugarQueryable<TResult>(_client, _rows.Select(JoinLambda.OnRow<JoinRow<T, T2, T3, object>, TResult>(selector)), false);
}

public sealed class SugarQueryable<T, T2, T3, T4> : ISugarQueryable<T, T2, T3, T4>
{
    private readonly SqlSugarClient _client;
    private readonly IQueryable<JoinRow<T, T2, T3, T4>> _rows;

    internal SugarQueryable(SqlSugarClient client, IQueryable<JoinRow<T, T2, T3, T4>> rows)
    {
        _client = client;
        _rows = rows;
    }

    public ISugarQueryable<T, T2, T3, T4> Where(Expression<Func<T, T2, T3, T4, bool>> predicate) =>
        new SugarQueryable<T, T2, T3, T4>(_client, _rows.Where(JoinLambda.OnRow<JoinRow<T, T2, T3, T4>, bool>(predicate)));

    public ISugarQueryable<T, T2, T3, T4> WhereIF(bool condition, Expression<Func<T, T2, T3, T4, bool>> predicate) => condition ? Where(predicate) : this;

    /// <summary>
    /// Each call is a fresh OrderByDescending, not a ThenBy, so unlike SqlSugar and the
    /// single-table OrderBy, a second call does not become a secondary key behind the first.
    /// </summary>
    public ISugarQueryable<T, T2, T3, T4> OrderByDescending<TKey>(Expression<Func<T, T2, T3, T4, TKey>> key) =>
        new SugarQueryable<T, T2, T3, T4>(_client, _rows.OrderByDescending(JoinLambda.OnRow<JoinRow<T, T2, T3, T4>, TKey>(key)));

    public ISugarQueryable<TResult> Select<TResult>(Expression<Func<T, T2, T3, T4, TResult>> selector) =>
        new SugarQueryable<TResult>(_client, _rows.Select(JoinLambda.OnRow<JoinRow<T, T2, T3, T4>, TResult>(selector)), false);
}
