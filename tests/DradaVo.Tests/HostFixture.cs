using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Dapper;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using MySqlConnector;

namespace DradaVo.Tests;

/// <summary>The host with the real plug-in, started once on a new, empty MariaDB database; its client is
/// signed in as the host's built-in account.</summary>
public sealed class HostFixture : IDisposable
{
    public string ConnectionString { get; }
    private readonly WebApplicationFactory<Program> _factory;
    public HttpClient Client { get; }

    public HostFixture()
    {
        var csb = new MySqlConnectionStringBuilder(Environment.GetEnvironmentVariable("ConnectionStrings__Default")
            ?? "Server=localhost;Port=3306;User ID=dradavo;Password=dradavo;AllowUserVariables=true") { Database = "" };
        using (var server = new MySqlConnection(csb.ConnectionString))
            server.Execute("DROP DATABASE IF EXISTS dradavo_test; CREATE DATABASE dradavo_test CHARACTER SET utf8mb4;");
        csb.Database = "dradavo_test";
        ConnectionString = csb.ConnectionString;
        _factory = StartHost();
        Client = SignedIn(_factory.CreateClient(), "admin", "dradavo");
    }

    /// <summary>Signs the client in through the host's sign-in; its calls then carry the token.</summary>
    public static HttpClient SignedIn(HttpClient client, string account, string password)
    {
        using var response = client.PostAsJsonAsync("/api/auth/login", new { account, password }).Result;
        Assert.Equal(200, (int)response.StatusCode);
        var token = (string)JsonNode.Parse(response.Content.ReadAsStringAsync().Result)!["accessToken"]!;
        client.DefaultRequestHeaders.Authorization = new("Bearer", token);
        return client;
    }

    /// <summary>A client of the same host that is not signed in.</summary>
    public HttpClient Anonymous() => _factory.CreateClient();

    public WebApplicationFactory<Program> StartHost() =>
        new WebApplicationFactory<Program>().WithWebHostBuilder(b => b.UseSetting("ConnectionStrings:Default", ConnectionString));

    public void Dispose() => _factory.Dispose();

    public MySqlConnection Db() => new(ConnectionString);

    public T Scalar<T>(string sql, object? args = null)
    {
        using var db = Db();
        return db.ExecuteScalar<T>(sql, args)!;
    }

    public int Exec(string sql, object? args = null)
    {
        using var db = Db();
        return db.Execute(sql, args);
    }

    public async Task<(int Status, JsonNode? Body)> Send(HttpMethod method, string url, object? body = null)
    {
        using var request = new HttpRequestMessage(method, url) { Content = body == null ? null : JsonContent.Create(body) };
        using var response = await Client.SendAsync(request);
        var text = await response.Content.ReadAsStringAsync();
        return ((int)response.StatusCode, text.Length == 0 ? null : JsonNode.Parse(text));
    }

    public Task<(int Status, JsonNode? Body)> Get(string url) => Send(HttpMethod.Get, url);

    /// <summary>The body of a call that must succeed.</summary>
    public static async Task<JsonNode> Ok(Task<(int Status, JsonNode? Body)> call)
    {
        var (status, body) = await call;
        Assert.True(status == 200, body?.ToJsonString());
        return body!;
    }

    /// <summary>The message of a call that the service must refuse with 400.</summary>
    public static async Task<string> Refused(Task<(int Status, JsonNode? Body)> call)
    {
        var (status, body) = await call;
        Assert.Equal(400, status);
        return (string)body!["message"]!;
    }
    public Task<(int Status, JsonNode? Body)> Post(string url, object body) => Send(HttpMethod.Post, url, body);
    public Task<(int Status, JsonNode? Body)> Put(string url, object body) => Send(HttpMethod.Put, url, body);
    public Task<(int Status, JsonNode? Body)> Delete(string url) => Send(HttpMethod.Delete, url);

    /// <summary>An upsert body in company 1 of the factory and domain, with the given fields; the
    /// domain's field is named as the page's DTO names it.</summary>
    public static Dictionary<string, object?> Body(string domainField, long factory, string domain, params (string, object?)[] fields)
    {
        var body = new Dictionary<string, object?> { ["companyRefId"] = 1, ["factoryRefId"] = factory, [domainField] = domain };
        foreach (var (k, v) in fields) body[k] = v;
        return body;
    }

    /// <summary>A code no other test uses, so tests do not depend on each other's rows.</summary>
    public static string Unique(string prefix) => $"{prefix}{Guid.NewGuid():N}"[..Math.Min(prefix.Length + 12, 32)];

    private static long _lastRef = DateTime.UtcNow.Ticks % 1_000_000_000;

    /// <summary>A company or factory id no other test uses.</summary>
    public static long UniqueRef() => Interlocked.Increment(ref _lastRef);
}

[CollectionDefinition("host")]
public sealed class HostCollection : ICollectionFixture<HostFixture>;
