/*
 * Maps one row of the ASNBOLShipperMaster table to an object for SqlSugar, holding the header of a
 * sales-order shipping notice: order and customer references, ship date, status flags, weights and
 * audit fields. It carries IgnoreTable from Admin.NET.Core, which keeps the framework's code-first
 * table creation from building this table, so the table has to exist already. Every column except
 * the key is nullable, so a new instance can be inserted with only the fields that are known.
 */
using Admin.NET.Core;
using SqlSugar;
using System;

namespace Admin.NET.Plugin.DradaVo.Order
{
    /// <summary>
    /// 销售订单发货通知主表
    /// </summary>
    [IgnoreTable]
    [SugarTable("ASNBOLShipperMaster", "销售订单发货通知")]
    public class AsnShipperMaster
    {
        /// <summary>
        /// RecID is a database identity column: SqlSugar leaves it out of inserts and the database
        /// assigns the number, so a value set before insert is not stored.
        /// </summary>
        [SugarColumn(ColumnName = "RecID", IsPrimaryKey = true, IsIdentity = true)]
        public int RecID { get; set; }

        [SugarColumn(ColumnName = "Domain", Length = 64, IsNullable = true)]
        public string Domain { get; set; }

        /// <summary>
        /// Id is a plain nullable string here, not the key; rows are identified by RecID.
        /// </summary>
        [SugarColumn(ColumnName = "Id", Length = 64, IsNullable = true)]
        public string Id { get; set; }

        [SugarColumn(ColumnName = "OrdNbr", Length = 64, IsNullable = true)]
        public string OrdNbr { get; set; }

        [SugarColumn(ColumnName = "Department", Length = 64, IsNullable = true)]
        public string Department { get; set; }

        [SugarColumn(ColumnName = "SoldTo", Length = 64, IsNullable = true)]
        public string SoldTo { get; set; }

        [SugarColumn(ColumnName = "ShipDate", IsNullable = true)]
        public DateTime? ShipDate { get; set; } 

        [SugarColumn(ColumnName = "Status", Length = 32, IsNullable = true)]
        public string Status { get; set; }

        [SugarColumn(ColumnName = "Remark", Length = 512, IsNullable = true)]
        public string Remark { get; set; }

        [SugarColumn(ColumnName = "ShType", Length = 16, IsNullable = true)]
        public string ShType { get; set; }

        [SugarColumn(ColumnName = "Typed", Length = 16, IsNullable = true)]
        public string Typed { get; set; }

        [SugarColumn(ColumnName = "IsActive", IsNullable = true)]
        public int? IsActive { get; set; }

        [SugarColumn(ColumnName = "IsConfirm", IsNullable = true)]
        public int? IsConfirm { get; set; }

        [SugarColumn(ColumnName = "Site", Length = 64, IsNullable = true)]
        public string Site { get; set; }

        [SugarColumn(ColumnName = "Descr", Length = 256, IsNullable = true)]
        public string Descr { get; set; }

        [SugarColumn(ColumnName = "GrossWeight", IsNullable = true)]
        public decimal? GrossWeight { get; set; }

        [SugarColumn(ColumnName = "NetWeight", IsNullable = true)]
        public decimal? NetWeight { get; set; }

        [SugarColumn(ColumnName = "Volume", IsNullable = true)]
        public decimal? Volume { get; set; }

        [SugarColumn(ColumnName = "CreateUser", Length = 64, IsNullable = true)]
        public string CreateUser { get; set; }

        [SugarColumn(ColumnName = "UpdateUser", Length = 64, IsNullable = true)]
        public string UpdateUser { get; set; }

        /// <summary>
        /// The property CreateTime reads and writes the column CreateTime2, so raw SQL or filters
        /// by column name must use CreateTime2, while lambda queries use the property.
        /// </summary>
        [SugarColumn(ColumnName = "CreateTime2", IsNullable = true)]
        public DateTime? CreateTime { get; set; }

        [SugarColumn(ColumnName = "UpdateTime", IsNullable = true)]
        public DateTime? UpdateTime { get; set; }
    }
}
