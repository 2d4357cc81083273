/*
 * Builds the DradaVo plugin's seed menu tree as a flat list of SysMenu rows linked by Pid. HasData
 * adds one root directory, then walks ModuleDefinitions to emit one directory per module and one
 * row per leaf. Ids, paths, names and components for those rows come from running counters plus
 * four override tables keyed by module code and 1-based leaf index. It then appends hand-written
 * groups from the builder methods, whose fixed parent ids only match because the generated leaf
 * ids land at known positions. All rows share the single creation time that HasData passes down.
 */
namespace Admin.NET.Plugin.DradaVo;

/// <summary>
/// DradaVo 主菜单种子数据。
/// 模块列表：S0~S9 业务模块与 M11~M16 系统模块。
/// 叶子组件默认为 /dradavo/planning/index 通用占位页。
/// </summary>
[IncreSeed]
public class SysMenuSeedData : ISqlSugarEntitySeedData<SysMenu>
{
    /// <summary>DradaVo 根菜单主键</summary>
    private const long DradavoRootId = 1320990000101L;

    /// <summary>叶子组件覆盖：未列出的叶子使用 /dradavo/planning/index</summary>
    private static readonly Dictionary<(string ModuleCode, int LeafIndex), string> ComponentOverrides =
        new()
        {
            [("S1", 3)] = "/dradavo/kanban/s1"
        };

    /// <summary>
    /// 路由 path 覆盖：沿用历史路由地址，避免已有收藏/外链失效。
    /// </summary>
    private static readonly Dictionary<(string ModuleCode, int LeafIndex), string> PathOverrides = new()
    {
        [("S1", 1)] = "/dradavo/s1/order-mgmt",
        [("S1", 2)] = "/dradavo/s1/workorder-mgmt",
        [("S1", 3)] = "/dradavo/s1/SalesKanBan"
    };

    /// <summary>名称覆盖：仅覆盖 S1.01、S1.02 两个父菜单；其余沿用自动名 dradavo{code}{NNN}</summary>
    private static readonly Dictionary<(string ModuleCode, int LeafIndex), string> NameOverrides =
        new()
        {
            [("S1", 1)] = "dradavoS1OrderMgmt",
            [("S1", 2)] = "dradavoS1WorkOrderMgmt"
        };

