// Stand-in for the framework's Ixlelin.Framework.Util (outside code that can't be had): conversions,
// request values, trace, settings, defaults and captions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Web;
using Dot.StreamObject;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static Boolean IsNullOrEmpty(String cValue) { return String.IsNullOrEmpty(cValue); }
		public static Boolean IsNullOrEmpty(Decimal dValue) { return dValue == 0; }
	}

	public class ZZGeneral
	{
		public static String Base64Encoder(String cText) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText)); }
		public static String DbName() { return Environment.GetEnvironmentVariable("IXLELIN_DB") ?? "UID02161A.db"; }
		/// <summary>The current request's value, "" when missing.</summary>
		public static String XRequest(String cName)
		{
			return HttpContext.Current == null ? "" : HttpContext.Current.Request.QueryString[cName] ?? "";
		}
	}

	public class ZZTrace
	{
		public static Boolean IXLELIN_DEBUG_LOG = false;
		public static void Debug(String cFile, String cText) { if (IXLELIN_DEBUG_LOG) Console.Error.WriteLine(cFile + ": " + cText); }
		public static void Error(String cFile, Object objError) { Console.Error.WriteLine(cFile + ": " + objError); }
	}

	public class XConvert
	{
		public String ZZLiveBlock = "";
		public StreamContext Trans;
		public String ToString(String cValue) { return cValue ?? ""; }
		public String ToString(Decimal dValue) { return dValue.ToString(CultureInfo.InvariantCulture); }
		public Decimal ToDecimal(String cValue)
		{
			Decimal dValue;
			return Decimal.TryParse(cValue, NumberStyles.Number, CultureInfo.InvariantCulture, out dValue) ? dValue : 0;
		}
		public String ToDateTimeString(DateTime dtValue)
		{
			return dtValue == DateTime.MinValue ? "" : dtValue.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}

	public class XEventArgs
	{
		public String UDEF_CODE = "", Events = "", STATUS_CODE = "", Sender = "";
		public Int32 Top = 0;
		public VContexts Data = new VContexts();
	}

	/// <summary>The reverse of PK_DATA: parts split on Separator, each decoded, then split at its first Separatorb.</summary>
	public class Spliter : VContexts
	{
		String cText;
		public Char Separator = '|', Separatorb = '=';
		public Boolean DecodeBase64 = false;
		public Spliter(String cValue) { cText = cValue ?? ""; }
		public void Split()
		{
			foreach (String cPart in cText.Split(new Char[] { Separator }, StringSplitOptions.RemoveEmptyEntries)) {
				String cPair = DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPart)) : cPart;
				Int32 i = cPair.IndexOf(Separatorb);
				if (i >= 0) this[cPair.Substring(0, i)] = cPair.Substring(i + 1);
			}
		}
	}

	public class ZZSetting
	{
		public String ZZLOGON_ID = "";
		public StreamContext Trans;
		/// <summary>The user's value, else everyone's, else the default; true for YES.</summary>
		public Boolean getBoolean(String cCode, String cDefault)
		{
			List<VContexts> objRows = Trans.Rows("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = {0} AND LOGON_ID IN ({1}, '') ORDER BY LOGON_ID DESC", cCode, ZZLOGON_ID);
			return (objRows.Count > 0 ? objRows[0]["SETTING_VALUE"] : cDefault).ToUpperInvariant() == "YES";
		}
	}

	public class ZZDefault
	{
		public String UID_CODE = "", ZZLiveBlock = "", ZZLOGON_ID = "";
		public StreamContext Trans;
		public String getDefault(String cColumn, String cValue) { return Util.IsNullOrEmpty(cValue) ? Configured(cColumn, cValue) : cValue; }
		public Decimal getDefault(String cColumn, Decimal dValue)
		{
			return Util.IsNullOrEmpty(dValue) ? new XConvert().ToDecimal(Configured(cColumn, "0")) : dValue;
		}
		String Configured(String cColumn, String cValue)
		{
			List<VContexts> objRows = Trans.Rows("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = {0} AND COLUMN_NAME = {1}", UID_CODE, cColumn);
			return objRows.Count > 0 ? objRows[0]["DEFAULT_VALUE"] : cValue;
		}
	}

	public class ZZCaptions
	{
		VContexts objCaptions = new VContexts();
		public String DbName = "";
		public void LoadCaption()
		{
			StreamContext objTrans = new StreamContext(DbName);
			foreach (VContexts objRow in objTrans.Rows("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION")) objCaptions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			objTrans.Close();
		}
		/// <summary>The stored caption, or the label itself.</summary>
		public String Caption(String cUID, String cLabel)
		{
			String cCaption = objCaptions[cUID + "." + cLabel];
			return cCaption == "" ? cLabel : cCaption;
		}
	}
}
