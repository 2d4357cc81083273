-- 外部系统表（本插件只读写、不建模的表）的最简结构：列名与大小写同代码中的实体映射与 SQL。
-- 宿主启动时执行，表已存在则跳过。

-- CRM 销售订单（SeOrder / SeOrderEntry / SeOrderChange，均为 [IgnoreTable]）
CREATE TABLE IF NOT EXISTS crm_seorder (
    Id BIGINT NOT NULL PRIMARY KEY,
    bill_no VARCHAR(64) NULL,
    order_type INT NULL,
    custom_id BIGINT NULL,
    custom_no VARCHAR(64) NULL,
    custom_name VARCHAR(128) NULL,
    date DATETIME NULL,
    custom_level INT NULL,
    urgent INT NULL,
    bill_from VARCHAR(128) NULL,
    country VARCHAR(64) NULL,
    rdate DATETIME NULL,
    flowstate VARCHAR(64) NULL,
    Reason VARCHAR(256) NULL,
    IsDeleted INT NOT NULL DEFAULT 0,
    create_by_name VARCHAR(64) NULL,
    create_time DATETIME NULL,
    update_by_name VARCHAR(64) NULL,
    update_time DATETIME NULL,
    tenant_id BIGINT NULL,
    factory_id BIGINT NULL,
    emp_no VARCHAR(64) NULL,
    emp_name VARCHAR(64) NULL,
    auditor VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS crm_seorderentry (
    Id BIGINT NOT NULL PRIMARY KEY,
    seorder_id BIGINT NOT NULL,
    bill_no VARCHAR(64) NULL,
    entry_seq INT NULL,
    item_number VARCHAR(64) NULL,
    item_name VARCHAR(128) NULL,
    specification VARCHAR(256) NULL,
    unit VARCHAR(32) NULL,
    qty DECIMAL(18,4) NULL,
    plan_date DATETIME NULL,
    date DATETIME NULL,
    sys_capacity_date DATETIME NULL,
    remark VARCHAR(512) NULL,
    deliver_count DECIMAL(18,4) NULL,
    create_by BIGINT NULL,
    IsDeleted INT NOT NULL DEFAULT 0,
    create_time DATETIME NULL,
    update_time DATETIME NULL,
    progress INT NULL,
    rstate INT NULL,
    custom_order_bill_no VARCHAR(64) NULL,
    custom_order_itemno VARCHAR(64) NULL,
    bom_number VARCHAR(64) NULL,
    planner_name VARCHAR(64) NULL,
    create_by_name VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS crm_seorder_change (
    Id BIGINT NOT NULL PRIMARY KEY,
    seorder_id BIGINT NOT NULL,
    bill_no VARCHAR(64) NULL,
    order_type INT NULL,
    custom_id BIGINT NULL,
    custom_no VARCHAR(64) NULL,
    custom_name VARCHAR(128) NULL,
    date DATETIME NULL,
    custom_level INT NULL,
    urgent INT NULL,
    bill_from VARCHAR(128) NULL,
    country VARCHAR(64) NULL,
    rdate DATETIME NULL,
    change_Reason VARCHAR(64) NULL,
    change_Type VARCHAR(64) NULL,
    change_content VARCHAR(1024) NULL,
    flowstate VARCHAR(64) NULL,
    IsDeleted INT NOT NULL DEFAULT 0,
    create_by_name VARCHAR(64) NULL,
    create_time DATETIME NULL,
    update_time DATETIME NULL,
    tenant_id BIGINT NULL,
    factory_id BIGINT NULL
);

-- ERP 客户主档
CREATE TABLE IF NOT EXISTS CustMaster (
    Cust VARCHAR(64) NOT NULL PRIMARY KEY,
    SortName VARCHAR(128) NULL
);

-- 物料档案
CREATE TABLE IF NOT EXISTS bd_material (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    item_number VARCHAR(64) NOT NULL,
    item_name VARCHAR(128) NULL,
    specification VARCHAR(256) NULL,
    unit VARCHAR(32) NULL,
    IsDeleted INT NOT NULL DEFAULT 0
);

-- 订单评审结果
CREATE TABLE IF NOT EXISTS b_examine_result (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    sorderid BIGINT NOT NULL,
    create_time DATETIME NULL
);

-- WMS 出货计划（ShippingPlan / ShippingPlanDetail，[IgnoreTable]；RecID 由服务取 MAX+1）
CREATE TABLE IF NOT EXISTS ShippingPlan (
    RecID INT NOT NULL PRIMARY KEY,
    Domain VARCHAR(64) NULL,
    LotSerial VARCHAR(64) NULL,
    Remark VARCHAR(512) NULL,
    ShippingSite VARCHAR(128) NULL,
    Status VARCHAR(32) NULL,
    CreateUser VARCHAR(64) NULL,
    UpdateUser VARCHAR(64) NULL,
    CreateTime DATETIME NULL,
    UpdateTime DATETIME NULL,
    IsActive INT NULL,
    IsConfirm INT NULL,
    Priority INT NULL,
    ShippingDate DATETIME NULL,
    ShippingAddress VARCHAR(256) NULL,
    Consignee VARCHAR(128) NULL,
    Telephone VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS ShippingPlanDetail (
    RecID INT NOT NULL PRIMARY KEY,
    Domain VARCHAR(64) NULL,
    plan_id INT NULL,
    OrdNbr VARCHAR(64) NULL,
    bill_no VARCHAR(64) NULL,
    ItemNum VARCHAR(64) NULL,
    ItemName VARCHAR(128) NULL,
    Specification VARCHAR(256) NULL,
    Qty DECIMAL(18,4) NULL,
    Packaging VARCHAR(256) NULL,
    Weight DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    OrdDate DATETIME NULL,
    Country VARCHAR(64) NULL,
    CustomNo VARCHAR(64) NULL,
    CustomName VARCHAR(128) NULL,
    seorder_id INT NULL,
    sentry_id BIGINT NULL,
    Remark VARCHAR(512) NULL,
    Status VARCHAR(32) NULL,
    CreateUser VARCHAR(64) NULL,
    UpdateUser VARCHAR(64) NULL,
    CreateTime DATETIME NULL,
    UpdateTime DATETIME NULL,
    IsActive INT NULL,
    IsConfirm INT NULL
);

-- WMS 发货单（AsnShipperMaster / AsnShipperDetail，[IgnoreTable]）；CreateTime2 保留到微秒，
-- 保存后按写入时间与用户取回新主表
CREATE TABLE IF NOT EXISTS ASNBOLShipperMaster (
    RecID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Domain VARCHAR(64) NULL,
    Id VARCHAR(64) NULL,
    OrdNbr VARCHAR(64) NULL,
    Department VARCHAR(64) NULL,
    SoldTo VARCHAR(64) NULL,
    ShipDate DATETIME NULL,
    Status VARCHAR(32) NULL,
    Remark VARCHAR(512) NULL,
    ShType VARCHAR(16) NULL,
    Typed VARCHAR(16) NULL,
    IsActive INT NULL,
    IsConfirm INT NULL,
    Site VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    GrossWeight DECIMAL(18,4) NULL,
    NetWeight DECIMAL(18,4) NULL,
    Volume DECIMAL(18,4) NULL,
    CreateUser VARCHAR(64) NULL,
    UpdateUser VARCHAR(64) NULL,
    CreateTime2 DATETIME(6) NULL,
    UpdateTime DATETIME NULL
);

CREATE TABLE IF NOT EXISTS ASNBOLShipperDetail (
    RecID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Domain VARCHAR(64) NULL,
    Id VARCHAR(64) NULL,
    ASNBOLShipperRecID INT NULL,
    Line INT NULL,
    OrdNbr VARCHAR(64) NULL,
    OrdLine INT NULL,
    ContainerItem VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    UM VARCHAR(32) NULL,
    Location VARCHAR(64) NULL,
    LotSerial VARCHAR(64) NULL,
    QtyToShip DECIMAL(18,4) NULL,
    PickingQty DECIMAL(18,4) NULL,
    RealQty DECIMAL(18,4) NULL,
    Status VARCHAR(32) NULL,
    Remark VARCHAR(512) NULL,
    ShType VARCHAR(16) NULL,
    Typed VARCHAR(16) NULL,
    IsActive INT NULL,
    IsConfirm INT NULL,
    ShipDate DATETIME NULL,
    Site VARCHAR(64) NULL,
    CreateUser VARCHAR(64) NULL,
    UpdateUser VARCHAR(64) NULL,
    CreateTime2 DATETIME(6) NULL,
    UpdateTime DATETIME NULL
);

-- ERP 销售单与部门主档（发货单下拉与列表）
CREATE TABLE IF NOT EXISTS SalesOrdMaster (
    SalesOrd VARCHAR(64) NOT NULL PRIMARY KEY,
    SoldTo VARCHAR(64) NULL,
    IsActive INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS DepartmentMaster (
    Domain VARCHAR(64) NOT NULL DEFAULT '',
    Department VARCHAR(64) NOT NULL,
    Descr VARCHAR(128) NULL,
    PRIMARY KEY (Domain, Department)
);

-- MES 工单、排程、转仓、报工、检验、入库；SRM 请购、采购、交货；齐套与年度需求（订单交付价值流）
CREATE TABLE IF NOT EXISTS mes_morder (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    morder_no VARCHAR(64) NOT NULL,
    product_code VARCHAR(64) NULL,
    make_qty DECIMAL(18,4) NULL,
    use_qty DECIMAL(18,4) NULL,
    mo_qty DECIMAL(18,4) NULL
);

CREATE TABLE IF NOT EXISTS mes_moentry (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    soentry_id BIGINT NULL,
    moentry_mono VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS PeriodSequenceDet (
    RecID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrds VARCHAR(64) NULL,
    WorkDate DATETIME NULL,
    Line VARCHAR(64) NULL,
    Op VARCHAR(64) NULL,
    WorkQty DECIMAL(18,4) NULL,
    CompQty DECIMAL(18,4) NULL,
    ItemNum VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    Descr1 VARCHAR(256) NULL,
    CreateTime DATETIME NULL
);

CREATE TABLE IF NOT EXISTS NbrMaster (
    Nbr VARCHAR(64) NOT NULL PRIMARY KEY,
    WorkOrd VARCHAR(64) NULL,
    type VARCHAR(16) NULL
);

CREATE TABLE IF NOT EXISTS NbrDetail (
    RecID BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Nbr VARCHAR(64) NOT NULL,
    Line INT NULL,
    WorkOrd VARCHAR(64) NULL,
    type VARCHAR(16) NULL,
    ItemNum VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    Descr1 VARCHAR(256) NULL,
    LocationFrom VARCHAR(64) NULL,
    LocationTo VARCHAR(64) NULL,
    CurrQtyOpened DECIMAL(18,4) NULL,
    QtyOrd DECIMAL(18,4) NULL,
    QtyFrom DECIMAL(18,4) NULL,
    QtyRec DECIMAL(18,4) NULL,
    unit VARCHAR(32) NULL,
    UpdateTime DATETIME NULL
);

CREATE TABLE IF NOT EXISTS srm_pr_main (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    pr_mono VARCHAR(64) NULL,
    state INT NULL,
    pr_billno VARCHAR(64) NULL,
    number VARCHAR(64) NULL,
    icitem_name VARCHAR(128) NULL,
    model VARCHAR(128) NULL,
    pr_purchasenumber VARCHAR(64) NULL,
    pr_purchasename VARCHAR(128) NULL,
    pr_aqty DECIMAL(18,4) NULL,
    pr_ssend_date DATETIME NULL,
    pr_sarrive_date DATETIME NULL,
    pr_unit VARCHAR(32) NULL,
    pr_purchaser VARCHAR(64) NULL,
    create_time DATETIME NULL
);

CREATE TABLE IF NOT EXISTS srm_po_main (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    pr_mono VARCHAR(64) NULL,
    po_billno VARCHAR(64) NULL,
    supplier_no VARCHAR(64) NULL,
    supplier_name VARCHAR(128) NULL,
    po_total DECIMAL(18,4) NULL,
    po_purchaser VARCHAR(64) NULL,
    state VARCHAR(32) NULL,
    po_ssend_date DATETIME NULL,
    create_time DATETIME NULL
);

CREATE TABLE IF NOT EXISTS srm_delivery_det (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    mono VARCHAR(64) NULL,
    ponumber VARCHAR(64) NULL,
    dsnum VARCHAR(64) NULL,
    itemnum VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    suppliercode VARCHAR(64) NULL,
    supplier VARCHAR(128) NULL,
    requestdate DATETIME NULL,
    needdate DATETIME NULL,
    schedqty DECIMAL(18,4) NULL,
    sentqty DECIMAL(18,4) NULL,
    restqty DECIMAL(18,4) NULL
);

CREATE TABLE IF NOT EXISTS YearDemandManagement (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ProdLine VARCHAR(64) NULL,
    ProdRange VARCHAR(64) NULL,
    SAPItemNumber VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS b_kitting_detail (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    mono VARCHAR(64) NULL,
    num VARCHAR(32) NULL,
    item_number VARCHAR(64) NULL,
    item_name VARCHAR(128) NULL,
    model VARCHAR(128) NULL,
    unit VARCHAR(32) NULL,
    bom_number VARCHAR(64) NULL,
    kitting_time VARCHAR(32) NULL,
    erp_cls_name VARCHAR(64) NULL,
    backflush VARCHAR(16) NULL,
    qty DECIMAL(18,4) NULL,
    scrap DECIMAL(18,4) NULL,
    wastage DECIMAL(18,4) NULL,
    needCount DECIMAL(18,4) NULL,
    self_lack_qty DECIMAL(18,4) NULL,
    sqty DECIMAL(18,4) NULL,
    use_qty DECIMAL(18,4) NULL,
    lack_qty DECIMAL(18,4) NULL,
    mo_qty DECIMAL(18,4) NULL,
    make_qty DECIMAL(18,4) NULL,
    purchase_qty DECIMAL(18,4) NULL,
    purchase_occupy_qty DECIMAL(18,4) NULL,
    subcontracting_qty DECIMAL(18,4) NULL,
    satisfy_time VARCHAR(32) NULL,
    type VARCHAR(32) NULL,
    haveicsubs VARCHAR(16) NULL,
    substitute_code VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS mes_production_report (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrd VARCHAR(64) NULL,
    ItemNum VARCHAR(64) NULL,
    Descr VARCHAR(256) NULL,
    Descr1 VARCHAR(256) NULL,
    Um VARCHAR(32) NULL,
    QtyCompleted DECIMAL(18,4) NULL,
    QtyReject DECIMAL(18,4) NULL,
    QtyScrapped DECIMAL(18,4) NULL,
    ProdDate DATETIME NULL,
    Op VARCHAR(64) NULL,
    Name VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS mes_iqc_bill (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    mono VARCHAR(64) NULL,
    po_bill VARCHAR(64) NULL,
    po_billline VARCHAR(32) NULL,
    FBILLNO VARCHAR(64) NULL,
    FMATERIALCFG VARCHAR(64) NULL,
    wlmc VARCHAR(128) NULL,
    ggxh VARCHAR(128) NULL,
    FRINSQTY DECIMAL(18,4) NULL,
    FAPPLYTIME DATETIME NULL,
    FINSPESTARTDATE DATETIME NULL,
    FINSPECTSTATUS VARCHAR(32) NULL
);

CREATE TABLE IF NOT EXISTS mes_fqc_bill (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    WorkOrd VARCHAR(64) NULL,
    sczld VARCHAR(64) NULL,
    FBILLNO VARCHAR(64) NULL,
    FMATERIALCFG VARCHAR(64) NULL,
    wlmc VARCHAR(128) NULL,
    ggxh VARCHAR(128) NULL,
    scph VARCHAR(64) NULL,
    FRINSQTY DECIMAL(18,4) NULL,
    FINSPEENDDATE DATETIME NULL
);

CREATE TABLE IF NOT EXISTS mes_production_receipt (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Status VARCHAR(32) NULL,
    WorkOrd VARCHAR(64) NULL,
    itemnum VARCHAR(64) NULL,
    descr VARCHAR(256) NULL,
    UM VARCHAR(32) NULL,
    QtyOrded DECIMAL(18,4) NULL,
    CompQty DECIMAL(18,4) NULL,
    inspection_number DECIMAL(18,4) NULL,
    qualified_number DECIMAL(18,4) NULL,
    QtyChangeAdvance DECIMAL(18,4) NULL,
    moentry_prdname VARCHAR(128) NULL,
    moentry_wrkcname VARCHAR(128) NULL,
    OrdDate DATETIME NULL,
    DueDate DATETIME NULL,
    CreateTime DATETIME NULL
);

-- S9 指标与 S8 告警（看板）
CREATE TABLE IF NOT EXISTS ado_s9_kpi_value_l1_day (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tenant_id BIGINT NOT NULL,
    factory_id BIGINT NOT NULL,
    module_code VARCHAR(32) NULL,
    metric_code VARCHAR(64) NULL,
    metric_value DECIMAL(18,4) NULL,
    target_value DECIMAL(18,4) NULL,
    status_color VARCHAR(16) NULL,
    trend_flag VARCHAR(16) NULL,
    is_deleted INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ado_s9_kpi_value_l2_day (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tenant_id BIGINT NOT NULL,
    factory_id BIGINT NOT NULL,
    module_code VARCHAR(32) NULL,
    metric_code VARCHAR(64) NULL,
    metric_value DECIMAL(18,4) NULL,
    target_value DECIMAL(18,4) NULL,
    status_color VARCHAR(16) NULL,
    trend_flag VARCHAR(16) NULL,
    is_deleted INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ado_s9_kpi_value_l3_day (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tenant_id BIGINT NOT NULL,
    factory_id BIGINT NOT NULL,
    module_code VARCHAR(32) NULL,
    metric_code VARCHAR(64) NULL,
    metric_value DECIMAL(18,4) NULL,
    target_value DECIMAL(18,4) NULL,
    status_color VARCHAR(16) NULL,
    trend_flag VARCHAR(16) NULL,
    is_deleted INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS ado_s8_alert_record (
    id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    tenant_id BIGINT NOT NULL,
    factory_id BIGINT NOT NULL,
    module_code VARCHAR(32) NULL,
    metric_code VARCHAR(64) NULL,
    alert_time DATETIME NULL,
    message VARCHAR(512) NULL,
    level_code VARCHAR(16) NULL,
    is_deleted INT NOT NULL DEFAULT 0
);

-- 智能运维筛选项（AdoOrder / AdoWorkOrder / AdoPlan，[IgnoreTable]）
CREATE TABLE IF NOT EXISTS ado_order (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Product VARCHAR(200) NULL,
    OrderNo VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS ado_work_order (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    Product VARCHAR(200) NULL,
    WorkCenter VARCHAR(100) NULL
);

CREATE TABLE IF NOT EXISTS ado_plan (
    Id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
    ProductName VARCHAR(200) NULL
);
