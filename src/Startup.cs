using Furion;
using Microsoft.AspNetCore.Builder;

namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// 插件启动：为 MVC 注册 S0 统一结果/异常过滤器；种子数据写入后同步 DRADAVO 菜单与租户、Admin 角色的关联。
/// </summary>
public class Startup : AppStartup
{
    public override void ConfigureServices(IServiceCollection services)
    {
        services.Configure<MvcOptions>(options =>
        {
            // 先于 [ApiController] 的客户端错误映射执行，NotFound() 等结果仍以原类型到达本过滤器
            options.Filters.Add<AdoS0ResultFilter>(int.MinValue);
            options.Filters.Add<AdoS0ExceptionFilter>();
        });
    }

    public override void Configure(IApplicationBuilder app)
    {
        DradavoMenuLinkSync.EnsureLinked(app.ApplicationServices);
    }
}
