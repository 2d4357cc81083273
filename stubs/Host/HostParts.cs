// Stand-in for the framework host's parts: serving IDynamicApiController classes as controllers,
// their input validation and friendly errors, the seed-data runner and the sign-in.
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Claims;
using Admin.NET.Core;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Microsoft.AspNetCore.Authentication.BearerToken;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;
using SqlSugar;

namespace DradaVo.Host;

/// <summary>Treats IDynamicApiController classes as controllers, beside the usual ones.</summary>
public sealed class DynamicApiFeatureProvider : ControllerFeatureProvider
{
    protected override bool IsController(TypeInfo typeInfo) =>
        base.IsController(typeInfo)
        || (typeInfo is { IsClass: true, IsAbstract: false, IsPublic: true } && typeof(IDynamicApiController).IsAssignableFrom(typeInfo));
}

/// <summary>On dynamic API services: an input that fails its DataAnnotations, or an Oops.Oh error,
/// answers 400 with its message.</summary>
public sealed class DynamicApiFilter : IActionFilter, IExceptionFilter
{
    private static bool Applies(FilterContext context) =>
        context.ActionDescriptor is ControllerActionDescriptor d && typeof(IDynamicApiController).IsAssignableFrom(d.ControllerTypeInfo);

    private static ObjectResult Error(string message) => new(new { code = 400, message }) { StatusCode = 400 };

    public void OnActionExecuting(ActionExecutingContext context)
    {
        if (!Applies(context) || context.ModelState.IsValid) return;
        context.Result = Error(string.Join("；", context.ModelState.Values.SelectMany(v => v.Errors).Select(e => e.ErrorMessage)));
    }

    public void OnActionExecuted(ActionExecutedContext context) { }

    public void OnException(ExceptionContext context)
    {
        if (!Applies(context) || context.Exception is not AppFriendlyException e) return;
        context.Result = Error(e.Message);
        context.ExceptionHandled = true;
    }
}

/// <summary>Inserts the seed rows whose Id is not in the table yet, so a restart adds nothing twice.</summary>
public static class Seed
{
    public static void FromSeedClass(SqlSugarClient db, Type seedClass)
    {
        var entity = seedClass.GetInterfaces()
            .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ISqlSugarEntitySeedData<>))
            .GetGenericArguments()[0];
        var rows = seedClass.GetMethod(nameof(ISqlSugarEntitySeedData<object>.HasData))!.Invoke(Activator.CreateInstance(seedClass), null)!;
        typeof(Seed).GetMethod(nameof(Missing))!.MakeGenericMethod(entity).Invoke(null, [db, rows]);
    }

    public static void Missing<T>(SqlSugarClient db, IEnumerable<T> rows) where T : class, new()
    {
        var key = EntityMap.Of(typeof(T)).Key!.Property;
        var list = rows.ToList();
        var ids = list.Select(r => (long)key.GetValue(r)!).ToList();
        var x = Expression.Parameter(typeof(T), "x");
        var known = db.Queryable<T>()
            .Where(Expression.Lambda<Func<T, bool>>(Expression.Call(Expression.Constant(ids), nameof(List<long>.Contains), null, Expression.Property(x, key)), x))
            .Select(Expression.Lambda<Func<T, long>>(Expression.Property(x, key), x))
            .ToList().ToHashSet();
        var missing = list.Where(r => !known.Contains((long)key.GetValue(r)!)).ToList();
        if (missing.Count > 0) db.Insertable(missing).ExecuteCommand();
    }
}

/// <summary>Stand-in for the framework's sign-in (not rebuilt): an account of the setting SignIn:Users
/// with its password gets a bearer token that carries the claims UserManager reads.</summary>
public static class SignIn
{
    public sealed record Credentials(string? Account, string? Password);

    public sealed class User
    {
        public string Account { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public long UserId { get; set; }
        public string RealName { get; set; } = string.Empty;
        public long TenantId { get; set; }
    }

    public static IResult Login(Credentials input, IConfiguration config)
    {
        var user = config.GetSection("SignIn:Users").Get<List<User>>()?
            .FirstOrDefault(u => u.Account == input.Account && u.Password == input.Password);
        if (user == null) return Results.Json(new { code = 401, message = "账号或密码错误" }, statusCode: 401);
        var identity = new ClaimsIdentity(
        [
            new Claim("UserId", user.UserId.ToString()), new Claim("Account", user.Account),
            new Claim("RealName", user.RealName), new Claim("TenantId", user.TenantId.ToString()),
        ], BearerTokenDefaults.AuthenticationScheme);
        return Results.SignIn(new ClaimsPrincipal(identity), authenticationScheme: BearerTokenDefaults.AuthenticationScheme);
    }
}
