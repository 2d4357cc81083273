/*
 * A single IsEnabled flag; a body without it binds to false.
 */
namespace Admin.NET.Plugin.DradaVo.Dto.S0.Sales;

/// <summary>
/// 启用/禁用切换入参
/// </summary>
public class AdoS0ToggleEnabledDto
{
    public bool IsEnabled { get; set; }
}