    /// <summary>目录型叶子：走「目录」类型（Layout），用于占位父菜单</summary>
    private static readonly HashSet<(string ModuleCode, int LeafIndex)> DirOverrides =
        new()
        {
            ("S0", 1), // 数据建模（父级占位）
            ("S1", 1), // 订单管理是占位父目录
            ("S1", 2) // 工单管理是占位父目录
        };
    /// <summary>
    /// Array order fixes the ids. A module's position sets its directory id, and a leaf's position
    /// across the whole array sets its leaf id. Inserting or reordering entries therefore shifts
    /// ids that the builders hard-code as Pid (1322000000001, 1322000000003, 1322000000004). A
    /// leaf's index within its module is 1-based and is the key the override tables use. Priority
    /// and ManDays are kept as strings and only flow into the remark text.
    /// </summary>
    private static readonly (string ModuleCode, string ModuleTitle, (string LeafTitle, string Description, string Priority, string ManDays, string Remark)[] Leaves)[] ModuleDefinitions =
    [
        ("S0", "S0 运营建模", [
            ("数据建模", "支持数据库表结构设计与建模", "高", "5", "核心基础功能"),
            ("业务建模", "支持业务流程建模与配置", "高", "5", "核心基础功能")
        ]),
        ("S1", "S1 产销协同", [
            ("订单管理", "销售订单录入、查询、编辑、删除", "中", "3", ""),
            ("工单管理", "工单创建、分配、跟踪", "中", "3", ""),
            ("产销协同看板", "订单与生产协同数据可视化", "高", "5", "数据看板类")
        ]),
        ("S2", "S2 制造协同", [
            ("生产排程", "生产任务排程与调度", "高", "5", ""),
            ("作业计划", "车间作业计划管理", "中", "3", ""),
            ("制造协同看板", "制造过程协同数据展示", "高", "5", "数据看板类")
        ]),
        ("S3", "S3 供应协同", [
            ("物料计划", "物料需求计划(MRP)计算", "高", "7", "核心算法"),
            ("供应协同看板", "供应商协同数据可视化", "中", "4", "数据看板类")
        ]),
        ("S4", "S4 采购执行", [
            ("采购管理", "采购申请、订单、合同管理", "中", "4", ""),
            ("交货管理", "供应商交货跟踪与验收", "中", "3", ""),
            ("退货管理", "采购退货流程处理", "低", "2", ""),
            ("采购执行看板", "采购执行数据可视化", "中", "4", "数据看板类")
        ]),
        ("S5", "S5 物料仓储", [
            ("来料检验", "IQC来料质量检验", "中", "3", ""),
            ("仓储管理", "仓库入库、出库、调拨", "中", "4", ""),
            ("库存数据", "库存查询、盘点、调整", "中", "3", ""),
            ("物料仓储看板", "仓储数据可视化分析", "中", "4", "数据看板类")
        ]),
        ("S6", "S6 生产执行", [
            ("生产记录管理", "生产过程数据记录", "中", "3", ""),
            ("过程质量管理", "IPQC过程质量检验", "中", "4", ""),
            ("设备工装管理", "设备台账、保养、维修", "中", "4", ""),
            ("生产执行看板", "生产执行数据可视化", "高", "5", "数据看板类")
        ]),
        ("S7", "S7 成品仓储", [
            ("成品质量管理", "OQC成品质量检验", "中", "3", ""),
            ("生产入库管理", "成品入库流程", "低", "2", ""),
            ("成品出库管理", "成品出库发货流程", "低", "2", ""),
            ("成品库存管理", "成品库存查询与管理", "中", "3", "")
        ]),
        ("S8", "S8 异常监控", [
            ("异常管理", "生产异常上报、处理、跟踪", "中", "4", "")
        ]),
        ("S9", "S9 运营指标", [
            ("ERP同步", "与外部ERP系统数据同步", "高", "7", "接口集成"),
            ("日志查询", "系统操作日志查询", "低", "2", ""),
            ("ERP事务", "ERP相关事务处理", "中", "3", "")
        ]),
        ("M11", "系统管理", [
            ("组织架构", "部门、岗位、人员管理", "中", "3", "与框架系统管理对应，后续可映射具体页"),
            ("菜单管理", "系统菜单权限配置", "中", "3", "")
        ]),
        ("M12", "流程平台", [
            ("流程管理", "工作流流程定义与配置", "高", "7", "核心引擎"),
            ("表单管理", "流程表单设计与配置", "高", "5", ""),
            ("应用设计", "业务应用快速设计", "高", "5", ""),
            ("数据资源配置", "数据资源连接配置", "中", "4", ""),
            ("格式化JSON", "JSON数据格式化工具", "低", "1", "工具类"),
            ("模板管理", "流程模板管理", "中", "3", ""),
            ("系统按钮", "系统按钮权限配置", "低", "2", ""),
            ("流程按钮", "流程操作按钮配置", "低", "2", ""),
            ("应用程序", "外部应用集成管理", "中", "4", ""),
            ("接口系统", "API接口配置管理", "高", "5", "")
        ]),
        ("M13", "系统工具", [
            ("数据字典", "系统字典数据管理", "低", "2", ""),
            ("数据连接", "数据库连接配置", "中", "3", ""),
            ("首页设置", "系统首页个性化配置", "低", "2", ""),
            ("日志查询", "系统运行日志查询", "低", "2", ""),
            ("流水号管理", "业务流水号规则配置", "低", "2", ""),
            ("工作日设置", "工作日历配置", "低", "1", ""),
            ("图标库", "系统图标资源管理", "低", "1", ""),
            ("在线用户", "在线用户监控", "低", "2", ""),
            ("周库存统计", "库存周期统计报表", "中", "3", "报表类"),
            ("数据导入", "批量数据导入工具", "中", "3", "")
        ]),
        ("M14", "流程中心", [
            ("发起流程", "新建并发起工作流程", "中", "3", ""),
            ("待办事项", "个人待办任务处理", "中", "3", ""),
            ("待办批量处理", "待办任务批量操作", "中", "3", ""),
            ("已办事项", "已办任务查询", "低", "2", ""),
            ("我的流程", "我发起的流程跟踪", "中", "3", ""),
            ("已委托事项", "委托他人处理的事项", "低", "2", ""),
            ("流程委托", "流程任务委托配置", "低", "2", ""),
            ("流程意见", "流程审批意见管理", "低", "2", "")
        ]),
        ("M15", "个人设置", [
            ("个人信息", "个人资料维护", "低", "1", ""),
            ("头像设置", "个人头像上传", "低", "1", ""),
            ("修改密码", "密码修改功能", "低", "1", ""),
            ("签章管理", "个人电子签章管理", "中", "3", ""),
            ("文件管理", "个人文件存储管理", "中", "3", ""),
            ("快捷菜单", "个人快捷方式配置", "低", "1", "")
        ]),
        ("M16", "系统首页", [
            ("系统首页", "系统门户首页", "中", "3", "门户类"),
            ("发起流程(快捷)", "首页快捷发起流程", "低", "1", ""),
            ("我的流程(快捷)", "首页流程快捷入口", "低", "1", ""),
            ("待办事项(快捷)", "首页待办快捷入口", "低", "1", "")
        ])
    ];

