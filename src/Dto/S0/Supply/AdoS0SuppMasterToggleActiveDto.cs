/*
 * Request body whose only content is the IsActive flag; false when omitted.
 */
namespace Admin.NET.Plugin.DradaVo.Dto.S0.Supply;
/// <summary>
/// 快捷切换分料号月备料启用状态入参
/// </summary>
public class AdoS0SuppMasterToggleActiveDto
{
    public bool IsActive { get; set; }
}
