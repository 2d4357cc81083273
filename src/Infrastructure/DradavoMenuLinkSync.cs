using System;
using System.Collections.Generic;
using System.Linq;
using Admin.NET.Core;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;

namespace Admin.NET.Plugin.DradaVo.Infrastructure;

/// <summary>
/// DRADAVO 菜单 ↔ 租户 / 系统管理员(Admin 角色 #1300000000101)菜单可见性 同步工具。
///
/// <para>Seeder 把菜单插入 sys_menu 后需把租户和角色关联到菜单，否则菜单不可见。
/// 本类确保 DRADAVO 种子菜单中已存在于 sys_menu 的菜单都挂到租户 + Admin 角色。</para>
///
/// <para>策略:
/// <list type="number">
///   <item>先修正历史错误的菜单（物料替代、S1 订单/工单目录），再仅处理 SysMenuSeedData 中且已存在于 sys_menu 的菜单。</item>
///   <item>对每个租户，缺失的 (TenantId, MenuId) 行用 CommonUtil.GetFixedHashCode 算稳定 Id 后插入。</item>
///   <item>对 Admin 角色及已拥有任一 DRADAVO 菜单的角色，缺失的 (RoleId, MenuId) 同样补齐。</item>
///   <item>幂等 — 只插入缺失项。</item>
/// </list></para>
/// </summary>
public static class DradavoMenuLinkSync
{
    private const long SysAdminRoleId = 1300000000101L; // Admin 系统内置角色

    /// <summary>旧物料替代菜单（1329003000005），启动时修正为 S0 物料替代页面。</summary>
    private const long LegacyMaterialSubstitutionMenuId = 1329003000005L;

    /// <summary>重复的物料替代菜单（1329002000004），启动时删除。</summary>
    private const long DeprecatedMaterialSubstitutionMenuId = 1329002000004L;

