/*
 * Maps an enabled flag to a status word and an order code to a sort label.
 */
namespace Admin.NET.Plugin.DradaVo.Infrastructure;

public static class AdoS0SalesRules
{
    public static string ForbidStatusFromIsEnabled(bool isEnabled) => isEnabled ? "normal" : "forbidden";

    public static string PriorityCodeOrderByText(int orderByCode) => orderByCode == 0 ? "倒序" : "正序";
}