    /// <summary>
    /// Returns the whole seed set in one list: the root first, then each module directory followed
    /// by its leaves, then the builder groups. The S0 and S1 builders point at ids this loop
    /// produces, so their Pid values stay correct only while ModuleDefinitions keeps its current
    /// order.
    /// </summary>
    public IEnumerable<SysMenu> HasData()
    {
        // Parsed once and reused as CreateTime on every row, so each run of HasData produces the
        // same value for all rows.
        var seedTime = DateTime.Parse("2022-02-10 00:00:00");
        var list = new List<SysMenu>();

        // —— 一级：DradaVo 根菜单 ——
        list.Add(new SysMenu
        {
            Id = DradavoRootId,
            Pid = 0,
            Title = "DradaVo",
            Path = "/dradavo",
            Name = "dradavoRoot",
            Component = "Layout",
            Icon = "ele-Grid",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 250,
            Remark = "DradaVo 主菜单（规划项，叶子为占位页）"
        });

        // modNum is 1-based per module and feeds both the directory id and its OrderNo. leafNum
        // counts leaves across all modules and is never reset, so a leaf id encodes the leaf's
        // global position.
        var modNum = 0;
        long leafNum = 0;

        foreach (var mod in ModuleDefinitions)
        {
            // Incremented before use, so S0 gets 1 and the last module, M16, gets 16.
            modNum++;
            var modCode = mod.ModuleCode;
            // The lower-cased code forms the route segment, e.g. "M11" becomes "/dradavo/m11".
            var moduleKey = mod.ModuleCode.ToLowerInvariant();
            // Example: S1 is the second module, giving 1321000000000 + 2 × 1000 = 1321000002000.
            // The sixteen modules span 1321000001000 to 1321000016000.
            var modId = 1321000000000 + modNum * 1000L;

            // Each module directory hangs from the root. For S0 this yields Path "/dradavo/s0",
            // Name "dradavoDirS0" and OrderNo 261, so the module directories take 261 to 276.
            list.Add(new SysMenu
            {
                Id = modId,
                Pid = DradavoRootId,
                Title = mod.ModuleTitle,
                Path = "/dradavo/" + moduleKey,
                Name = "dradavoDir" + mod.ModuleCode,
                Component = "Layout",
                Icon = "ele-Folder",
                Type = MenuTypeEnum.Dir,
                CreateTime = seedTime,
                OrderNo = 260 + modNum
            });

            // Sibling order restarts at 100 for each module, and the post-increment below gives
            // 100, 101 and 102 to the first three leaves.
            var order = 100;
            // Reset for each module and bumped before use, so it is 1-based and lines up with keys
            // such as ("S1", 1) in the override tables.
            var localLeaf = 0;
            foreach (var leaf in mod.Leaves)
            {
                // Because leafNum keeps counting across modules, S0's two leaves get 1 and 2, and
                // S1's leaves get 3, 4 and 5. That produces the parents 1322000000003 and
                // 1322000000004 used by the S1 builder. The 70 leaves end at 1322000000070. Ids
                // from 1322000000101 upward are taken by the S1 child rows, so the leaf total must
                // stay below 101.
                leafNum++;
                localLeaf++;
                // The directory leaves (S0 1, S1 1, S1 2) become parents for the hand-built
                // groups. Membership in this set decides component, type and icon together.
                var isDirLeaf = DirOverrides.Contains((modCode, localLeaf));
                // A directory leaf never consults ResolveComponent, so a ComponentOverrides entry
                // under one of those keys would have no effect. S1 leaf 3 resolves to
                // "/dradavo/kanban/s1"; the other menu leaves get the placeholder page.
                var component = isDirLeaf ? "Layout" : ResolveComponent(modCode, localLeaf);
                var menuType = isDirLeaf ? MenuTypeEnum.Dir : MenuTypeEnum.Menu;
                // Default path is zero-padded to three digits, e.g. the second S0 leaf becomes
                // "/dradavo/s0/002". The overrides keep the routes already in use for S1 leaves 1 to
                // 3.
                var path = PathOverrides.TryGetValue((modCode, localLeaf), out var overriddenPath)
                    ? overriddenPath
                    : $"/dradavo/{moduleKey}/{localLeaf:000}";
                // Default name uses the module code as written plus the padded index, e.g.
                // "dradavoS0001". This matches the name cited beside Pid 1322000000001 in the S0
                // builders.
                var menuName = NameOverrides.TryGetValue((modCode, localLeaf), out var overriddenName)
                    ? overriddenName
                    : $"dradavo{mod.ModuleCode}{localLeaf:000}";

                // Example: S1's third leaf, global leaf 5, becomes id 1322000000005 under
                // 1321000002000. It gets path "/dradavo/s1/SalesKanBan", name "dradavoS1003", the
                // kanban component, Menu type and OrderNo 102.
                list.Add(new SysMenu
                {
                    Id = 1322000000000 + leafNum,
                    Pid = modId,
                    Title = leaf.LeafTitle,
                    Path = path,
                    Name = menuName,
                    Component = component,
                    Type = menuType,
                    CreateTime = seedTime,
                    OrderNo = order++,
                    // 目录型菜单给一个文件夹图标；叶子菜单给一个文档图标，侧边栏就不会全部显示文件夹
                    Icon = isDirLeaf ? "ele-Folder" : "ele-Document",
                    Remark = BuildRemark(mod.ModuleCode, leaf)
                });
            }
        }

        // Builder output is appended after the generated tree. Each builder sets its own ids,
        // parents and OrderNo values, so the call order below changes only the order of rows in
        // the list.
        foreach (var menuItem in BuildDradavoSmartOpsSeedMenus(seedTime))
        {
            list.Add(menuItem);
        }

        // The four S0 groups hang under 数据建模 (1322000000001). Their OrderNo values are 20 for
        // sales, 40 for supply, 30 for manufacturing and 50 for warehouse, all set inside the
        // builders. Calling supply before manufacturing here therefore leaves those numbers
        // unchanged.
        foreach (var s0Sales in BuildS0SalesMenus(seedTime))
        {
            list.Add(s0Sales);
        }

        foreach (var s0Supply in BuildS0SupplyMenus(seedTime))
        {
            list.Add(s0Supply);
        }

        foreach (var s0Mfg in BuildS0ManufacturingMenus(seedTime))
        {
            list.Add(s0Mfg);
        }

        foreach (var s0Wh in BuildS0WarehouseMenus(seedTime))
        {
            list.Add(s0Wh);
        }

        // Adds the order and work-order pages beneath the two S1 directory leaves generated above.
        foreach (var s1Om in BuildS1OrderWorkOrderMenus(seedTime))
        {
            list.Add(s1Om);
        }

        // The list holds 1 root, 16 module directories, 70 leaves and 58 builder rows, 145 rows in
        // all.
        return list;
    }

