// Stand-in for SqlSugar's client (ISqlSugarClient, Ado): one MariaDB connection per DI scope, opened
// on first use. linq2db turns the LINQ calls into SQL, Dapper maps raw SQL; both share the scope's
// connection and its transaction. Calls are serialised, so concurrent awaits in one request work.
using System.Data.Common;
using Dapper;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.DataProvider.MySql;

namespace SqlSugar;

/// <summary>
/// This config carries only the connection string, and the database kind is fixed by Provider.
/// SqlSugar's own ConnectionConfig also has a DbType and other settings that choose and tune the
/// database.
/// </summary>
public class ConnectionConfig
{
    public string ConnectionString { get; set; } = string.Empty;
}

public interface ISqlSugarClient
{
    IAdo Ado { get; }
    ISugarQueryable<T> Queryable<T>() where T : class, new();
    IInsertable<T> Insertable<T>(T entity) where T : class, new();
    IInsertable<T> Insertable<T>(List<T> entities) where T : class, new();
    IUpdateable<T> Updateable<T>(T entity) where T : class, new();
    IDeleteable<T> Deleteable<T>() where T : class, new();
}

public interface IAdo
{
    Task<List<T>> SqlQueryAsync<T>(string sql, object? parameters = null);
    Task<int> GetIntAsync(string sql, object? parameters = null);
    Task<string> GetStringAsync(string sql, object? parameters = null);
    Task<int> ExecuteCommandAsync(string sql, object? parameters = null);
    Task BeginTranAsync();
    Task CommitTranAsync();
    Task RollbackTranAsync();
}

public sealed class SqlSugarClient : ISqlSugarClient, IAdo, IAsyncDisposable, IDisposable
{
    private static readonly LinqToDB.DataProvider.IDataProvider Provider =
        MySqlTools.GetDataProvider(MySqlVersion.MariaDB10, MySqlProvider.MySqlConnector);

    private readonly string _connectionString;
    private readonly SemaphoreSlim _gate = new(1, 1);
    private DataConnection? _dc;

    public SqlSugarClient(ConnectionConfig config) => _connectionString = config.ConnectionString;

    public IAdo Ado => this;

    private DataConnection Connection =>
        _dc ??= new DataConnection(Provider, _connectionString, EntityMap.Schema);

    /// <summary>Runs one database call at a time on the scope's connection.</summary>
    internal async Task<T> RunAsync<T>(Func<DataConnection, Task<T>> work)
    {
        await _gate.WaitAsync();
        try { return await work(Connection); }
        finally { _gate.Release(); }
    }

    internal T Run<T>(Func<DataConnection, T> work)
    {
        _gate.Wait();
        try { return work(Connection); }
        finally { _gate.Release(); }
    }

    public ISugarQueryable<T> Queryable<T>() where T : class, new() =>
        new SugarQueryable<T>(this, Connection.GetTable<T>(), false);

    public IInsertable<T> Insertable<T>(T entity) where T : class, new() => new Insertable<T>(this, [entity]);
    public IInsertable<T> Insertable<T>(List<T> entities) where T : class, new() => new Insertable<T>(this, entities);
    public IUpdateable<T> Updateable<T>(T entity) where T : class, new() => new Updateable<T>(this, entity);
    public IDeleteable<T> Deleteable<T>() where T : class, new() => new Deleteable<T>(this);

    // Raw SQL: an anonymous object, one SugarParameter, or a list or array of them.
    private static object? ToDapper(object? parameters)
    {
        if (parameters is SugarParameter one) parameters = new[] { one };
        if (parameters is not IEnumerable<SugarParameter> list) return parameters;
        var dynamic = new DynamicParameters();
        foreach (var p in list) dynamic.Add(p.ParameterName.TrimStart('@', ':', '?'), p.Value);
        return dynamic;
    }

    private static CommandDefinition Command(DataConnection dc, string sql, object? parameters) =>
        new(sql, ToDapper(parameters), (DbTransaction?)dc.Transaction);

    private static async Task<DbConnection> OpenAsync(DataConnection dc) => (DbConnection)await dc.OpenDbConnectionAsync(default);

    public Task<List<T>> SqlQueryAsync<T>(string sql, object? parameters = null) =>
        RunAsync(async dc => (await (await OpenAsync(dc)).QueryAsync<T>(Command(dc, sql, parameters))).ToList());

    public Task<int> GetIntAsync(string sql, object? parameters = null) =>
        RunAsync(async dc => Convert.ToInt32(await (await OpenAsync(dc)).ExecuteScalarAsync(Command(dc, sql, parameters)) ?? 0));

    public Task<string> GetStringAsync(string sql, object? parameters = null) =>
        RunAsync(async dc => (await (await OpenAsync(dc)).ExecuteScalarAsync(Command(dc, sql, parameters)))?.ToString() ?? string.Empty);

    public Task<int> ExecuteCommandAsync(string sql, object? parameters = null) =>
        RunAsync(async dc => await (await OpenAsync(dc)).ExecuteAsync(Command(dc, sql, parameters)));

    public Task BeginTranAsync() => RunAsync(async dc => await dc.BeginTransactionAsync());
    public Task CommitTranAsync() => RunAsync(async dc => { await dc.CommitTransactionAsync(); return 0; });
    public Task RollbackTranAsync() => RunAsync(async dc => { await dc.RollbackTransactionAsync(); return 0; });

    public void Dispose() => _dc?.Dispose();

    public async ValueTask DisposeAsync()
    {
        if (_dc != null) await _dc.DisposeAsync();
    }
}
