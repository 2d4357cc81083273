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
    factory_id BIGINT NULL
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
    progress INT NULL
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
