// Stand-in for the framework's Ixlelin.Framework.Business (outside code that can't be had): the action
// and logic bases, screen and data rights, list queries and column facts.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
	public class BLogic
	{
		public StreamContext Trans;
		public String ZZLiveBlock = "";
		public String ZZLOGON_ID = "";
	}

	public class BaseAction
	{
		public StreamContext Trans;
		public String DbName = "";
		public String ZZEventArgs = "";
		public String ZZVIEW_STATUS_CODE = "";
		public virtual void OnRetrieve(String cDefined_Code) { }
		public virtual void OnDefault() { }
		public virtual void OnAddNew() { }
		public virtual void OnUpdate() { }
		public virtual void OnDelete() { }
		public virtual void OnUserDef(String cAction_Code, String cDefined_Code) { }
		public virtual void OnInit(HttpContext objHttpContext) { }
		public virtual void Render(HtmlTextWriter objTextWriter) { }
		/// <summary>Dispatches ZZEventArgs, "ACTION" or "ACTION;CODE", to its handler.</summary>
		public virtual void Process()
		{
			String[] cArgs = (ZZEventArgs + ";").Split(';');
			switch (cArgs[0]) {
				case "": OnRetrieve(""); break;
				case "RETRIEVE": OnRetrieve(cArgs[1]); break;
				case "DEFAULT": OnDefault(); break;
				case "ADDNEW": OnAddNew(); break;
				case "UPDATE": OnUpdate(); break;
				case "DELETE": OnDelete(); break;
				default: OnUserDef(cArgs[0], cArgs[1]); break;
			}
		}
	}

	public class ZZDocsPermission
	{
		public StreamContext Trans;
		public String ZZLiveBlock = "";
		/// <summary>Whether the screen-rights table grants the right.</summary>
		public Boolean AccessRight(String cUID, String cLogonId, String cRight)
		{
			return Trans.Rows("SELECT 1 FROM ZZDOCSRIGHT WHERE UID_CODE = {0} AND LOGON_ID = {1} AND RIGHT_CODE = {2}", cUID, cLogonId, cRight).Count > 0;
		}
	}

	public class ZZDataPermission
	{
		public StreamContext Trans;
		public String ZZLiveBlock = "", TABLE_NAME = "", ZZLOGON_ID = "";
		public VContexts ACCESS_AUTH = new VContexts();
		/// <summary>Loads the user's data-rights row for TABLE_NAME (empty when none).</summary>
		public void DataAccessRight()
		{
			List<VContexts> objRows = Trans.Rows("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
				+ " FROM ZZDATARIGHT WHERE LOGON_ID = {0} AND TABLE_NAME = {1}", ZZLOGON_ID, TABLE_NAME);
			ACCESS_AUTH = objRows.Count > 0 ? objRows[0] : new VContexts();
		}
		/// <summary>Adds ZSECURITY_CODEn equal to each non-empty SECURITY_CODEn of the user's row for TABLE_NAME.</summary>
		public void AccessCondition(Condition objCondition)
		{
			DataAccessRight();
			for (Int32 i = 1; i <= 6; ++i) {
				if (ACCESS_AUTH["SECURITY_CODE" + i] != "") objCondition.Equals("ZSECURITY_CODE" + i, ACCESS_AUTH["SECURITY_CODE" + i]);
			}
		}
		public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }
		public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
	}

	public class ZZSQLStatement
	{
		public StreamContext Trans;
		public String UID_CODE = "", ZZLiveBlock = "";
		public Int32 Restrict = 0;
		public ZZQLite oZZQLite;
		/// <summary>Builds oZZQLite from the query's columns in ORDINAL order.</summary>
		public void Process(String cUSQL_CODE)
		{
			oZZQLite = new ZZQLite();
			oZZQLite.Trans = Trans;
			oZZQLite.Restrict = Restrict;
			foreach (VContexts objRow in Trans.Rows("SELECT TABLE_NAME, COLUMN_NAME FROM ZZUSQL WHERE USQL_CODE = {0} ORDER BY ORDINAL", cUSQL_CODE)) {
				oZZQLite.AttributeMappings.Add(new AttributeMapping { TableName = objRow["TABLE_NAME"], ColumnName = objRow["COLUMN_NAME"], Name = objRow["COLUMN_NAME"] });
			}
		}
	}

	public class ZZQLite
	{
		List<Condition> objClauses = new List<Condition>();
		public StreamContext Trans;
		public Int32 Restrict = 0;
		public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
		public DbCommand SQLStatement;
		/// <summary>Kind "" is one column; "ZZLOOKUP_ANY_COLUMN" a ';' list of which any may contain the text.</summary>
		public void AddXWhereClause(String cKind, String cColumns, String cText)
		{
			if (cColumns == "" || cText == "") return;
			Condition objClause = new Condition();
			if (cKind == "ZZLOOKUP_ANY_COLUMN") {
				foreach (String cColumn in cColumns.Split(';')) objClause.NewCondition().Expression(cColumn, cText);
			}
			else {
				objClause.Expression(cColumns, cText);
			}
			objClauses.Add(objClause);
		}
		/// <summary>The columns from their table, the clauses AND-ed, ordered by the columns in turn, limited to Restrict.</summary>
		public void Make()
		{
			String cTable = AttributeMappings[0].TableName;
			Dictionary<String, Boolean> objColumns = Trans.Columns(cTable);
			SQLStatement = Trans.Command("");
			List<String> objNames = new List<String>(), objWheres = new List<String>();
			foreach (AttributeMapping objMapping in AttributeMappings) objNames.Add(StreamContext.Column(objColumns, objMapping.ColumnName));
			foreach (Condition objClause in objClauses) {
				String cWhere = objClause.Where(SQLStatement, objColumns);
				if (cWhere != "") objWheres.Add(cWhere);
			}
			SQLStatement.CommandText = "SELECT " + String.Join(", ", objNames) + " FROM " + cTable
				+ (objWheres.Count == 0 ? "" : " WHERE " + String.Join(" AND ", objWheres))
				+ " ORDER BY " + String.Join(", ", objNames) + (Restrict > 0 ? " LIMIT " + Restrict : "");
		}
	}

	public class ZZCOLUMN
	{
		public StreamContext Trans;
		public Boolean PK_COLUMN_BIT = false;
		/// <summary>Sets PK_COLUMN_BIT from the table's primary key.</summary>
		public void getDefault(String cTable, String cColumn)
		{
			Dictionary<String, Boolean> objColumns = Trans.Columns(cTable);
			PK_COLUMN_BIT = objColumns[StreamContext.Column(objColumns, cColumn)];
		}
	}

	public class ZZHDKeyLib
	{
		public StreamContext Trans;
	}
}