    /// <summary>
    /// Adds two rows directly under the root: 智慧诊断 and the 智慧运营看板 directory, with OrderNo 251 and
    /// 252. These sit below the 261-and-up numbers of the module directories. Eleven dashboard
    /// cards then go under that directory. Ids are fixed constants in the 13209900002xx and
    /// 13209900003xx ranges, beside the root's 1320990000101.
    /// </summary>
    private static IEnumerable<SysMenu> BuildDradavoSmartOpsSeedMenus(DateTime seedTime)
    {
        yield return new SysMenu
        {
            Id = 1320990000201,
            Pid = DradavoRootId,
            Title = "智慧诊断",
            Path = "/dradavo/smart-diagnosis",
            Name = "dradavoSmartDiagnosis",
            Component = "/dradavo/diagnosis/index",
            Icon = "ele-TrendCharts",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 251,
            Remark = "DradaVo 智慧诊断"
        };

        // Its id 1320990000200 is repeated as the Pid of every card in the loop below, so the two
        // must change together.
        yield return new SysMenu
        {
            Id = 1320990000200,
            Pid = DradavoRootId,
            Title = "智慧运营看板",
            Path = "/dradavo/smart-ops",
            Name = "dradavoSmartOpsRoot",
            Component = "Layout",
            Icon = "ele-DataBoard",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 252,
            Remark = "DradaVo 智慧运营看板分组"
        };

        // Each tuple carries one card's id, route, name, title, component and order, with orders
        // running 100 to 200 in steps of 10. The grid card points at "/dashboard/home", and the
        // modeling card reuses "/dradavo/kanban/s0". The S1 card shares its component with S1's
        // generated kanban leaf.
        foreach (var card in new[]
        {
            (Id: 1320990000301L, Path: "/dradavo/smart-ops/grid", Name: "dradavoSmartOpsGrid", Title: "九宫格智慧运营看板", Component: "/dashboard/home", Order: 100),
            (Id: 1320990000302L, Path: "/dradavo/smart-ops/s1", Name: "dradavoSmartOpsS1", Title: "S1产销协同看板", Component: "/dradavo/kanban/s1", Order: 110),
            (Id: 1320990000303L, Path: "/dradavo/smart-ops/s2", Name: "dradavoSmartOpsS2", Title: "S2制造协同看板", Component: "/dradavo/kanban/s2", Order: 120),
            (Id: 1320990000304L, Path: "/dradavo/smart-ops/s3", Name: "dradavoSmartOpsS3", Title: "S3供应协同看板", Component: "/dradavo/kanban/s3", Order: 130),
            (Id: 1320990000305L, Path: "/dradavo/smart-ops/s4", Name: "dradavoSmartOpsS4", Title: "S4采购执行看板", Component: "/dradavo/kanban/s4", Order: 140),
            (Id: 1320990000306L, Path: "/dradavo/smart-ops/s5", Name: "dradavoSmartOpsS5", Title: "S5物料仓储看板", Component: "/dradavo/kanban/s5", Order: 150),
            (Id: 1320990000307L, Path: "/dradavo/smart-ops/s6", Name: "dradavoSmartOpsS6", Title: "S6生产执行看板", Component: "/dradavo/kanban/s6", Order: 160),
            (Id: 1320990000308L, Path: "/dradavo/smart-ops/s7", Name: "dradavoSmartOpsS7", Title: "S7成品仓储看板", Component: "/dradavo/kanban/s7", Order: 170),
            (Id: 1320990000309L, Path: "/dradavo/smart-ops/s8", Name: "dradavoSmartOpsS8", Title: "S8异常监控看板", Component: "/dradavo/kanban/s8", Order: 180),
            (Id: 1320990000310L, Path: "/dradavo/smart-ops/s9", Name: "dradavoSmartOpsS9", Title: "S9运营指标看板", Component: "/dradavo/kanban/s9", Order: 190),
            (Id: 1320990000311L, Path: "/dradavo/smart-ops/modeling", Name: "dradavoSmartOpsModeling", Title: "运营指标建模", Component: "/dradavo/kanban/s0", Order: 200)
        })
        {
            // Cards differ only in their tuple fields. Icon, type and creation time are shared,
            // and Remark simply repeats the title.
            yield return new SysMenu
            {
                Id = card.Id,
                Pid = 1320990000200,
                Title = card.Title,
                Path = card.Path,
                Name = card.Name,
                Component = card.Component,
                Icon = "ele-DataAnalysis",
                Type = MenuTypeEnum.Menu,
                CreateTime = seedTime,
                OrderNo = card.Order,
                Remark = card.Title
            };
        }
    }

