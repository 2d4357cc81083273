namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// DRADAVO 插件全局常量（多页面共享）
/// </summary>
public static class DradaVoConst
{
    /// <summary>OpenAPI 分组名称 — 全部 DradaVo Controller 默认归属</summary>
    public const string GroupName = "DradaVo 数字化运营（Demo 迁移）";

    /// <summary>模块前缀（用于路由/权限点前缀）</summary>
    public const string Module = "dradavo";
}
