// Stand-in for the framework's host program. It does the host's part and no more: registers the
// framework stand-ins, signs users in and refuses every API not marked [AllowAnonymous] to a caller
// who is not signed in, serves the plug-in's controllers and dynamic API services, creates the tables,
// applies the outside-table schema, seeds its base rows and the plug-in's [IncreSeed] data, then hands
// over to the plug-in's start class.
using System.Reflection;
using Admin.NET.Core;
using Dapper;
using DradaVo.Host;
using Furion;
using Furion.DependencyInjection;
using Microsoft.AspNetCore.Authentication.BearerToken;
using Microsoft.AspNetCore.Authorization;
using MySqlConnector;
using SqlSugar;

var plugin = typeof(Admin.NET.Plugin.DradaVo.Startup).Assembly;
var builder = WebApplication.CreateBuilder(args);
var connectionString = builder.Configuration.GetConnectionString("Default")!;

builder.Services.AddHttpContextAccessor();
builder.Services.AddAuthentication(BearerTokenDefaults.AuthenticationScheme).AddBearerToken();
builder.Services.AddAuthorization(o => o.FallbackPolicy = new AuthorizationPolicyBuilder().RequireAuthenticatedUser().Build());
builder.Services.AddSingleton(new ConnectionConfig { ConnectionString = connectionString });
builder.Services.AddScoped<SqlSugarClient>();
builder.Services.AddScoped<ISqlSugarClient>(sp => sp.GetRequiredService<SqlSugarClient>());
builder.Services.AddScoped(typeof(SqlSugarRepository<>));
builder.Services.AddScoped<UserManager>();
foreach (var type in plugin.GetTypes().Where(t => t is { IsClass: true, IsAbstract: false } && typeof(ITransient).IsAssignableFrom(t)))
    builder.Services.AddTransient(type);

builder.Services.AddControllers(o => o.Filters.Add<DynamicApiFilter>())
    .AddApplicationPart(plugin)
    .ConfigureApplicationPartManager(m => m.FeatureProviders.Add(new DynamicApiFeatureProvider()));

var startups = plugin.GetTypes().Where(t => t.IsSubclassOf(typeof(AppStartup)) && !t.IsAbstract)
    .Select(t => (AppStartup)Activator.CreateInstance(t)!).ToList();
startups.ForEach(s => s.ConfigureServices(builder.Services));

var app = builder.Build();

// Tables of the framework's system entities and of the plug-in's entities, but for [IgnoreTable] ones.
var entities = new[] { typeof(SysMenu).Assembly, plugin }.SelectMany(a => a.GetTypes())
    .Where(t => t.GetCustomAttribute<SugarTable>() != null && t.GetCustomAttribute<IgnoreTableAttribute>() == null);
CodeFirst.InitTables(connectionString, entities);

// The outside tables of the plug-in's SQL, and the host's stand-ins for outside procedures.
using (var connection = new MySqlConnection(connectionString))
{
    foreach (var asm in new[] { plugin, typeof(Program).Assembly })
        foreach (var name in asm.GetManifestResourceNames().Where(n => n.EndsWith(".sql")).Order())
        {
            using var reader = new StreamReader(asm.GetManifestResourceStream(name)!);
            connection.Execute(reader.ReadToEnd());
        }
}

using (var scope = app.Services.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<SqlSugarClient>();
    Seed.Missing(db, [new SysTenant { Id = 1300000000001L, Name = "默认租户" }]);
    Seed.Missing(db, [new SysRole { Id = 1300000000101L, Name = "系统管理员", Code = "Admin", TenantId = 1300000000001L }]);
    foreach (var type in plugin.GetTypes().Where(t => t.GetCustomAttribute<IncreSeedAttribute>() != null))
        Seed.FromSeedClass(db, type);
}

startups.ForEach(s => s.Configure(app));
app.UseAuthentication();
app.UseAuthorization();
app.MapPost("/api/auth/login", SignIn.Login).AllowAnonymous();
app.MapControllers();
app.Run();

public partial class Program;
