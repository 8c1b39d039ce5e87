/*
 * Declares three row types, one each for the EBOMTBM, PARTBLM and UOMTBLM tables, as EntityObject
 * subclasses. Each property carries an AttributeMapping naming its table and column, and within
 * one class every mapping names the same table. Every property starts with a non-null default
 * (empty string, zero or DateTime.MinValue), so a new entity holds no nulls before a row is read
 * into it.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// One stored bill-of-materials line of EBOMTBM, keyed by ASSM_NO plus ITEM_NO.
	/// </summary>
	public class EBOMTBMEntity : EntityObject
	{
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ASSM_NO")] public String ASSM_NO { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ITEM_NO")] public String ITEM_NO { get; set; } = "";
		/// <summary>
		/// ENG_QPE and SCRAP_RATE are Decimal and start at 0, so an entity that has not been filled
		/// carries a zero quantity and a zero scrap rate.
		/// </summary>
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ENG_QPE")] public Decimal ENG_QPE { get; set; } = 0;
		[AttributeMapping(TableName="EBOMTBM", ColumnName="UOM_ENG")] public String UOM_ENG { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="SCRAP_RATE")] public Decimal SCRAP_RATE { get; set; } = 0;
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_REFX")] public String BOM_REFX { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_LOCX")] public String BOM_LOCX { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_RMKS")] public String BOM_RMKS { get; set; } = "";
		/// <summary>
		/// DateTime is a value type and cannot be null, so DateTime.MinValue is the starting value
		/// of both date columns.
		/// </summary>
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZADD_DATE")] public DateTime ZADD_DATE { get; set; } = DateTime.MinValue;
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZADD_USER")] public String ZADD_USER { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZCHG_DATE")] public DateTime ZCHG_DATE { get; set; } = DateTime.MinValue;
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZCHG_USER")] public String ZCHG_USER { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE1")] public String ZSECURITY_CODE1 { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE2")] public String ZSECURITY_CODE2 { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE3")] public String ZSECURITY_CODE3 { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE4")] public String ZSECURITY_CODE4 { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE5")] public String ZSECURITY_CODE5 { get; set; } = "";
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_CODE6")] public String ZSECURITY_CODE6 { get; set; } = "";
		/// <summary>
		/// ZSECURITY_RIGHT is the one Int32 column of the line and starts at 0.
		/// </summary>
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ZSECURITY_RIGHT")] public Int32 ZSECURITY_RIGHT { get; set; } = 0;
	}

	/// <summary>
	/// A part of PARTBLM: the assemblies and components that a line names.
	/// </summary>
	public class PARTBLMEntity : EntityObject
	{
		/// <summary>
		/// Only these four PARTBLM columns are mapped, so no other column of that table is carried
		/// by this entity.
		/// </summary>
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NO")] public String ITEM_NO { get; set; } = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME01")] public String ITEM_NAME01 { get; set; } = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="ITEM_NAME02")] public String ITEM_NAME02 { get; set; } = "";
		[AttributeMapping(TableName="PARTBLM", ColumnName="UOM_CODE")] public String UOM_CODE { get; set; } = "";
	}

	/// <summary>
	/// A unit of UOMTBLM.
	/// </summary>
	public class UOMTBLMEntity : EntityObject
	{
		/// <summary>
		/// The entity maps a single column, UOM_CODE.
		/// </summary>
		[AttributeMapping(TableName="UOMTBLM", ColumnName="UOM_CODE")] public String UOM_CODE { get; set; } = "";
	}
}