    /// <summary>
    /// Leaves without an override fall back to the shared placeholder page "/dradavo/planning/index".
    /// </summary>
    private static string ResolveComponent(string modCode, int leafIndex) =>
        ComponentOverrides.TryGetValue((modCode, leafIndex), out var component) ? component : "/dradavo/planning/index";

    /// <summary>
    /// 备注格式：[模块|优先级|天数人天] 描述 | 备注。
    /// 超过 256 个字符时截断。
    /// </summary>
    private static string BuildRemark(string code, (string LeafTitle, string Description, string Priority, string ManDays, string Remark) leaf)
    {
        // Blank or whitespace-only remarks contribute nothing, so no trailing " | " separator is
        // produced.
        var remarkTail = string.IsNullOrWhiteSpace(leaf.Remark) ? "" : " | " + leaf.Remark;
        // Example: S3's first leaf yields "[S3|高|7人天] 物料需求计划(MRP)计算 | 核心算法". S1's first leaf has
        // an empty remark, so its text ends after the description.
        var s = $"[{code}|{leaf.Priority}|{leaf.ManDays}人天] {leaf.Description}{remarkTail}";
        // When the string is longer than 256, the range slice keeps only the first 256 UTF-16
        // chars; shorter strings are returned as built.
        return s.Length <= 256 ? s : s[..256];
    }

    /// <summary>
    /// Builds the 产销建模 directory at 1329002000000 under the S0 数据建模 leaf, plus three pages. The
    /// pages' ids are that base plus 1 to 3, and their OrderNo runs 1 to 3 within the directory.
    /// </summary>
    private static IEnumerable<SysMenu> BuildS0SalesMenus(DateTime seedTime)
    {
        // Component "Layout" and Dir type make this a grouping node, and the three pages below
        // name its id as their Pid.
        yield return new SysMenu
        {
            Id = 1329002000000L,
            Pid = 1322000000001L, // 数据建模（dradavoS0001）
            Title = "产销建模",
            Path = "/dradavo/s0/sales",
            Name = "dradavoS0Sales",
            Component = "Layout",
            Icon = "ele-ShoppingCart",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 20,
            Remark = "S0 产销建模"
        };

        // —— 客户管理（S0·01）
        yield return new SysMenu
        {
            Id = 1329002000001L,
            Pid = 1329002000000L,
            Title = "客户管理",
            Path = "/dradavo/s0/sales/customer",
            Name = "dradavoS0SalesCustomer",
            Component = "/dradavo/s0/sales/CustomerList",
            Icon = "ele-User",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 1,
            Remark = "S0 客户管理"
        };

        // —— 物料管理（S0·02）
        yield return new SysMenu
        {
            Id = 1329002000002L,
            Pid = 1329002000000L,
            Title = "物料管理",
            Path = "/dradavo/s0/sales/material",
            Name = "dradavoS0SalesMaterial",
            Component = "/dradavo/s0/sales/MaterialList",
            Icon = "ele-Box",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 2,
            Remark = "S0 物料管理"
        };

        // —— 订单优先规则（S0·03）
        yield return new SysMenu
        {
            Id = 1329002000003L,
            Pid = 1329002000000L,
            Title = "订单优先规则",
            Path = "/dradavo/s0/sales/order-priority-rule",
            Name = "dradavoS0SalesOrderPriorityRule",
            Component = "/dradavo/s0/sales/OrderPriorityRuleList",
            Icon = "ele-Sort",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 3,
            Remark = "S0 订单优先规则"
        };
    }