    public static void EnsureLinked(IServiceProvider services)
    {
        using var scope = services.CreateScope();
        var db = scope.ServiceProvider.GetRequiredService<ISqlSugarClient>();

        // Both repairs run before the seed ids are read and before the early return below, so they
        // also run on databases that hold no DRADAVO menu. Because the deprecated menu is deleted
        // first, it is no longer in existingMenuIds and is never linked again.
        NormalizeMaterialSubstitutionMenu(db);
        NormalizeS1OrderWorkOrderParents(db);

        // The seed list is built in memory from SysMenuSeedData. Only ids that are both in this
        // list and already in sys_menu are linked; this method never inserts menus themselves.
        var seedMenus = new SysMenuSeedData().HasData().ToList();
        var seedMenuIds = seedMenus.Select(m => m.Id).ToHashSet();

        var existingMenuIds = db.Queryable<SysMenu>()
            .Where(m => seedMenuIds.Contains(m.Id))
            .Select(m => m.Id)
            .ToList()
            .ToHashSet();

        // No seed menu is present in sys_menu, so there is nothing to link and no further queries
        // are sent.
        if (existingMenuIds.Count == 0)
        {
            // 当前数据库里没有任何 DRADAVO 菜单 (未加载此插件) — 静默退出，避免无效 SQL
            return;
        }

        // 租户菜单 — 一次性 Select 既有 (TenantId, MenuId)，用 HashSet<ValueTuple<long,long>> 做内存去重
        var tenantIds = db.Queryable<SysTenant>().Select(t => t.Id).ToList();
        // With no tenants the method returns here, so the role links below are skipped as well.
        if (tenantIds.Count == 0) return;

        // All existing pairs are loaded in one query and checked in memory, so the loops send no
        // per-pair lookups.
        var existingPairs = db.Queryable<SysTenantMenu>()
            .Where(tm => tenantIds.Contains(tm.TenantId) && seedMenuIds.Contains(tm.MenuId))
            .Select(tm => new { tm.TenantId, tm.MenuId })
            .ToList()
            .Select(x => (x.TenantId, x.MenuId))
            .ToHashSet();

        var tenantMenus = new List<SysTenantMenu>();
        foreach (var tid in tenantIds)
            foreach (var m in seedMenus)
            {
                // Seed menus that are missing from sys_menu are skipped so that no link points at
                // a menu row that does not exist.
                if (!existingMenuIds.Contains(m.Id)) continue;
                if (existingPairs.Contains((tid, m.Id))) continue;

                tenantMenus.Add(new SysTenantMenu
                {
                    Id = CommonUtil.GetFixedHashCode(tid.ToString() + m.Id.ToString(), 1300000000000L),
                    TenantId = tid,
                    MenuId = m.Id
                });
            }
        if (tenantMenus.Count > 0) db.Insertable(tenantMenus).ExecuteCommand();

        // 角色菜单 — Admin 角色 + 任何已是 DRADAVO 接管的角色
        var roleIdsWithAnyDradavo = db.Queryable<SysRoleMenu>()
            .Where(rm => seedMenuIds.Contains(rm.MenuId))
            .Select(rm => rm.RoleId)
            .ToList()
            .Distinct()
            .ToHashSet();
        // The Admin role is added even if it holds no DRADAVO menu yet. Without it, a fresh install
        // would leave the menus visible to no role.
        roleIdsWithAnyDradavo.Add(SysAdminRoleId);

        var existingRolePairs = db.Queryable<SysRoleMenu>()
            .Where(rm => roleIdsWithAnyDradavo.Contains(rm.RoleId) && seedMenuIds.Contains(rm.MenuId))
            .Select(rm => new { rm.RoleId, rm.MenuId })
            .ToList()
            .Select(x => (x.RoleId, x.MenuId))
            .ToHashSet();

        // Role links follow the same rule as tenant links: only existing menus, only missing
        // pairs, and a stable hashed Id.
        var roleMenus = new List<SysRoleMenu>();
        foreach (var rid in roleIdsWithAnyDradavo)
            foreach (var m in seedMenus)
            {
                if (!existingMenuIds.Contains(m.Id)) continue;
                if (existingRolePairs.Contains((rid, m.Id))) continue;

                roleMenus.Add(new SysRoleMenu
                {
                    Id = CommonUtil.GetFixedHashCode(rid.ToString() + m.Id.ToString(), 1300000000000L), // 避免 (RoleId, MenuId) 碰撞
                    RoleId = rid,
                    MenuId = m.Id
                });
            }
        if (roleMenus.Count > 0) db.Insertable(roleMenus).ExecuteCommand();
    }

    /// <summary>
    /// 历史种子菜单编码错误或重复：
    /// 把旧菜单 1329003000005 修正为 S0 物料替代页面 (path /dradavo/s0/manufacturing/material-substitution)。
    /// 删除独立重复的「物料替代」叶子节点 (1329002000004) 及下游关联，避免主菜单重复。
    /// 幂等：仅在存在时更新 / 删除。
    /// </summary>
    private static void NormalizeMaterialSubstitutionMenu(ISqlSugarClient db)
    {
        // Only the listed columns are written. Other fields such as Pid and OrderNo keep their
        // stored values.
        var fixedMenu = db.Queryable<SysMenu>().First(m => m.Id == LegacyMaterialSubstitutionMenuId);
        if (fixedMenu != null)
        {
            fixedMenu.Title = "物料替代";
            fixedMenu.Path = "/dradavo/s0/manufacturing/material-substitution";
            fixedMenu.Name = "dradavoS0MfgMaterialSubstitution";
            fixedMenu.Component = "/dradavo/s0/manufacturing/MaterialSubstitutionList";
            fixedMenu.Remark = "S0 物料替代";
            db.Updateable(fixedMenu).UpdateColumns(m => new
            {
                m.Title,
                m.Path,
                m.Name,
                m.Component,
                m.Remark
            }).ExecuteCommand();
        }

        // If the duplicate menu is already gone, the deletes are skipped, so repeated startups do
        // nothing here.
        if (!db.Queryable<SysMenu>().Any(m => m.Id == DeprecatedMaterialSubstitutionMenuId)) return;

        // The user, role and tenant links are removed before the menu row itself, so no link is
        // left pointing at a deleted menu.
        db.Deleteable<SysUserMenu>().Where(x => x.MenuId == DeprecatedMaterialSubstitutionMenuId).ExecuteCommand();
        db.Deleteable<SysRoleMenu>().Where(x => x.MenuId == DeprecatedMaterialSubstitutionMenuId).ExecuteCommand();
        db.Deleteable<SysTenantMenu>().Where(x => x.MenuId == DeprecatedMaterialSubstitutionMenuId).ExecuteCommand();
        db.Deleteable<SysMenu>().Where(x => x.Id == DeprecatedMaterialSubstitutionMenuId).ExecuteCommand();
    }

