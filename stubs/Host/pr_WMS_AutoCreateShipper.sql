-- Stand-in for the outside warehouse system's procedure pr_WMS_AutoCreateShipper, which
-- POST api/Order/shippingplan/ship calls. From the shipping-plan detail rows whose RecIDs are listed
-- in p_Ids (comma-separated) it creates one shipper: a master and a 'SH' detail line per plan row,
-- which the shipping-plan list then finds by item, order number, type and active flag.
DROP PROCEDURE IF EXISTS pr_WMS_AutoCreateShipper;
CREATE PROCEDURE pr_WMS_AutoCreateShipper(IN p_OrgNo VARCHAR(64), IN p_Account VARCHAR(64), IN p_Ids TEXT)
BEGIN
    DECLARE v_ids TEXT DEFAULT REPLACE(IFNULL(p_Ids, ''), ' ', '');
    DECLARE v_master INT;
    IF EXISTS (SELECT 1 FROM ShippingPlanDetail WHERE FIND_IN_SET(RecID, v_ids) > 0) THEN
        INSERT INTO ASNBOLShipperMaster (Domain, OrdNbr, SoldTo, ShipDate, ShType, Typed, IsActive, IsConfirm, CreateUser, CreateTime2)
        SELECT p_OrgNo, MIN(bill_no), MIN(CustomNo), NOW(), 'SH', '', 1, 0, p_Account, NOW(6)
        FROM ShippingPlanDetail WHERE FIND_IN_SET(RecID, v_ids) > 0;
        SET v_master = LAST_INSERT_ID();
        UPDATE ASNBOLShipperMaster SET Id = CONCAT('SH', LPAD(v_master, 8, '0')) WHERE RecID = v_master;
        INSERT INTO ASNBOLShipperDetail (Domain, Id, ASNBOLShipperRecID, Line, OrdNbr, ContainerItem, Descr, QtyToShip,
            ShType, Typed, IsActive, ShipDate, CreateUser, CreateTime2)
        SELECT p_OrgNo, CONCAT('SH', LPAD(v_master, 8, '0')), v_master, ROW_NUMBER() OVER (ORDER BY RecID), bill_no, ItemNum, ItemName, Qty,
            'SH', '', 1, NOW(), p_Account, NOW(6)
        FROM ShippingPlanDetail WHERE FIND_IN_SET(RecID, v_ids) > 0;
    END IF;
END