    /// <summary>
    /// Builds the 制造建模 directory at 1329003000000 and its pages. Seventeen come from the table,
    /// with ids of base plus Off and OrderNo 10 to 170. One hand-written query page follows at
    /// offset 18 with OrderNo 180, continuing both sequences.
    /// </summary>
    private static IEnumerable<SysMenu> BuildS0ManufacturingMenus(DateTime seedTime)
    {
        // OrderNo 30 places this group between sales at 20 and supply at 40 among the children of
        // 数据建模.
        yield return new SysMenu
        {
            Id = 1329003000000L,
            Pid = 1322000000001L, // 数据建模（dradavoS0001）
            Title = "制造建模",
            Path = "/dradavo/s0/manufacturing",
            Name = "dradavoS0Manufacturing",
            Component = "Layout",
            Icon = "ele-SetUp",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 30,
            Remark = "S0 制造建模"
        };

        // —— 子菜单：17 个维护页面
        (long Off, string Path, string Name, string Title, string Component, int Order)[] manufacturingChildren =
        [
            ( 1, "/dradavo/s0/manufacturing/standard-bom",      "dradavoS0MfgStandardBom",      "标准 BOM",        "/dradavo/s0/manufacturing/StandardBomManagement",       10),
            ( 2, "/dradavo/s0/manufacturing/standard-operation","dradavoS0MfgStandardOperation", "标准工序",        "/dradavo/s0/manufacturing/StandardProcessList",         20),
            ( 3, "/dradavo/s0/manufacturing/production-line",   "dradavoS0MfgProductionLine",   "产线",            "/dradavo/s0/manufacturing/ProductionLineList",          30),
            ( 4, "/dradavo/s0/manufacturing/routing",           "dradavoS0MfgRouting",          "工艺路线",        "/dradavo/s0/manufacturing/RoutingList",                40),
            ( 5, "/dradavo/s0/manufacturing/material-substitution", "dradavoS0MfgMaterialSubstitution", "物料替代", "/dradavo/s0/manufacturing/MaterialSubstitutionList",   50),
            ( 6, "/dradavo/s0/manufacturing/work-order-control", "dradavoS0MfgWorkOrderControl", "工单控制参数",  "/dradavo/s0/manufacturing/WorkOrderControlParams",       60),
            ( 7, "/dradavo/s0/manufacturing/person-skill",      "dradavoS0MfgPersonSkill",      "人员技能",        "/dradavo/s0/manufacturing/PersonnelSkillList",          70),
            ( 8, "/dradavo/s0/manufacturing/person-skill-assignment", "dradavoS0MfgPersonSkillAssignment", "人员技能维护", "/dradavo/s0/manufacturing/PersonSkillAssignmentList", 80),
            ( 9, "/dradavo/s0/manufacturing/line-post",         "dradavoS0MfgLinePost",         "产线岗位维护",    "/dradavo/s0/manufacturing/LinePostList",                 90),
            (10, "/dradavo/s0/manufacturing/work-center",       "dradavoS0MfgWorkCenter",       "工作中心",        "/dradavo/s0/manufacturing/WorkCenterList",              100),
            (11, "/dradavo/s0/manufacturing/line-material",     "dradavoS0MfgLineMaterial",     "线边物料",        "/dradavo/s0/manufacturing/LineMaterialList",            110),
            (12, "/dradavo/s0/manufacturing/element-param-production", "dradavoS0MfgElementParamProduction", "生产要素参数", "/dradavo/s0/manufacturing/ProductionElementParamList", 120),
            (13, "/dradavo/s0/manufacturing/material-process-element", "dradavoS0MfgMaterialProcessElement", "物料工艺要素", "/dradavo/s0/manufacturing/MaterialProcessElementList", 130),
            (14, "/dradavo/s0/manufacturing/preprocess-element", "dradavoS0MfgPreprocessElement", "前处理要素", "/dradavo/s0/manufacturing/PreprocessElementList", 140),
            (15, "/dradavo/s0/manufacturing/preprocess-element-param", "dradavoS0MfgElementParamPreprocess", "前处理要素参数", "/dradavo/s0/manufacturing/PreprocessElementParamList", 150),
            (16, "/dradavo/s0/manufacturing/sop-file-type",     "dradavoS0MfgSopFileType",      "SOP 文件类型",     "/dradavo/s0/manufacturing/SopFileTypeList",              160),
            (17, "/dradavo/s0/manufacturing/sop-document",      "dradavoS0MfgSopDocument",      "SOP 维护",        "/dradavo/s0/manufacturing/SopMaintenanceList",           170),
        ];

        // Example: the Off 10 row becomes id 1329003000010 with parent 1329003000000 and Remark
        // "S0 工作中心". Offsets must stay unique and below 18, because the extra row after the loop
        // already uses offset 18.
        foreach (var child in manufacturingChildren)
        {
            yield return new SysMenu
            {
                Id = 1329003000000L + child.Off,
                Pid = 1329003000000L,
                Title = child.Title,
                Path = child.Path,
                Name = child.Name,
                Component = child.Component,
                Icon = "ele-Document",
                Type = MenuTypeEnum.Menu,
                CreateTime = seedTime,
                OrderNo = child.Order,
                Remark = "S0 " + child.Title
            };
        }

        // —— 选择替代方案（只读查询）
        yield return new SysMenu
        {
            Id = 1329003000018L,
            Pid = 1329003000000L,
            Title = "选择替代方案",
            Path = "/dradavo/s0/manufacturing/substitute-scheme-select",
            Name = "dradavoS0MfgSubstituteSchemeSelect",
            Component = "/dradavo/s0/manufacturing/SubstituteSchemeSelectList",
            Icon = "ele-List",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 180,
            Remark = "S0 选择替代方案（只读查询）"
        };
    }