    /// <summary>
    /// S1「订单管理」「工单管理」应为 Layout 目录，「销售看板」为页面，
    /// 「数字化派工」应挂在「工单管理」之下。
    /// </summary>
    private static void NormalizeS1OrderWorkOrderParents(ISqlSugarClient db)
    {
        // These fixed ids must match the ids in SysMenuSeedData, or the repairs silently match
        // nothing.
        const long orderMgmtId = 1322000000003L;
        const long workOrderMgmtId = 1322000000004L;
        const long dispatchPageId = 1322000000106L;

        var orderMgmt = db.Queryable<SysMenu>().First(m => m.Id == orderMgmtId);
        if (orderMgmt != null)
        {
            // A Dir with the "Layout" component turns the entry into a folder that holds child
            // pages.
            orderMgmt.Type = MenuTypeEnum.Dir;
            orderMgmt.Component = "Layout";
            orderMgmt.Path = "/dradavo/s1/order-mgmt";
            orderMgmt.Name = "dradavoS1OrderMgmt";
            orderMgmt.Icon = "ele-Folder";
            db.Updateable(orderMgmt).UpdateColumns(m => new
            {
                m.Type,
                m.Component,
                m.Path,
                m.Name,
                m.Icon
            }).ExecuteCommand();
        }

        var workOrderMgmt = db.Queryable<SysMenu>().First(m => m.Id == workOrderMgmtId);
        if (workOrderMgmt != null)
        {
            workOrderMgmt.Type = MenuTypeEnum.Dir;
            workOrderMgmt.Component = "Layout";
            workOrderMgmt.Path = "/dradavo/s1/workorder-mgmt";
            workOrderMgmt.Name = "dradavoS1WorkOrderMgmt";
            workOrderMgmt.Icon = "ele-Folder";
            db.Updateable(workOrderMgmt).UpdateColumns(m => new
            {
                m.Type,
                m.Component,
                m.Path,
                m.Name,
                m.Icon
            }).ExecuteCommand();
        }

        // Unlike the two folders above, this entry stays a page (Menu) with its own component.
        var salesKanBan = db.Queryable<SysMenu>().First(m => m.Id == 1322000000005L);
        if (salesKanBan != null)
        {
            salesKanBan.Type = MenuTypeEnum.Menu;
            salesKanBan.Component = "/dradavo/kanban/s1";
            salesKanBan.Path = "/dradavo/s1/SalesKanBan";
            salesKanBan.Name = "dradavoS1003";
            salesKanBan.Icon = "ele-DataAnalysis";
            db.Updateable(salesKanBan).UpdateColumns(m => new
            {
                m.Type,
                m.Component,
                m.Path,
                m.Name,
                m.Icon
            }).ExecuteCommand();
        }

        var dispatch = db.Queryable<SysMenu>().First(m => m.Id == dispatchPageId);
        // The update runs only when the parent or the path differs, so an already correct row is
        // not written again.
        if (dispatch != null && (dispatch.Pid != workOrderMgmtId || dispatch.Path != "/dradavo/s1/workorder-mgmt/dispatch"))
        {
            dispatch.Pid = workOrderMgmtId;
            dispatch.Path = "/dradavo/s1/workorder-mgmt/dispatch";
            db.Updateable(dispatch).UpdateColumns(m => new
            {
                m.Pid,
                m.Path
            }).ExecuteCommand();
        }
    }
}
