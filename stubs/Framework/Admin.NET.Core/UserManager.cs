// Stand-in for Admin.NET.Core's current-user service: reads the request's claims; an anonymous
// request has no user (0) and no account, name or tenant (null).
using Microsoft.AspNetCore.Http;

namespace Admin.NET.Core;

public class UserManager(IHttpContextAccessor accessor)
{
    private string? Claim(string type) => accessor.HttpContext?.User.FindFirst(type)?.Value;

    public long UserId => long.TryParse(Claim("UserId"), out var id) ? id : 0;
    public string? Account => Claim("Account");
    public string? RealName => Claim("RealName");
    public long? TenantId => long.TryParse(Claim("TenantId"), out var id) ? id : null;
}