    /// <summary>
    /// Builds the 供应建模 directory at 1329004000000 with two pages at offsets 1 and 2. The S0 group
    /// bases step by 1000000 (sales 2, manufacturing 3, supply 4, warehouse 5), so each group has
    /// its own id range.
    /// </summary>
    private static IEnumerable<SysMenu> BuildS0SupplyMenus(DateTime seedTime)
    {
        yield return new SysMenu
        {
            Id = 1329004000000L,
            Pid = 1322000000001L, // 数据建模（dradavoS0001）
            Title = "供应建模",
            Path = "/dradavo/s0/supply",
            Name = "dradavoS0Supply",
            Component = "Layout",
            Icon = "ele-Ship",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 40,
            Remark = "S0 供应建模"
        };

        // These pages are written out rather than table-driven. Their OrderNo starts again at 1
        // because their parent is this directory, not 数据建模.
        yield return new SysMenu
        {
            Id = 1329004000001L,
            Pid = 1329004000000L,
            Title = "供应商维护",
            Path = "/dradavo/s0/supply/supplier",
            Name = "dradavoS0SupplySupplier",
            Component = "/dradavo/s0/supply/SupplierList",
            Icon = "ele-UserFilled",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 1,
            Remark = "S0 供应商维护"
        };

        yield return new SysMenu
        {
            Id = 1329004000002L,
            Pid = 1329004000000L,
            Title = "货源清单",
            Path = "/dradavo/s0/supply/sourcing-item",
            Name = "dradavoS0SupplySourcingItem",
            Component = "/dradavo/s0/supply/SourcingList",
            Icon = "ele-List",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 2,
            Remark = "S0 货源清单（srm_purchase）"
        };
    }

    /// <summary>
    /// Builds the 仓储建模 directory at 1329005000000 and twelve table-driven pages at offsets 1 to 12.
    /// Their ids run 1329005000001 to 1329005000012, with OrderNo 10 to 120.
    /// </summary>
    private static IEnumerable<SysMenu> BuildS0WarehouseMenus(DateTime seedTime)
    {
        // 仓储建模：12 个维护页面
        yield return new SysMenu
        {
            Id = 1329005000000L,
            Pid = 1322000000001L, // 数据建模（dradavoS0001）
            Title = "仓储建模",
            Path = "/dradavo/s0/warehouse",
            Name = "dradavoS0Warehouse",
            Component = "Layout",
            Icon = "ele-OfficeBuilding",
            Type = MenuTypeEnum.Dir,
            CreateTime = seedTime,
            OrderNo = 50,
            Remark = "S0 仓储建模"
        };

        (long Off, string Path, string Name, string Title, string Component, int Order)[] warehouseChildren =
        [
            ( 1, "/dradavo/s0/warehouse/department",          "dradavoS0WhDepartment",       "部门维护",        "/dradavo/s0/warehouse/DepartmentList",         10),
            ( 2, "/dradavo/s0/warehouse/employee",            "dradavoS0WhEmployee",         "雇员列表",        "/dradavo/s0/warehouse/EmployeeList",           20),
            ( 3, "/dradavo/s0/warehouse/cost-center",         "dradavoS0WhCostCenter",       "成本中心",        "/dradavo/s0/warehouse/CostCenterList",         30),
            ( 4, "/dradavo/s0/warehouse/location",            "dradavoS0WhLocation",         "库位维护",        "/dradavo/s0/warehouse/LocationList",           40),
            ( 5, "/dradavo/s0/warehouse/location-shelf",      "dradavoS0WhLocationShelf",    "货架列表",        "/dradavo/s0/warehouse/LocationShelfList",       50),
            ( 6, "/dradavo/s0/warehouse/barcode-rule",        "dradavoS0WhBarcodeRule",      "条码规则",        "/dradavo/s0/warehouse/BarcodeRuleList",        60),
            ( 7, "/dradavo/s0/warehouse/label-type",          "dradavoS0WhLabelType",        "标签格式",        "/dradavo/s0/warehouse/LabelTypeList",           70),
            ( 8, "/dradavo/s0/warehouse/nbr-type",            "dradavoS0WhNbrType",          "单号类型",        "/dradavo/s0/warehouse/NbrTypeList",            80),
            ( 9, "/dradavo/s0/warehouse/nbr-control",         "dradavoS0WhNbrControl",       "单号规则维护",     "/dradavo/s0/warehouse/NbrControlList",         90),
            (10, "/dradavo/s0/warehouse/item-pack",            "dradavoS0WhItemPack",         "零件包装规格",     "/dradavo/s0/warehouse/ItemPackList",           100),
            (11, "/dradavo/s0/warehouse/emp-work-duty",      "dradavoS0WhEmpWorkDuty",      "物料职责维护",     "/dradavo/s0/warehouse/EmpWorkDutyList",          110),
            (12, "/dradavo/s0/warehouse/task-assignment",      "dradavoS0WhTaskAssignment",  "物料状态任务指派", "/dradavo/s0/warehouse/TaskAssignmentList",      120)
        ];

        // This loop has the same shape as the manufacturing one: the id is base plus Off, the
        // parent is the base, and the remark is "S0 " plus the title. For example, Off 6 gives
        // 1329005000006 with remark "S0 条码规则".
        foreach (var child in warehouseChildren)
        {
            yield return new SysMenu
            {
                Id = 1329005000000L + child.Off,
                Pid = 1329005000000L,
                Title = child.Title,
                Path = child.Path,
                Name = child.Name,
                Component = child.Component,
                Icon = "ele-Document",
                Type = MenuTypeEnum.Menu,
                CreateTime = seedTime,
                OrderNo = child.Order,
                Remark = "S0 " + child.Title
            };
        }
    }

