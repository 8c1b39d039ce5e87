/*
 * Holds one bill-of-materials link between an assembled product (ASSM_NO) and one of its component
 * items (ITEM_NO), along with names, units, specs, quantity, scrap rate, reference, location and
 * remarks. Each column property carries an AttributeMapping that tags it with TableName EBOMTBM or
 * VARIABLE. The entity also carries a status code, a list of LogisticException errors, a Wxf
 * object, six user-security codes with a rights number, and audit user and date strings. The
 * UID02161AUI action passes instances to the model and keeps the returned one only when it is
 * error-free or verified. PK_DATA packs the two keys into the string that the PICKUP event later
 * splits back apart.
 */
using System;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Collections.Generic;

using Ixlelin.Framework.Util;
using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// All properties are plain get/set wrappers over private fields. Strings default to empty and
	/// decimals to 0, so a new entity never holds nulls until a caller assigns one.
	/// </summary>
	public class UID02161AE : EntityObject
	{
		/*---------------------------------------
		 * Table Columns
		 *-------------------------------------*/ 
		private String _ASSM_NO = "";   //成品料號
		/// <summary>
		/// ASSM_NO and ITEM_NO together form the key pair. PK_DATA encodes this pair, and the
		/// PICKUP and ACTIVETAB events in UID02161AUI restore it.
		/// </summary>
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ASSM_NO")]
		public String ASSM_NO {
			get {return _ASSM_NO;}
			set {_ASSM_NO = value;}
		}
		
		private String _ASSM_NAME01 = "";   //成品品名
		/// <summary>
		/// The name, unit and spec properties of both the assembly and the item are tagged with
		/// TableName VARIABLE. The key, quantity, unit, rate and reference fields are tagged with
		/// EBOMTBM.
		/// </summary>
		[AttributeMapping(TableName="VARIABLE", ColumnName="ASSM_NAME01")]
		public String ASSM_NAME01 {
			get {return _ASSM_NAME01;}
			set {_ASSM_NAME01 = value;}
		}
		
		private String _ASSM_UOM = "";   //成品製程參考單位
		[AttributeMapping(TableName="VARIABLE", ColumnName="ASSM_UOM")]
		public String ASSM_UOM {
			get {return _ASSM_UOM;}
			set {_ASSM_UOM = value;}
		}
		
		private String _ASSM_NAME02 = "";   //成品規格
		[AttributeMapping(TableName="VARIABLE", ColumnName="ASSM_NAME02")]
		public String ASSM_NAME02 {
			get {return _ASSM_NAME02;}
			set {_ASSM_NAME02 = value;}
		}
		
		private String _ITEM_NO = "";   //料件料號
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ITEM_NO")]
		public String ITEM_NO {
			get {return _ITEM_NO;}
			set {_ITEM_NO = value;}
		}
		
		private String _ITEM_NAME01 = "";   //料件品名
		[AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME01")]
		public String ITEM_NAME01 {
			get {return _ITEM_NAME01;}
			set {_ITEM_NAME01 = value;}
		}
		
		private String _UOM_CODE = "";   //料件製程參考單位
		[AttributeMapping(TableName="VARIABLE", ColumnName="UOM_CODE")]
		public String UOM_CODE {
			get {return _UOM_CODE;}
			set {_UOM_CODE = value;}
		}
		
		private String _ITEM_NAME02 = "";   //料件規格
		[AttributeMapping(TableName="VARIABLE", ColumnName="ITEM_NAME02")]
		public String ITEM_NAME02 {
			get {return _ITEM_NAME02;}
			set {_ITEM_NAME02 = value;}
		}
		
		/// <summary>
		/// ENG_QPE and SCRAP_RATE are the only Decimal columns. Both start at 0, so an unset
		/// quantity or rate reads as zero, not as missing.
		/// </summary>
		private Decimal _ENG_QPE = 0;   //原始欄位
		[AttributeMapping(TableName="EBOMTBM", ColumnName="ENG_QPE")]
		public Decimal ENG_QPE {
			get {return _ENG_QPE;}
			set {_ENG_QPE = value;}
		}
		
		private String _UOM_ENG = "";   //工程單位
		[AttributeMapping(TableName="EBOMTBM", ColumnName="UOM_ENG")]
		public String UOM_ENG {
			get {return _UOM_ENG;}
			set {_UOM_ENG = value;}
		}
		
		private Decimal _SCRAP_RATE = 0;   //損耗率
		[AttributeMapping(TableName="EBOMTBM", ColumnName="SCRAP_RATE")]
		public Decimal SCRAP_RATE {
			get {return _SCRAP_RATE;}
			set {_SCRAP_RATE = value;}
		}
		
		private String _BOM_REFX = "";   //用料編號
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_REFX")]
		public String BOM_REFX {
			get {return _BOM_REFX;}
			set {_BOM_REFX = value;}
		}
		
		private String _BOM_LOCX = "";   //用料位置
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_LOCX")]
		public String BOM_LOCX {
			get {return _BOM_LOCX;}
			set {_BOM_LOCX = value;}
		}
		
		private String _BOM_RMKS = "";   //備註
		[AttributeMapping(TableName="EBOMTBM", ColumnName="BOM_RMKS")]
		public String BOM_RMKS {
			get {return _BOM_RMKS;}
			set {_BOM_RMKS = value;}
		}
		
		/*---------------------------------------
		 * Others
		 *-------------------------------------*/ 
		public List<LogisticException> Exceptions = new List<LogisticException>();
		
		/// <summary>
		/// Data Attribute Code
		/// <summary>
		private String _DATA_ATVT_CODE = "";
		public String DATA_ATVT_CODE {
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		
		/// <summary>
		/// DATA_STATUS
		/// <summary>
		private String _DATA_STATUS_CODE = "Unproven";
		/// <summary>
		/// Starts as "Unproven". UID02161AUI copies a retrieved entity into the view only when this
		/// equals "Verified", so any other value leaves the previously shown entity in place.
		/// </summary>
		public String DATA_STATUS_CODE {
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		
		/// <summary>
		/// Activity Code
		/// <summary>
		private String _ATVT_CODE = "";
		public String ATVT_CODE {
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		
		/// <summary>
		/// PK_DATA
		/// <summary>
		private String _P_DATA = "";
		/// <summary>
		/// P_DATA is a stored value that callers set. PK_DATA below is separate and is computed
		/// from the current keys on every read.
		/// </summary>
		public String P_DATA {
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}
		/// <summary>
		/// Read-only and rebuilt on each access, so it always matches the current keys. For ASSM_NO
		/// "A1" and ITEM_NO "B2" it returns Base64Encoder("ASSM_NO=A1") + "|" +
		/// Base64Encoder("ITEM_NO=B2"). Each name=value pair is encoded on its own. The PICKUP
		/// branch in UID02161AUI splits on '|' and '=' with base64 decoding turned on to read the
		/// two values back.
		/// </summary>
		public String PK_DATA {
			get {
				return ZZGeneral.Base64Encoder("ASSM_NO=" + ASSM_NO) + "|"
				     + ZZGeneral.Base64Encoder("ITEM_NO=" + ITEM_NO);
			}
		}
		
		/// <summary>
		/// Each entity gets its own Wxf instance at construction, and the setter can replace it
		/// wholesale.
		/// </summary>
		private Wxf _Wxf = new Wxf();
		public Wxf Wxf {
			get {
				return _Wxf;
			}
			set {
				_Wxf = value;
			}
		}
		
		/*---------------------------------------
		 * 使用者安全資料
		 *-------------------------------------*/
		//使用者安全 1
		private String _USECURITY_CODE1 = "";
		public String USECURITY_CODE1 {
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1 = value; }
		}
		//使用者安全 2
		private String _USECURITY_CODE2 = "";
		public String USECURITY_CODE2 {
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2 = value; }
		}
		//使用者安全 3
		private String _USECURITY_CODE3 = "";
		public String USECURITY_CODE3 {
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3 = value; }
		}
		//使用者安全 4
		private String _USECURITY_CODE4 = "";
		public String USECURITY_CODE4 {
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4 = value; }
		}
		//使用者安全 5
		private String _USECURITY_CODE5 = "";
		public String USECURITY_CODE5 {
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5 = value; }
		}
		//使用者安全 6
		private String _USECURITY_CODE6 = "";
		public String USECURITY_CODE6 {
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6 = value; }
		}
		//使用者各項安全(CRUD)
		private Int32  _USECURITY_RIGHT = 50;
		public Int32  USECURITY_RIGHT {
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT = value; }
		}
		
		/*---------------------------------------
		 * 稽核欄位
		 *-------------------------------------*/
		private String _UZADD_DATE = "";
		/// <summary>
		/// The audit date and user fields are strings that start empty, and nothing in this class
		/// fills them.
		/// </summary>
		public String UZADD_DATE {
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}
		
		private String _UZADD_USER = "";
		public String UZADD_USER {
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}
		
		private String _UZCHG_DATE = "";
		public String UZCHG_DATE {
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}
		
		private String _UZCHG_USER = "";
        public String UZCHG_USER {
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}
	}
}
