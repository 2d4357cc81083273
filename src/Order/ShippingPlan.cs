/*
 * Maps the ShippingPlan table, with one row per planned shipment: domain, lot or serial, site,
 * status, priority, date, address, consignee and phone, plus confirm and active flags and audit
 * fields. It carries IgnoreTable, so the framework's code-first setup leaves the table alone.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 出货计划表
    /// </summary>
    [IgnoreTable]
    [SugarTable("ShippingPlan", "出货计划表")]
    public class ShippingPlan
    {
        /// <summary>
        /// RecID is the primary key but, unlike AsnShipperMaster.RecID, it is not marked
        /// IsIdentity. SqlSugar therefore includes it in inserts, so the value has to be set before
        /// saving, or 0 is written.
        /// </summary>
        [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true)]
        public int RecID { get; set; }

        [SugarColumn(ColumnName = "Domain", Length = 64, IsNullable = true)]
        public string Domain { get; set; }

        [SugarColumn(ColumnName = "LotSerial", Length = 64, IsNullable = true)]
        public string LotSerial { get; set; }

        [SugarColumn(ColumnName = "Remark", Length = 512, IsNullable = true)]
        public string Remark { get; set; }

        [SugarColumn(ColumnName = "ShippingSite", Length = 128, IsNullable = true)]
        public string ShippingSite { get; set; }

        [SugarColumn(ColumnName = "Status", Length = 32, IsNullable = true)]
        public string Status { get; set; }

        [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
        public string CreateUser { get; set; }

        [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
        public string UpdateUser { get; set; }

        [SugarColumn(ColumnName = "CreateTime", IsNullable = true)]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
        public DateTime? UpdateTime { get; set; }

        [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
        public int? IsActive { get; set; }

        [SugarColumn(ColumnName = "IsConfirm", IsNullable = true)]
        public int? IsConfirm { get; set; }

        /// <summary>
        /// Priority is a nullable int, and this class sets no ordering rule, so whatever code sorts
        /// plans decides where NULL priorities fall.
        /// </summary>
        [SugarColumn(ColumnName = "Priority", IsNullable = true)]
        public int? Priority { get; set; }

        [SugarColumn(ColumnName = "ShippingDate", IsNullable = true)]
        public DateTime? ShippingDate { get; set; }

        [SugarColumn(ColumnName = "ShippingAddress", Length = 256, IsNullable = true)]
        public string ShippingAddress { get; set; }

        [SugarColumn(ColumnName = "Consignee", Length = 128, IsNullable = true)]
        public string Consignee { get; set; }

        /// <summary>
        /// Telephone is text of up to 64 characters, so numbers keep their leading zeros and
        /// separators.
        /// </summary>
        [SugarColumn(ColumnName = "Telephone", Length = 64, IsNullable = true)]
        public string Telephone { get; set; }
    }
}