    /// <summary>
    /// S1 产销协同：订单管理、工单管理下的单据页面。
    /// </summary>
    private static IEnumerable<SysMenu> BuildS1OrderWorkOrderMenus(DateTime seedTime)
    {
        // 合同评审
        yield return new SysMenu
        {
            Id = 1322000000101,
            Pid = 1322000000003,   // 订单管理（dradavoS1OrderMgmt）
            Title = "合同评审",
            Path = "/dradavo/s1/order-mgmt/contract-review",
            Name = "dradavoS1ContractReview",
            Component = "/dradavo/business/contractReviewList",
            Icon = "ele-Edit",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 10,
            Remark = "S1 合同评审"
        };

        // 产品设计
        yield return new SysMenu
        {
            Id = 1322000000102,
            Pid = 1322000000003,
            Title = "产品设计",
            Path = "/dradavo/s1/order-mgmt/product-design",
            Name = "dradavoS1ProductDesign",
            Component = "/dradavo/business/productDesignList",
            Icon = "ele-Edit",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 20,
            Remark = "S1 产品设计"
        };

        // 订单评审 (普通菜单，订单列表视图复用为入口)
        yield return new SysMenu
        {
            Id = 1322000000103,
            Pid = 1322000000003,   // 订单管理（dradavoS1OrderMgmt）
            Title = "订单评审",
            Path = "/dradavo/s1/order-mgmt/order",
            Name = "dradavoS1SalesOrder",
            Component = "/dradavo/business/orderList",
            Icon = "ele-Document",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 30,
            Remark = "S1 销售订单（原订单管理入口）"
        };

        // 订单交付
        yield return new SysMenu
        {
            Id = 1322000000104,
            Pid = 1322000000003,   // 订单管理（dradavoS1OrderMgmt）
            Title = "订单交付",
            Path = "/dradavo/s1/order-mgmt/orderDelivery",
            Name = "dradavoS1OrderDelivery",
            Component = "/dradavo/business/orderDeliveryList",
            Icon = "ele-Document",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 40,
            Remark = "S1 订单交付"
        };

        // 订单发货
        yield return new SysMenu
        {
            Id = 1322000000105,
            Pid = 1322000000003,   // 订单管理（dradavoS1OrderMgmt）
            Title = "订单发货",
            Path = "/dradavo/s1/order-mgmt/asnShipper",
            Name = "dradavoS1AsnShipper",
            Component = "/dradavo/business/asnShipperList",
            Icon = "ele-Document",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 50,
            Remark = "S1 订单发货"
        };

        // The dispatch page is the only row here under 工单管理 (1322000000004, S1's second leaf). Its
        // OrderNo 10 equals 合同评审's, which is fine because the two have different parents. Its id
        // 1322000000106 continues the 101–105 order pages within the leaf id prefix 1322000000000.
        yield return new SysMenu
        {
            Id = 1322000000106,
            Pid = 1322000000004,
            Title = "工单下达",
            Path = "/dradavo/s1/workorder-mgmt/dispatch",
            Name = "dradavoS1WorkOrderDispatch",
            Component = "/dradavo/business/workOrderDispatchList",
            Icon = "ele-Position",
            Type = MenuTypeEnum.Menu,
            CreateTime = seedTime,
            OrderNo = 10,
            Remark = "S1 工单池下达"
        };
    }
}
