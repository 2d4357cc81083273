/*
 * Checks a product-structure upsert request and returns the first failed rule's message, or null
 * if all pass. The checks run in order: parent equals component, then negative Qty, Scrap and
 * QtyConsumed.
 */
using Admin.NET.Plugin.DradaVo.Dto.S0.Manufacturing;

namespace Admin.NET.Plugin.DradaVo.Infrastructure;

public static class AdoS0ProductStructureRules
{
    public static string? ValidateUpsert(AdoS0ProductStructureUpsertDto dto)
    {
        if (dto.ParentMaterialId == dto.ComponentMaterialId)
        {
            return "父项与子项物料不能相同";
        }

        if (dto.Qty < 0)
        {
            return "标准用量不能为负";
        }

        if (dto.Scrap < 0)
        {
            return "损耗率不能为负";
        }

        if (dto.QtyConsumed < 0)
        {
            return "固定损耗量不能为负";
        }

        return null;
    }
}
