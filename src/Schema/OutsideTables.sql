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
