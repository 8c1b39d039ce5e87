// Stand-in for the framework's Ixlelin.Framework.UI (outside code that can't be had): a plain renderer of
// one form in plain HTML, with no client framework. Buttons post the page with their event fields in
// their formaction.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>The page's status fields (rendered as hidden fields) and the pressed button's event fields.</summary>
	public class XStatus : VContexts
	{
		public static String[] StatusFields = { "IsPostBack", "ZZLiveBlock", "LOGON_LANG", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" };
		public void OnInit(HttpContext objHttpContext)
		{
			foreach (String cName in StatusFields) this[cName] = objHttpContext.Request.QueryString[cName] ?? "";
			foreach (String cName in new String[] { "ZZEventArgs", "ZZEventOpts", "ZZEventStatus", "ZZEventStage" }) this[cName] = objHttpContext.Request.QueryString[cName] ?? "";
		}
	}

	public class XLiveManagement
	{
		static XLiveManagement objInstance = new XLiveManagement();
		public String DbName = "";
		public static XLiveManagement getInstance() { return objInstance; }
		/// <summary>The live block's LOGON_ID and LOGON_LANG, empty for an unknown block.</summary>
		public VContexts this[String cBlock] {
			get {
				StreamContext objTrans = new StreamContext(DbName);
				List<VContexts> objRows = objTrans.Rows("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = {0}", cBlock);
				objTrans.Close();
				return objRows.Count > 0 ? objRows[0] : new VContexts();
			}
		}
	}

	/// <summary>Panel values, posted back as "UID.KEY" hidden fields.</summary>
	public class WebPanels : VContexts
	{
		public String this[String cUID, String cKey] {
			get { return this[cUID + "." + cKey]; }
			set { this[cUID + "." + cKey] = value; }
		}
		public void setValue(String cUID, String cKey, VContexts objValues)
		{
			List<String> objParts = new List<String>();
			foreach (KeyValuePair<String, String> objValue in objValues) objParts.Add(ZZGeneral.Base64Encoder(objValue.Key + "=" + objValue.Value));
			this[cUID, cKey] = String.Join("|", objParts);
		}
		public VContexts getVContexts(String cUID, String cKey)
		{
			Spliter objSpliter = new Spliter(this[cUID, cKey]);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter;
		}
	}

	public class dbTab
	{
		public String UID_CODE = "";
		public StreamContext Trans;
		public WebPanels Panels;
		public void Create() { Panels = new WebPanels(); }
	}

	public class WebBrowser
	{
		public String UGET_CODE = "", Data_Viewer = "", ACTIVE_FIELD = "";
	}

	public class AComponent
	{
		public String Name = "", Caption = "", Text = "", STATUS_CODE = "", OnBlurEvents = "", UGET_CODE = "";
		public Int32 Length, Height, Decimal_Point, COLSPAN = 1, ROWSPAN = 1, Index;
		public Boolean Compulsory, NEW_LINE, NEW_CELL, LINE_REVEAL;
		public WebBrowser Browser;
	}
	public class WebTextBox : AComponent { }
	public class WebFloatBox : AComponent { }
	public class WebMemoBox : AComponent { }
	public class WebDateBox : AComponent { }
	public class WebCheckBox : AComponent { }
	public class WebCaption : AComponent { }
	public class WebHideBox : AComponent { }

	public class WebOption
	{
		String _Text = "";
		public String Name = "", STATUS_CODE = "", VIEW_STATUS_CODE = "", VIEW_STAGEU_CODE = "";
		public List<String[]> Options = new List<String[]>();
		public void Add(String cKey, String cCaption) { Options.Add(new String[] { cKey, cCaption }); }
		/// <summary>The posted key; when HIDDEN and none was posted, the first key.</summary>
		public String Text {
			get { return _Text == "" && STATUS_CODE == "HIDDEN" && Options.Count > 0 ? Options[0][0] : _Text; }
			set { _Text = value; }
		}
	}

	public class WebLookup
	{
		public String UGET_CODE = "", DbName = "", Text = "";
		public StreamContext Trans;
		public WebOption XWebOption;
	}

	public class XOption
	{
		public String UID_CODE = "";
		public StreamContext Trans;
	}

	public class XDepend
	{
		public String UID_CODE = "";
		public StreamContext Trans;
		public List<String> Depends = new List<String>();
		public void Process() { }
	}

	public class XForm
	{
		public String UID_CODE = "", DbName = "";
		public List<AComponent> Objects = new List<AComponent>(), AuthObjects = new List<AComponent>();
		public List<String> Depends = new List<String>();
		public void AddObject(AComponent objComponent) { Objects.Add(objComponent); }
		public void AuthObject(AComponent objComponent) { AuthObjects.Add(objComponent); }
		public void AddXDepend(List<String> objDepends) { Depends = objDepends; }
	}

	/// <summary>The site-defined fields of a screen, in ORDINAL order.</summary>
	public class ZZCDF
	{
		public String UID_CODE = "";
		public StreamContext Trans;
		public List<VContexts> ZZCDFS = new List<VContexts>();
		public void Process() { ZZCDFS = Trans.Rows("SELECT * FROM ZZCDF WHERE UID_CODE = {0} ORDER BY ORDINAL", UID_CODE); }
	}

	/// <summary>Toolbar buttons, each { caption, ZZEventArgs, ZZEventStatus }.</summary>
	public class WebBTNS : List<String[]> { }

	public class dbToolbar
	{
		public String BTNS_CODE = "", UID_CODE = "", DATA_STATUS_CODE = "";
		public StreamContext Trans;
		public WebBTNS XWebBTNS;
		public void Process()
		{
			XWebBTNS = new WebBTNS();
			foreach (String cMove in new String[] { "FIRST", "PREV", "NEXT", "LAST" }) XWebBTNS.Add(new String[] { cMove, "RETRIEVE;" + cMove, "VIEW" });
			XWebBTNS.Add(new String[] { "New", "DEFAULT", "ADDNEW" });
			if (DATA_STATUS_CODE == "Verified") {
				XWebBTNS.Add(new String[] { "Edit", "RETRIEVE", "UPDATE" });
				XWebBTNS.Add(new String[] { "Delete", "DELETE", "VIEW" });
			}
			// The Save button posts the view's own status (ADDNEW or UPDATE) as its action.
			XWebBTNS.Add(new String[] { "Save", "", "VIEW" });
			XWebBTNS.Add(new String[] { "Cancel", "RETRIEVE;CANCEL", "VIEW" });
		}
	}

	/// <summary>Extra buttons of a screen; none are defined here, so BTNS stays null.</summary>
	public class ZZBTNS
	{
		public String BTNS_CODE = "", UID_CODE = "", BTN_CLASS_CODE = "", VIEW_STAGEU_CODE = "", DATA_STATUS_CODE = "";
		public StreamContext Trans;
		public WebBTNS BTNS;
		public void Process() { }
	}

	/// <summary>The list: one page of the USQL_CODE query, the row whose key is Pointer_Value marked.</summary>
	public class WebCellsPanel
	{
		List<String[]> objClauses = new List<String[]>();
		public String ZZMUKI_EDITION = "", Name = "", UID_CODE = "", USQL_CODE = "", STATUS_CODE = "", DbName = "";
		public String VIEW_STATUS_CODE = "", VIEW_STAGEU_CODE = "", ZZEventArgs = "", Pointer_Value = "";
		public Boolean IsRender, WxfLook_Up, HasNext;
		public Int32 PageSize = 15;
		public StreamContext Trans;
		public VContexts VIEW_STATUS = new VContexts();
		public Wxf Wxf = new Wxf();
		public void OnInit(HttpContext objHttpContext) { VIEW_STATUS["Wxf_Page"] = objHttpContext.Request.QueryString["Wxf_Page"] ?? ""; }
		public void AddXWhereClause(String cKind, String cColumns, String cText) { objClauses.Add(new String[] { cKind, cColumns, cText }); }
		public void Process()
		{
			Int32 iPage = Math.Max(1, VIEW_STATUS.getInteger("Wxf_Page"));
			VIEW_STATUS["Wxf_Page"] = iPage.ToString();
			ZZSQLStatement objStatement = new ZZSQLStatement();
			objStatement.Trans = Trans;
			objStatement.UID_CODE = UID_CODE;
			objStatement.Restrict = iPage * PageSize + 1;
			objStatement.Process(USQL_CODE);
			foreach (String[] objClause in objClauses) objStatement.oZZQLite.AddXWhereClause(objClause[0], objClause[1], objClause[2]);
			objStatement.oZZQLite.Make();
			QueryRows objQueryRows = new QueryRows(Trans);
			objQueryRows.CommandText = objStatement.oZZQLite.SQLStatement;
			objQueryRows.Open();
			Wxf.XDeclareStart();
			foreach (AttributeMapping objMapping in objStatement.oZZQLite.AttributeMappings) Wxf.XDeclare(objMapping);
			Wxf.XDeclareFinal();
			ZZCOLUMN objColumn = new ZZCOLUMN();
			objColumn.Trans = Trans;
			for (Int32 iRow = 0; !objQueryRows.EOF; objQueryRows.MoveNext(), ++iRow) {
				if (iRow < (iPage - 1) * PageSize) continue;
				Wxf.AddNew();
				for (Int32 i = 0; i < Wxf.Fields.Count; ++i) {
					Wxf[Wxf.Fields[i].Name] = objQueryRows[i];
					objColumn.getDefault(Wxf.Fields[i].TableName, Wxf.Fields[i].ColumnName);
					if (objColumn.PK_COLUMN_BIT) {
						Wxf.PK_DATA += (Wxf.PK_DATA == "" ? "" : "|") + ZZGeneral.Base64Encoder(Wxf.Fields[i].ColumnName + "=" + objQueryRows[i]);
					}
				}
				Wxf.Update();
			}
			objQueryRows.Close();
			HasNext = Wxf.Rows.Count > PageSize;
			if (HasNext) Wxf.Rows.RemoveAt(PageSize);
		}
	}

	public class Window
	{
		WebPanels objPanels = new WebPanels();
		WebLookup objLookup;
		XForm objForm = new XForm();
		WebCellsPanel objWxfPanel;
		WebBTNS objButtons = new WebBTNS();
		HtmlTextWriter w;
		public StreamContext Trans;
		public String ZZLiveBlock = "", LOGON_LANG = "", DbName = "", VIEW_STATUS_CODE = "", VIEW_STAGEU_CODE = "", UID_CODE = "", Template = "";
		public XStatus WindowsStatus = new XStatus();
		public List<LogisticException> Exceptions = new List<LogisticException>();
		public void AddPanels(WebPanels objWebPanels) { objPanels = objWebPanels; }
		public void AddLookUp(WebLookup objWebLookup) { objLookup = objWebLookup; }
		public void AddWebForm(XForm objXForm) { objForm = objXForm; }
		public void AddWxfPanel(WebCellsPanel objPanel) { objWxfPanel = objPanel; }
		public void AddToolBar(WebBTNS objWebBTNS) { objButtons = objWebBTNS; }

		/// <summary>Loads the posted values into the form's controls, the lookup, its option and the panels.</summary>
		public void OnInit(HttpContext objHttpContext)
		{
			NameValueCollection objRequest = objHttpContext.Request.QueryString;
			foreach (AComponent objComponent in objForm.Objects) {
				if (objRequest[objComponent.Name] != null) objComponent.Text = objRequest[objComponent.Name];
			}
			if (objLookup != null) {
				objLookup.Text = objRequest["Txt_Quick_Lookup"] ?? "";
				objLookup.XWebOption.Text = objRequest[objLookup.XWebOption.Name] ?? "";
			}
			foreach (String cName in objRequest.AllKeys) {
				if (cName != null && cName.IndexOf('.') > 0) objPanels[cName] = objRequest[cName];
			}
		}

		String View { get { return VIEW_STATUS_CODE == "" ? "VIEW" : VIEW_STATUS_CODE; } }
		Boolean Editable(AComponent objComponent) { return ("," + objComponent.STATUS_CODE + ",").Contains("," + View + ","); }
		void Write(String cFormat, params Object[] objValues)
		{
			for (Int32 i = 0; i < objValues.Length; ++i) objValues[i] = HttpUtility.HtmlAttributeEncode(Convert.ToString(objValues[i]));
			w.Write(cFormat, objValues);
		}
		void Button(String cCaption, String cArgs, String cStatus, String cOpts, String cOnClick)
		{
			String cAction = "?ZZEventArgs=" + HttpUtility.UrlEncode(cArgs) + "&ZZEventStatus=" + HttpUtility.UrlEncode(cStatus)
				+ (cOpts == "" ? "" : "&ZZEventOpts=" + HttpUtility.UrlEncode(cOpts));
			Write("<button type=\"submit\" formaction=\"{0}\" onclick=\"{1}\">{2}</button>\n", cAction, cOnClick, cCaption);
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			w = objTextWriter;
			Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body>\n<form method=\"post\">\n", UID_CODE);
			foreach (String cName in XStatus.StatusFields) Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">\n", cName, cName == "IsPostBack" ? "1" : WindowsStatus[cName]);
			foreach (KeyValuePair<String, String> objPanel in objPanels) Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">\n", objPanel.Key, objPanel.Value);
			List<AComponent> objComponents = new List<AComponent>(objForm.Objects);
			objComponents.Sort((a, b) => a.Index.CompareTo(b.Index));
			// New first clears the fields that the ADDNEW view edits.
			String cClear = "";
			foreach (AComponent objComponent in objComponents) {
				if (("," + objComponent.STATUS_CODE + ",").Contains(",ADDNEW,")) cClear += "this.form['" + objComponent.Name + "'].value='';";
			}
			w.Write("<div class=\"toolbar\">\n");
			foreach (String[] objButton in objButtons) {
				if (objButton[1] == "") {
					if (View == "ADDNEW" || View == "UPDATE") Button(objButton[0], View, objButton[2], "", "");
				}
				else {
					Button(objButton[0], objButton[1], objButton[2], "", objButton[1] == "DEFAULT" ? cClear : "");
				}
			}
			w.Write("</div>\n<ul class=\"exceptions\">\n");
			foreach (LogisticException objEx in Exceptions) Write("<li>{0} {1} {2}</li>\n", objEx.Name, objEx.Logistic, objEx.Refx);
			w.Write("</ul>\n<div class=\"lookup\">\n");
			if (objLookup != null) {
				WebOption objOption = objLookup.XWebOption;
				if (objOption.STATUS_CODE != "HIDDEN") {
					Write("<select name=\"{0}\">\n", objOption.Name);
					foreach (String[] objItem in objOption.Options) Write("<option value=\"{0}\"{1}>{2}</option>\n", objItem[0], objItem[0] == objOption.Text ? " selected" : "", objItem[1]);
					w.Write("</select>\n");
				}
				Write("<input type=\"text\" name=\"Txt_Quick_Lookup\" value=\"{0}\">\n", objLookup.Text);
				Button("Lookup", "RETRIEVE;LOOKUP", "VIEW", "", "");
			}
			w.Write("</div>\n<div class=\"tabs\">\n");
			Button(UID_CODE, "RETRIEVE;ACTIVETAB", "VIEW", "", "");
			w.Write("</div>\n<table class=\"fields\">\n<tr>");
			objComponents.AddRange(objForm.AuthObjects);
			foreach (AComponent objComponent in objComponents) {
				Boolean bEditable = Editable(objComponent) && !objForm.AuthObjects.Contains(objComponent);
				if (objComponent is WebHideBox || objComponent.STATUS_CODE == "HIDDEN") {
					Write("<input type=\"hidden\" name=\"{0}\" value=\"{1}\">", objComponent.Name, objComponent.Text);
					continue;
				}
				if (objComponent.NEW_LINE) w.Write("</tr>\n<tr>");
				Write("<th>{0}</th><td colspan=\"{1}\">", objComponent.Caption, objComponent.COLSPAN);
				String cReadOnly = bEditable ? "" : " readonly";
				if (objComponent is WebCaption) Write("<span id=\"{0}\">{1}</span>", objComponent.Name, objComponent.Text);
				else if (objComponent is WebMemoBox) Write("<textarea name=\"{0}\" rows=\"{1}\" cols=\"{2}\"{3}>{4}</textarea>", objComponent.Name, objComponent.Height, objComponent.Length, cReadOnly, objComponent.Text);
				else if (objComponent is WebCheckBox) Write("<input type=\"checkbox\" name=\"{0}\" value=\"Y\"{1}{2}>", objComponent.Name, objComponent.Text == "Y" ? " checked" : "", bEditable ? "" : " disabled");
				else Write("<input type=\"text\" name=\"{0}\" value=\"{1}\" size=\"{2}\"{3}>", objComponent.Name, objComponent.Text, objComponent.Length, cReadOnly);
				w.Write("</td>");
			}
			w.Write("</tr>\n</table>\n");
			if (objWxfPanel != null) RenderList();
			w.Write("</form>\n</body></html>\n");
		}

		void RenderList()
		{
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = DbName;
			objCaptions.LoadCaption();
			w.Write("<table class=\"list\">\n<tr><th></th>");
			foreach (AttributeMapping objField in objWxfPanel.Wxf.Fields) Write("<th>{0}</th>", objCaptions.Caption(UID_CODE, "lbl_" + objField.Name));
			w.Write("</tr>\n");
			foreach (VContexts objRow in objWxfPanel.Wxf.Rows) {
				Write("<tr class=\"{0}\"><td>", objRow["PK_DATA"] == objWxfPanel.Pointer_Value ? "pointer" : "");
				Button("Pick", "RETRIEVE;PICKUP", "VIEW", objRow["PK_DATA"], "");
				w.Write("</td>");
				foreach (AttributeMapping objField in objWxfPanel.Wxf.Fields) Write("<td>{0}</td>", objRow[objField.Name]);
				w.Write("</tr>\n");
			}
			Int32 iPage = objWxfPanel.VIEW_STATUS.getInteger("Wxf_Page");
			w.Write("</table>\n<div class=\"pages\">\n");
			if (iPage > 1) Write("<button type=\"submit\" formaction=\"?Wxf_Page={0}\">&lt;</button>\n", iPage - 1);
			Write("<span>{0}</span>\n", iPage);
			if (objWxfPanel.HasNext) Write("<button type=\"submit\" formaction=\"?Wxf_Page={0}\">&gt;</button>\n", iPage + 1);
			w.Write("</div>\n");
		}
	}
}
