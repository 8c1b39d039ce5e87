/*
 * Builds one server-side screen that pairs a record form with a paged grid, moves one record
 * between its controls and an entity object, and renders both through a Window. OnInit must run
 * first: it loads request status, creates the StreamContext shared by every helper, replaces
 * objWebPanels with the tab panels, and configures and registers the fixed fields, the
 * ZZCDF-driven extra fields and the permission-gated audit captions. setValue copies control text
 * into the entity and getValue copies the entity back into the controls. Render builds the
 * toolbar, writes view status and stage back into the status store, applies any lookup filter to
 * the grid and writes the page. The entity, the controls and _STATUS_DATA are the state these
 * calls share.
 */
using System;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using System.Collections.Generic;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Field controls are created with the instance but get their names, sizes, captions and form
	/// registration only in OnInit, so setValue, getValue and Render assume OnInit has already run.
	/// </summary>
	public class UID02161AV
	{
		/// <summary>
		/// Trace source name passed to ZZTrace in OnInit and Render.
		/// </summary>
		const string ZFILE_NAME = "UID02161AV";
		/// <summary>
		/// Handed to the grid panel as its ZZMUKI_EDITION in OnInit.
		/// </summary>
		const string IXLELIN_EDITION = "MIN";
		Ixlelin.Framework.UI.XForm oXForm;
		/// <summary>
		/// This initial instance is discarded when OnInit assigns dbTab.Panels, so any panel values
		/// set before OnInit do not reach the window.
		/// </summary>
		WebPanels objWebPanels = new WebPanels();
		StreamContext Trans;
		XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Passed to the window just before it renders, so callers can add entries to this list at
		/// any point before Render.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		ZZDocsPermission _DocsPermission = new ZZDocsPermission();
		string _ATVT_CODE = "";
		/// <summary>
		/// Reassigned to the same value in OnInit. It is the key for every caption lookup and is
		/// passed to the panels, form, toolbar and permission check.
		/// </summary>
		string UID_CODE = "UID02161A";
		string _DbName = "";
		string _DATA_STATUS_CODE = "NONE";
		string _LOGON_LANG = "";
		string _ZZLiveBlock = "";
		string _ZZEventOpts = "";
		string _ZZVIEW_STATUS_CODE = "";
		string _ZZVIEW_STAGEU_CODE = "";
		string _ZZEventStatus = "";
		string _ZZEventStage = "";
		string _ZZEventArgs = "";
		/// <summary>
		/// Keyed status store for the request: loaded from the HttpContext in OnInit, read for
		/// "IsPostBack" in setValue, updated with the view codes in Render and handed to the
		/// window.
		/// </summary>
		XStatus _STATUS_DATA = new XStatus();
		string _ZZLOGON_ID = "";
		/// <summary>
		/// Receives the live block and Trans in OnInit; all text-to-value and value-to-text
		/// conversions in setValue and getValue go through it.
		/// </summary>
		XConvert _Convert = new XConvert();
		ZZCaptions _Captions = new ZZCaptions();
		WebLookup _WebLookup = new WebLookup();
		WebOption _WebOption = new WebOption();
		/// <summary>
		/// The record exchanged with the controls; its PK_DATA becomes the grid pointer in Render.
		/// </summary>
		UID02161AE _UID02161AEntity = new UID02161AE();
		Window oWindow = new Window();
		WebBTNS objWebBTNS = new WebBTNS();
		/// <summary>
		/// Grid panel named "Wxf", configured in OnInit and filtered and processed in Render.
		/// </summary>
		WebCellsPanel _WebCellsPanel = new WebCellsPanel();
			/// <summary>
			/// Each editable control below maps to one property of the entity in setValue and
			/// getValue; the WebCaption controls are only written by getValue and Render.
			/// </summary>
			WebTextBox objEBOMTBM_ASSM_NO = new WebTextBox();
			/// <summary>
			/// Browser objects are attached to their text boxes in OnInit and share the box's
			/// UGET_CODE.
			/// </summary>
			WebBrowser objEBOMTBM_ASSM_NOBrw = new WebBrowser();
			WebTextBox objVARIABLE_ASSM_NAME01 = new WebTextBox();
			WebTextBox objVARIABLE_ASSM_UOM = new WebTextBox();
			WebTextBox objVARIABLE_ASSM_NAME02 = new WebTextBox();
			WebTextBox objEBOMTBM_ITEM_NO = new WebTextBox();
			WebBrowser objEBOMTBM_ITEM_NOBrw = new WebBrowser();
			WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
			WebTextBox objVARIABLE_UOM_CODE = new WebTextBox();
			WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
			WebFloatBox objEBOMTBM_ENG_QPE = new WebFloatBox();
			WebTextBox objEBOMTBM_UOM_ENG = new WebTextBox();
			WebBrowser objEBOMTBM_UOM_ENGBrw = new WebBrowser();
			WebFloatBox objEBOMTBM_SCRAP_RATE = new WebFloatBox();
			WebTextBox objEBOMTBM_BOM_REFX = new WebTextBox();
			WebTextBox objEBOMTBM_BOM_LOCX = new WebTextBox();
			WebMemoBox objEBOMTBM_BOM_RMKS = new WebMemoBox();
			WebCaption objEBOMTBM_USECURITY_CODE1 = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_CODE2 = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_CODE3 = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_CODE4 = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_CODE5 = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_CODE6 = new WebCaption();
			WebCaption objEBOMTBM_UZADD_DATE = new WebCaption();
			WebCaption objEBOMTBM_UZADD_USER = new WebCaption();
			WebCaption objEBOMTBM_UZCHG_DATE = new WebCaption();
			WebCaption objEBOMTBM_UZCHG_USER = new WebCaption();
			WebCaption objEBOMTBM_USECURITY_RIGHT = new WebCaption();
			WebCaption objEBOMTBM_USTAGE_CODE = new WebCaption();
			/// <summary>
			/// Added in OnInit with STATUS_CODE "HIDDEN" and Index 102002, which places it just
			/// after the ASSM_NO box at 102000.
			/// </summary>
			WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
			WebCaption objEBOMTBM_XUID_CODE = new WebCaption();
			/// <summary>
			/// Collects the controls built from the ZZCDF rows in OnInit, in the order the rows are
			/// returned.
			/// </summary>
			List<AComponent> _ZZCDFElect = new List<AComponent>();

		/// <summary>
		/// Reads the current control text into the entity, using decimal conversion for the two
		/// float boxes and string conversion elsewhere.
		/// </summary>
		public void setValue(){
			_UID02161AEntity.ASSM_NO = _Convert.ToString(objEBOMTBM_ASSM_NO.Text);
			// On a first request (IsPostBack empty), a non-empty lnk_EBOMTBM_ASSM_NO request value
			// replaces the typed text. For example, a request carrying lnk_EBOMTBM_ASSM_NO=A100
			// sets ASSM_NO to A100 whatever the box holds; on a postback the box text is kept.
			if(_STATUS_DATA["IsPostBack"] == ""){
				if(ZZGeneral.XRequest("lnk_EBOMTBM_ASSM_NO") != ""){
					_UID02161AEntity.ASSM_NO = ZZGeneral.XRequest("lnk_EBOMTBM_ASSM_NO");
				}
			}
			_UID02161AEntity.ASSM_NAME01 = _Convert.ToString(objVARIABLE_ASSM_NAME01.Text);
			_UID02161AEntity.ASSM_UOM = _Convert.ToString(objVARIABLE_ASSM_UOM.Text);
			_UID02161AEntity.ASSM_NAME02 = _Convert.ToString(objVARIABLE_ASSM_NAME02.Text);
			_UID02161AEntity.ITEM_NO = _Convert.ToString(objEBOMTBM_ITEM_NO.Text);
			// Same first-request override as ASSM_NO, using the lnk_EBOMTBM_ITEM_NO request value.
			if(_STATUS_DATA["IsPostBack"] == ""){
				if(ZZGeneral.XRequest("lnk_EBOMTBM_ITEM_NO") != ""){
					_UID02161AEntity.ITEM_NO = ZZGeneral.XRequest("lnk_EBOMTBM_ITEM_NO");
				}
			}
			_UID02161AEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
			_UID02161AEntity.UOM_CODE = _Convert.ToString(objVARIABLE_UOM_CODE.Text);
			_UID02161AEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
			// ENG_QPE and SCRAP_RATE are the only fields converted to decimal, matching their
			// WebFloatBox controls with 7 and 2 decimal places.
			_UID02161AEntity.ENG_QPE = _Convert.ToDecimal(objEBOMTBM_ENG_QPE.Text);
			_UID02161AEntity.UOM_ENG = _Convert.ToString(objEBOMTBM_UOM_ENG.Text);
			_UID02161AEntity.SCRAP_RATE = _Convert.ToDecimal(objEBOMTBM_SCRAP_RATE.Text);
			_UID02161AEntity.BOM_REFX = _Convert.ToString(objEBOMTBM_BOM_REFX.Text);
			_UID02161AEntity.BOM_LOCX = _Convert.ToString(objEBOMTBM_BOM_LOCX.Text);
			_UID02161AEntity.BOM_RMKS = _Convert.ToString(objEBOMTBM_BOM_RMKS.Text);
		}
		/// <summary>
		/// Pushes the entity back into the controls, the reverse of setValue. It also fills the
		/// security and audit captions, which are assigned without going through _Convert.
		/// </summary>
		public void getValue(){
			// Publishes both key values on the "UID02161A" panel as XASSM_NO and XITEM_NO. These
			// land in dbTab's panels only if OnInit has already replaced objWebPanels.
			objWebPanels["UID02161A", "XASSM_NO"] = _Convert.ToString(_UID02161AEntity.ASSM_NO);
			objWebPanels["UID02161A", "XITEM_NO"] = _Convert.ToString(_UID02161AEntity.ITEM_NO);
			objEBOMTBM_ASSM_NO.Text = _Convert.ToString(_UID02161AEntity.ASSM_NO);
			objVARIABLE_ASSM_NAME01.Text = _Convert.ToString(_UID02161AEntity.ASSM_NAME01);
			objVARIABLE_ASSM_UOM.Text = _Convert.ToString(_UID02161AEntity.ASSM_UOM);
			objVARIABLE_ASSM_NAME02.Text = _Convert.ToString(_UID02161AEntity.ASSM_NAME02);
			objEBOMTBM_ITEM_NO.Text = _Convert.ToString(_UID02161AEntity.ITEM_NO);
			objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02161AEntity.ITEM_NAME01);
			objVARIABLE_UOM_CODE.Text = _Convert.ToString(_UID02161AEntity.UOM_CODE);
			objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02161AEntity.ITEM_NAME02);
			objEBOMTBM_ENG_QPE.Text = _Convert.ToString(_UID02161AEntity.ENG_QPE);
			objEBOMTBM_UOM_ENG.Text = _Convert.ToString(_UID02161AEntity.UOM_ENG);
			objEBOMTBM_SCRAP_RATE.Text = _Convert.ToString(_UID02161AEntity.SCRAP_RATE);
			objEBOMTBM_BOM_REFX.Text = _Convert.ToString(_UID02161AEntity.BOM_REFX);
			objEBOMTBM_BOM_LOCX.Text = _Convert.ToString(_UID02161AEntity.BOM_LOCX);
			objEBOMTBM_BOM_RMKS.Text = _Convert.ToString(_UID02161AEntity.BOM_RMKS);
			// These captions are shown only if OnInit registered them through AuthObject, which
			// happens only when the user has SECURITY_CODE access.
			objEBOMTBM_USECURITY_CODE1.Text = _UID02161AEntity.USECURITY_CODE1;
			objEBOMTBM_USECURITY_CODE2.Text = _UID02161AEntity.USECURITY_CODE2;
			objEBOMTBM_USECURITY_CODE3.Text = _UID02161AEntity.USECURITY_CODE3;
			objEBOMTBM_USECURITY_CODE4.Text = _UID02161AEntity.USECURITY_CODE4;
			objEBOMTBM_USECURITY_CODE5.Text = _UID02161AEntity.USECURITY_CODE5;
			objEBOMTBM_USECURITY_CODE6.Text = _UID02161AEntity.USECURITY_CODE6;
			objEBOMTBM_USECURITY_RIGHT.Text = _UID02161AEntity.USECURITY_RIGHT.ToString();
			objEBOMTBM_UZADD_DATE.Text = _UID02161AEntity.UZADD_DATE;
			objEBOMTBM_UZADD_USER.Text = _UID02161AEntity.UZADD_USER;
			objEBOMTBM_UZCHG_DATE.Text = _UID02161AEntity.UZCHG_DATE;
			objEBOMTBM_UZCHG_USER.Text = _UID02161AEntity.UZCHG_USER;
		}
		/// <summary>
		/// Configures the whole screen for one request. The order matters: the status store and
		/// DbName come first, then Trans, then captions, because every caption lookup and helper
		/// below depends on them.
		/// </summary>
		public void OnInit(System.Web.HttpContext objHttpContext){
			UID_CODE = "UID02161A";
			// DbName is set before the StreamContext, XLiveManagement and captions are created,
			// since each of them takes it.
			this.DbName = ZZGeneral.DbName();
			// The status store must be loaded from the context before any of the keys below are
			// read.
			_STATUS_DATA.OnInit(objHttpContext);
			// Stores this screen's UID and query codes in the status store; the same query code
			// becomes the grid's USQL_CODE further down.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02161A";
			// Copies the event and view keys into properties; Render later reads the view codes
			// and writes them back into the status store.
			this.ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			this.ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			this.LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			this.ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			this.ZZEventStage = _STATUS_DATA["ZZEventStage"];
			this.ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			this.ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			this.ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// This single StreamContext is shared by the converter, permission check, tab, window,
			// lookup, CDF, depend and toolbar objects.
			this.Trans = new StreamContext(DbName);
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			XLiveManagement objXLiveManagement = XLiveManagement.getInstance();
			objXLiveManagement.DbName = DbName;
			// The logon id always comes from the live block. LOGON_LANG comes from the live block
			// only when the status store left it empty.
			_ZZLOGON_ID = objXLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if(LOGON_LANG == ""){
				LOGON_LANG = objXLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			// The converter receives its context before setValue or getValue can use it.
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			// dbTab builds the panel set for this UID; it replaces objWebPanels and is added to
			// the window.
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting zzsetting = new ZZSetting();
			zzsetting.Trans = Trans;
			// Captions must be loaded before the first Caption call below.
			_Captions.LoadCaption();
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// When the ZZLOOKUP_ANY_COLUMN setting is true, an any-column entry is added first to
			// the option list and both of its status codes switch from VIEW to HIDDEN.
			bool LookupAnyColumn = zzsetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if(LookupAnyColumn){
			_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE,"lbl_ZZLOOKUP_ANY_COLUMN"));
			_WebOption.STATUS_CODE = "HIDDEN";
			_WebOption.VIEW_STATUS_CODE = "HIDDEN";
			}
			// Option keys are table.column names. Render builds its any-column list from these
			// same six names, so adding a searchable column means changing both places.
			_WebOption.Add("EBOMTBM.ASSM_NO", _Captions.Caption(UID_CODE,"lbl_ASSM_NO"));
			_WebOption.Add("EBOMTBM.ITEM_NO", _Captions.Caption(UID_CODE,"lbl_ITEM_NO"));
			_WebOption.Add("EBOMTBM.UOM_ENG", _Captions.Caption(UID_CODE,"lbl_UOM_ENG"));
			_WebOption.Add("EBOMTBM.BOM_REFX", _Captions.Caption(UID_CODE,"lbl_BOM_REFX"));
			_WebOption.Add("EBOMTBM.BOM_LOCX", _Captions.Caption(UID_CODE,"lbl_BOM_LOCX"));
			_WebOption.Add("EBOMTBM.BOM_RMKS", _Captions.Caption(UID_CODE,"lbl_BOM_RMKS"));
			// The lookup box carries the option list and is read back in Render through ZZLookup
			// and ZZWebOption.
			_WebLookup.UGET_CODE = "QDD02161A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			// Configured here but only processed after the fixed fields are registered, so custom
			// fields are added to the form after them.
			ZZCDF objZZCDF = new ZZCDF();
			objZZCDF.UID_CODE = UID_CODE;
			objZZCDF.Trans = Trans;
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
				// Each fixed field follows the same pattern: a "Txt_" name, a length, decimal
				// places, a STATUS_CODE list, a required flag, a caption, spans and an Index.
				// Index values step by 1000 from 102000 and set the layout order.
				objEBOMTBM_ASSM_NO.Name = "Txt_EBOMTBM_ASSM_NO";
				objEBOMTBM_ASSM_NO.OnBlurEvents = "";
				objEBOMTBM_ASSM_NO.Length = 18;
				objEBOMTBM_ASSM_NO.Height = 0;
				objEBOMTBM_ASSM_NO.Decimal_Point = 0;
				// ASSM_NO is the only fixed field with STATUS_CODE "VIEW"; the ITEM_NO box uses
				// "ADDNEW" and the value fields use "ADDNEW,UPDATE".
				objEBOMTBM_ASSM_NO.STATUS_CODE = "VIEW";
				objEBOMTBM_ASSM_NO.Compulsory = true;
				objEBOMTBM_ASSM_NO.Caption = _Captions.Caption(UID_CODE,"lbl_ASSM_NO");
				objEBOMTBM_ASSM_NO.COLSPAN = 1;
				objEBOMTBM_ASSM_NO.ROWSPAN = 1;
				objEBOMTBM_ASSM_NO.Index = 102000;
				objEBOMTBM_ASSM_NO.NEW_LINE = true;
				objEBOMTBM_ASSM_NO.NEW_CELL = true;
				objEBOMTBM_ASSM_NO.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_ASSM_NO);
				// The browser is linked after the box is added to the form. Box and browser share
				// the UGET_CODE, and ACTIVE_FIELD names the column the browser returns.
				objEBOMTBM_ASSM_NO.Browser = objEBOMTBM_ASSM_NOBrw;
				objEBOMTBM_ASSM_NOBrw.UGET_CODE = "BXD20033A";
				objEBOMTBM_ASSM_NOBrw.Data_Viewer = "";
				objEBOMTBM_ASSM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
				objEBOMTBM_ASSM_NO.OnBlurEvents = "RefreshData('BXD20033A','XREF','Txt_EBOMTBM_ASSM_NO');";
				objEBOMTBM_ASSM_NO.OnBlurEvents = "RefreshData('BXD20033A','VIEW','Txt_EBOMTBM_ASSM_NO');";
				objEBOMTBM_ASSM_NO.UGET_CODE = "BXD20033A";
				objVARIABLE_ASSM_NAME01.Name = "Txt_VARIABLE_ASSM_NAME01";
				objVARIABLE_ASSM_NAME01.OnBlurEvents = "";
				objVARIABLE_ASSM_NAME01.Length = 40;
				objVARIABLE_ASSM_NAME01.Height = 0;
				objVARIABLE_ASSM_NAME01.Decimal_Point = 0;
				objVARIABLE_ASSM_NAME01.STATUS_CODE = "";
				objVARIABLE_ASSM_NAME01.Compulsory = false;
				objVARIABLE_ASSM_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_ASSM_NAME01");
				// COLSPAN 6 with NEW_LINE false puts the name beside the number box on the same
				// line.
				objVARIABLE_ASSM_NAME01.COLSPAN = 6;
				objVARIABLE_ASSM_NAME01.ROWSPAN = 1;
				objVARIABLE_ASSM_NAME01.Index = 103000;
				objVARIABLE_ASSM_NAME01.NEW_LINE = false;
				objVARIABLE_ASSM_NAME01.NEW_CELL = true;
				objVARIABLE_ASSM_NAME01.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_ASSM_NAME01);
				objVARIABLE_ASSM_UOM.Name = "Txt_VARIABLE_ASSM_UOM";
				objVARIABLE_ASSM_UOM.OnBlurEvents = "";
				objVARIABLE_ASSM_UOM.Length = 6;
				objVARIABLE_ASSM_UOM.Height = 0;
				objVARIABLE_ASSM_UOM.Decimal_Point = 0;
				objVARIABLE_ASSM_UOM.STATUS_CODE = "";
				objVARIABLE_ASSM_UOM.Compulsory = false;
				objVARIABLE_ASSM_UOM.Caption = _Captions.Caption(UID_CODE,"lbl_ASSM_UOM");
				objVARIABLE_ASSM_UOM.COLSPAN = 1;
				objVARIABLE_ASSM_UOM.ROWSPAN = 1;
				objVARIABLE_ASSM_UOM.Index = 104000;
				objVARIABLE_ASSM_UOM.NEW_LINE = true;
				objVARIABLE_ASSM_UOM.NEW_CELL = true;
				objVARIABLE_ASSM_UOM.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_ASSM_UOM);
				objVARIABLE_ASSM_NAME02.Name = "Txt_VARIABLE_ASSM_NAME02";
				objVARIABLE_ASSM_NAME02.OnBlurEvents = "";
				objVARIABLE_ASSM_NAME02.Length = 40;
				objVARIABLE_ASSM_NAME02.Height = 0;
				objVARIABLE_ASSM_NAME02.Decimal_Point = 0;
				objVARIABLE_ASSM_NAME02.STATUS_CODE = "";
				objVARIABLE_ASSM_NAME02.Compulsory = false;
				objVARIABLE_ASSM_NAME02.Caption = _Captions.Caption(UID_CODE,"lbl_ASSM_NAME02");
				objVARIABLE_ASSM_NAME02.COLSPAN = 6;
				objVARIABLE_ASSM_NAME02.ROWSPAN = 1;
				objVARIABLE_ASSM_NAME02.Index = 105000;
				objVARIABLE_ASSM_NAME02.NEW_LINE = false;
				objVARIABLE_ASSM_NAME02.NEW_CELL = true;
				objVARIABLE_ASSM_NAME02.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_ASSM_NAME02);
				objEBOMTBM_ITEM_NO.Name = "Txt_EBOMTBM_ITEM_NO";
				objEBOMTBM_ITEM_NO.OnBlurEvents = "";
				objEBOMTBM_ITEM_NO.Length = 18;
				objEBOMTBM_ITEM_NO.Height = 0;
				objEBOMTBM_ITEM_NO.Decimal_Point = 0;
				objEBOMTBM_ITEM_NO.STATUS_CODE = "ADDNEW";
				objEBOMTBM_ITEM_NO.Compulsory = true;
				objEBOMTBM_ITEM_NO.Caption = _Captions.Caption(UID_CODE,"lbl_ITEM_NO");
				objEBOMTBM_ITEM_NO.COLSPAN = 1;
				objEBOMTBM_ITEM_NO.ROWSPAN = 1;
				objEBOMTBM_ITEM_NO.Index = 106000;
				objEBOMTBM_ITEM_NO.NEW_LINE = true;
				objEBOMTBM_ITEM_NO.NEW_CELL = true;
				// ITEM_NO is the only fixed field with LINE_REVEAL set to true.
				objEBOMTBM_ITEM_NO.LINE_REVEAL = true;
				oXForm.AddObject(objEBOMTBM_ITEM_NO);
				objEBOMTBM_ITEM_NO.Browser = objEBOMTBM_ITEM_NOBrw;
				objEBOMTBM_ITEM_NOBrw.UGET_CODE = "BXD20142A";
				objEBOMTBM_ITEM_NOBrw.Data_Viewer = "";
				objEBOMTBM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
				objEBOMTBM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20142A','XREF','Txt_EBOMTBM_ITEM_NO');";
				objEBOMTBM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20142A','VIEW','Txt_EBOMTBM_ITEM_NO');";
				objEBOMTBM_ITEM_NO.UGET_CODE = "BXD20142A";
				objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
				objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
				objVARIABLE_ITEM_NAME01.Length = 40;
				objVARIABLE_ITEM_NAME01.Height = 0;
				objVARIABLE_ITEM_NAME01.Decimal_Point = 0;
				objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
				objVARIABLE_ITEM_NAME01.Compulsory = false;
				objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE,"lbl_ITEM_NAME01");
				objVARIABLE_ITEM_NAME01.COLSPAN = 6;
				objVARIABLE_ITEM_NAME01.ROWSPAN = 1;
				objVARIABLE_ITEM_NAME01.Index = 107000;
				objVARIABLE_ITEM_NAME01.NEW_LINE = false;
				objVARIABLE_ITEM_NAME01.NEW_CELL = true;
				objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_ITEM_NAME01);
				objVARIABLE_UOM_CODE.Name = "Txt_VARIABLE_UOM_CODE";
				objVARIABLE_UOM_CODE.OnBlurEvents = "";
				objVARIABLE_UOM_CODE.Length = 6;
				objVARIABLE_UOM_CODE.Height = 0;
				objVARIABLE_UOM_CODE.Decimal_Point = 0;
				objVARIABLE_UOM_CODE.STATUS_CODE = "";
				objVARIABLE_UOM_CODE.Compulsory = false;
				objVARIABLE_UOM_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UOM_CODE");
				objVARIABLE_UOM_CODE.COLSPAN = 1;
				objVARIABLE_UOM_CODE.ROWSPAN = 1;
				objVARIABLE_UOM_CODE.Index = 108000;
				objVARIABLE_UOM_CODE.NEW_LINE = true;
				objVARIABLE_UOM_CODE.NEW_CELL = true;
				objVARIABLE_UOM_CODE.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_UOM_CODE);
				objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
				objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
				objVARIABLE_ITEM_NAME02.Length = 40;
				objVARIABLE_ITEM_NAME02.Height = 0;
				objVARIABLE_ITEM_NAME02.Decimal_Point = 0;
				objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
				objVARIABLE_ITEM_NAME02.Compulsory = false;
				objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE,"lbl_ITEM_NAME02");
				objVARIABLE_ITEM_NAME02.COLSPAN = 6;
				objVARIABLE_ITEM_NAME02.ROWSPAN = 1;
				objVARIABLE_ITEM_NAME02.Index = 109000;
				objVARIABLE_ITEM_NAME02.NEW_LINE = false;
				objVARIABLE_ITEM_NAME02.NEW_CELL = true;
				objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
				oXForm.AddObject(objVARIABLE_ITEM_NAME02);
				objEBOMTBM_ENG_QPE.Name = "Txt_EBOMTBM_ENG_QPE";
				objEBOMTBM_ENG_QPE.OnBlurEvents = "";
				objEBOMTBM_ENG_QPE.Length = 18;
				objEBOMTBM_ENG_QPE.Height = 0;
				// Seven decimal places for the quantity; SCRAP_RATE below uses two.
				objEBOMTBM_ENG_QPE.Decimal_Point = 7;
				objEBOMTBM_ENG_QPE.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_ENG_QPE.Compulsory = true;
				objEBOMTBM_ENG_QPE.Caption = _Captions.Caption(UID_CODE,"lbl_ENG_QPE");
				objEBOMTBM_ENG_QPE.COLSPAN = 1;
				objEBOMTBM_ENG_QPE.ROWSPAN = 1;
				objEBOMTBM_ENG_QPE.Index = 110000;
				objEBOMTBM_ENG_QPE.NEW_LINE = true;
				objEBOMTBM_ENG_QPE.NEW_CELL = true;
				objEBOMTBM_ENG_QPE.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_ENG_QPE);
				objEBOMTBM_UOM_ENG.Name = "Txt_EBOMTBM_UOM_ENG";
				objEBOMTBM_UOM_ENG.OnBlurEvents = "";
				objEBOMTBM_UOM_ENG.Length = 6;
				objEBOMTBM_UOM_ENG.Height = 0;
				objEBOMTBM_UOM_ENG.Decimal_Point = 0;
				objEBOMTBM_UOM_ENG.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_UOM_ENG.Compulsory = false;
				objEBOMTBM_UOM_ENG.Caption = _Captions.Caption(UID_CODE,"lbl_UOM_ENG");
				objEBOMTBM_UOM_ENG.COLSPAN = 1;
				objEBOMTBM_UOM_ENG.ROWSPAN = 1;
				objEBOMTBM_UOM_ENG.Index = 111000;
				objEBOMTBM_UOM_ENG.NEW_LINE = false;
				objEBOMTBM_UOM_ENG.NEW_CELL = true;
				objEBOMTBM_UOM_ENG.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_UOM_ENG);
				objEBOMTBM_UOM_ENG.Browser = objEBOMTBM_UOM_ENGBrw;
				// The unit browser uses UGET_CODE "UOM_CODE" and returns UOMTBLM.UOM_CODE; its
				// blur script requests only an XREF refresh.
				objEBOMTBM_UOM_ENGBrw.UGET_CODE = "UOM_CODE";
				objEBOMTBM_UOM_ENGBrw.Data_Viewer = "";
				objEBOMTBM_UOM_ENGBrw.ACTIVE_FIELD = "UOMTBLM.UOM_CODE";
				objEBOMTBM_UOM_ENG.OnBlurEvents = "RefreshData('UOM_CODE','XREF','Txt_EBOMTBM_UOM_ENG');";
				objEBOMTBM_UOM_ENG.UGET_CODE = "UOM_CODE";
				objEBOMTBM_SCRAP_RATE.Name = "Txt_EBOMTBM_SCRAP_RATE";
				objEBOMTBM_SCRAP_RATE.OnBlurEvents = "";
				objEBOMTBM_SCRAP_RATE.Length = 18;
				objEBOMTBM_SCRAP_RATE.Height = 0;
				objEBOMTBM_SCRAP_RATE.Decimal_Point = 2;
				objEBOMTBM_SCRAP_RATE.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_SCRAP_RATE.Compulsory = false;
				objEBOMTBM_SCRAP_RATE.Caption = _Captions.Caption(UID_CODE,"lbl_SCRAP_RATE");
				objEBOMTBM_SCRAP_RATE.COLSPAN = 1;
				objEBOMTBM_SCRAP_RATE.ROWSPAN = 1;
				objEBOMTBM_SCRAP_RATE.Index = 112000;
				objEBOMTBM_SCRAP_RATE.NEW_LINE = false;
				objEBOMTBM_SCRAP_RATE.NEW_CELL = true;
				objEBOMTBM_SCRAP_RATE.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_SCRAP_RATE);
				objEBOMTBM_BOM_REFX.Name = "Txt_EBOMTBM_BOM_REFX";
				objEBOMTBM_BOM_REFX.OnBlurEvents = "";
				objEBOMTBM_BOM_REFX.Length = 20;
				objEBOMTBM_BOM_REFX.Height = 0;
				objEBOMTBM_BOM_REFX.Decimal_Point = 0;
				objEBOMTBM_BOM_REFX.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_BOM_REFX.Compulsory = false;
				objEBOMTBM_BOM_REFX.Caption = _Captions.Caption(UID_CODE,"lbl_BOM_REFX");
				objEBOMTBM_BOM_REFX.COLSPAN = 1;
				objEBOMTBM_BOM_REFX.ROWSPAN = 1;
				objEBOMTBM_BOM_REFX.Index = 113000;
				objEBOMTBM_BOM_REFX.NEW_LINE = true;
				objEBOMTBM_BOM_REFX.NEW_CELL = true;
				objEBOMTBM_BOM_REFX.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_BOM_REFX);
				objEBOMTBM_BOM_LOCX.Name = "Txt_EBOMTBM_BOM_LOCX";
				objEBOMTBM_BOM_LOCX.OnBlurEvents = "";
				objEBOMTBM_BOM_LOCX.Length = 30;
				objEBOMTBM_BOM_LOCX.Height = 0;
				objEBOMTBM_BOM_LOCX.Decimal_Point = 0;
				objEBOMTBM_BOM_LOCX.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_BOM_LOCX.Compulsory = false;
				objEBOMTBM_BOM_LOCX.Caption = _Captions.Caption(UID_CODE,"lbl_BOM_LOCX");
				objEBOMTBM_BOM_LOCX.COLSPAN = 3;
				objEBOMTBM_BOM_LOCX.ROWSPAN = 1;
				objEBOMTBM_BOM_LOCX.Index = 114000;
				objEBOMTBM_BOM_LOCX.NEW_LINE = false;
				objEBOMTBM_BOM_LOCX.NEW_CELL = true;
				objEBOMTBM_BOM_LOCX.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_BOM_LOCX);
				objEBOMTBM_BOM_RMKS.Name = "Txt_EBOMTBM_BOM_RMKS";
				objEBOMTBM_BOM_RMKS.OnBlurEvents = "";
				objEBOMTBM_BOM_RMKS.Length = 80;
				// The memo box is the only fixed field with a non-zero Height, here 4, and it
				// spans 6 columns on its own line.
				objEBOMTBM_BOM_RMKS.Height = 4;
				objEBOMTBM_BOM_RMKS.Decimal_Point = 0;
				objEBOMTBM_BOM_RMKS.STATUS_CODE = "ADDNEW,UPDATE";
				objEBOMTBM_BOM_RMKS.Compulsory = false;
				objEBOMTBM_BOM_RMKS.Caption = _Captions.Caption(UID_CODE,"lbl_BOM_RMKS");
				objEBOMTBM_BOM_RMKS.COLSPAN = 6;
				objEBOMTBM_BOM_RMKS.ROWSPAN = 1;
				objEBOMTBM_BOM_RMKS.Index = 115000;
				objEBOMTBM_BOM_RMKS.NEW_LINE = true;
				objEBOMTBM_BOM_RMKS.NEW_CELL = true;
				objEBOMTBM_BOM_RMKS.LINE_REVEAL = false;
				oXForm.AddObject(objEBOMTBM_BOM_RMKS);
			// Each custom field row becomes a control chosen by CDF_TP_CODE: "D" gives a date box,
			// "L" a check box, "N" a float box, and any other code a text box. For example, a row
			// with type "N", code X1 and ORDINAL 106500 becomes WebFloatBox "Txt_CDF_X1" placed
			// between ITEM_NO (106000) and ITEM_NAME01 (107000).
			objZZCDF.Process();
			AComponent objCDFElect;
			foreach(Dot.StreamObject.VContexts _CDF in objZZCDF.ZZCDFS){
			if(_CDF.getValue("CDF_TP_CODE") == "D"){
				objCDFElect = new WebDateBox();
			}else if(_CDF.getValue("CDF_TP_CODE") == "L"){
				objCDFElect = new WebCheckBox();
			}else if(_CDF.getValue("CDF_TP_CODE") == "N"){
				objCDFElect = new WebFloatBox();
			}else{
				objCDFElect = new WebTextBox();
			}
				objCDFElect.Name = "Txt_CDF_" + _CDF.getValue("CDF_CODE");
				objCDFElect.Length = _CDF.getInteger("CDF_LENGTH");
				objCDFElect.Height = 1;
				objCDFElect.Decimal_Point = _CDF.getInteger("DECIMAL_POINT");
				objCDFElect.STATUS_CODE = _CDF.getValue("STATUS_CODE");
				// A field is required exactly when its column is not nullable.
				objCDFElect.Compulsory = !_CDF.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is resolved through the caption table; otherwise the raw
				// CDF_NAME01 text is shown.
				if(_CDF.getValue("LABEL_ID") != ""){
					objCDFElect.Caption = _Captions.Caption(UID_CODE,_CDF.getValue("LABEL_ID"));
				}else{
					objCDFElect.Caption = _CDF.getValue("CDF_NAME01");
				}
				objCDFElect.COLSPAN = 1;
				objCDFElect.ROWSPAN = 1;
				objCDFElect.Index = _CDF.getInteger("ORDINAL");
				objCDFElect.NEW_LINE = true;
				objCDFElect.NEW_CELL = true;
				objCDFElect.LINE_REVEAL = false;
				_ZZCDFElect.Add(objCDFElect);
				oXForm.AddObject(objCDFElect);
			}
			// Security codes, stage, and add/change audit captions are registered only when
			// AccessRight grants SECURITY_CODE to the logon id. NEW_LINE on every other item lays
			// them out two per line.
			if(_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE")){
				objEBOMTBM_USECURITY_CODE1.NEW_LINE = true;
				objEBOMTBM_USECURITY_CODE1.Name = "Txt_EBOMTBM_USECURITY_CODE1";
				objEBOMTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE1");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE1);
				objEBOMTBM_USECURITY_CODE2.Name = "Txt_EBOMTBM_USECURITY_CODE2";
				objEBOMTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE2");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE2);
				objEBOMTBM_USECURITY_CODE3.NEW_LINE = true;
				objEBOMTBM_USECURITY_CODE3.Name = "Txt_EBOMTBM_USECURITY_CODE3";
				objEBOMTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE3");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE3);
				objEBOMTBM_USECURITY_CODE4.Name = "Txt_EBOMTBM_USECURITY_CODE4";
				objEBOMTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE4");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE4);
				objEBOMTBM_USECURITY_CODE5.NEW_LINE = true;
				objEBOMTBM_USECURITY_CODE5.Name = "Txt_EBOMTBM_USECURITY_CODE5";
				objEBOMTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE5");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE5);
				objEBOMTBM_USECURITY_CODE6.Name = "Txt_EBOMTBM_USECURITY_CODE6";
				objEBOMTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_CODE6");
				oXForm.AuthObject(objEBOMTBM_USECURITY_CODE6);
				objEBOMTBM_USECURITY_RIGHT.NEW_LINE = true;
				objEBOMTBM_USECURITY_RIGHT.Name = "Txt_EBOMTBM_USECURITY_RIGHT";
				objEBOMTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE,"lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objEBOMTBM_USECURITY_RIGHT);
				objEBOMTBM_USTAGE_CODE.NEW_LINE = false;
				objEBOMTBM_USTAGE_CODE.Name = "Txt_EBOMTBM_USTAGE_CODE";
				objEBOMTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_USTAGE_CODE");
				oXForm.AuthObject(objEBOMTBM_USTAGE_CODE);
				objEBOMTBM_UZADD_DATE.NEW_LINE = true;
				objEBOMTBM_UZADD_DATE.Name = "Txt_EBOMTBM_UZADD_DATE";
				objEBOMTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_DATE");
				oXForm.AuthObject(objEBOMTBM_UZADD_DATE);
				objEBOMTBM_UZADD_USER.Name = "Txt_EBOMTBM_UZADD_USER";
				objEBOMTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZADD_USER");
				oXForm.AuthObject(objEBOMTBM_UZADD_USER);
				objEBOMTBM_UZCHG_DATE.NEW_LINE = true;
				objEBOMTBM_UZCHG_DATE.Name = "Txt_EBOMTBM_UZCHG_DATE";
				objEBOMTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_DATE");
				oXForm.AuthObject(objEBOMTBM_UZCHG_DATE);
				objEBOMTBM_UZCHG_USER.Name = "Txt_EBOMTBM_UZCHG_USER";
				objEBOMTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE,"lbl_UZCHG_USER");
				oXForm.AuthObject(objEBOMTBM_UZCHG_USER);
			}
			// The hidden directory field and the UID caption below are registered whether or not
			// the permission check passed.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			objEBOMTBM_XUID_CODE.NEW_LINE = true;
			objEBOMTBM_XUID_CODE.Name = "Txt_EBOMTBM_XUID_CODE";
			objEBOMTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// The caption always shows this screen's UID, regardless of the entity.
			objEBOMTBM_XUID_CODE.Text = "UID02161A";
			oXForm.AuthObject(objEBOMTBM_XUID_CODE);
			_Captions.Caption(UID_CODE,"lbl_XUID_CODE");
			// Dependencies are processed after every field is on the form and then added to it.
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			// The form is added to the window before the grid panel, and after the lookup.
			oWindow.AddWebForm(oXForm);
			// Grid setup: 15 rows per page in VIEW status. The panel's own OnInit runs before
			// WxfLook_Up is set.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02161A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			_WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was set just above, so the grid is added to the window here.
			if (_WebCellsPanel.USQL_CODE != "") {
			oWindow.AddWxfPanel(_WebCellsPanel);
			}
			// The window is initialised last, after its panels, lookup, form and grid are all
			// attached.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
		}
		/// <summary>
		/// Builds the toolbar, syncs view status and stage, filters and processes the grid, and
		/// writes the page. Entity, ZZLookup and ZZWebOption should be set before this call.
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter){
				// The panel's view_status comes from the grid panel, and its stage from the view
				// stage read in OnInit.
				objWebPanels.setValue("UID02161A", "view_status", _WebCellsPanel.VIEW_STATUS);
				objWebPanels["UID02161A", "stage"] = ZZVIEW_STAGEU_CODE;
				// The toolbar is built for the entity's DATA_STATUS_CODE. Its XWebBTNS is the
				// button set this block adds to the window.
				dbToolbar _dbToolbar = new dbToolbar();
				_dbToolbar.BTNS_CODE = "B_BASIC;";
				_dbToolbar.UID_CODE = UID_CODE;
				_dbToolbar.Trans = Trans;
				_dbToolbar.DATA_STATUS_CODE = _UID02161AEntity.DATA_STATUS_CODE;
				_dbToolbar.Process();
				objWebBTNS = _dbToolbar.XWebBTNS;
				ZZBTNS objZZBTN1 = new ZZBTNS();
				objZZBTN1.BTNS_CODE = "UID02161A_FUNS;Basic_VFS";
				objZZBTN1.UID_CODE = UID_CODE;
				objZZBTN1.BTN_CLASS_CODE = "FUNS";
				objZZBTN1.Trans = Trans;
				objZZBTN1.DATA_STATUS_CODE = _UID02161AEntity.DATA_STATUS_CODE;
				objZZBTN1.Process();
				if (objZZBTN1.BTNS != null) {
				}
				ZZBTNS objZZBTN2 = new ZZBTNS();
				objZZBTN2.BTNS_CODE = "ADVANCE;UID02161A";
				objZZBTN2.UID_CODE = UID_CODE;
				objZZBTN2.BTN_CLASS_CODE = "PRINT";
				objZZBTN2.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
				objZZBTN2.Trans = Trans;
				objZZBTN2.DATA_STATUS_CODE = _UID02161AEntity.DATA_STATUS_CODE;
				objZZBTN2.Process();
				if (objZZBTN2.BTNS != null) {
				}
				oWindow.AddToolBar(objWebBTNS);
			// The stage caption shows the current view stage, which is also written back to the
			// status store so the next OnInit reads it.
			objEBOMTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// Points the grid at the entity's PK_DATA, so the entity must be loaded before Render.
			_WebCellsPanel.Pointer_Value = _UID02161AEntity.PK_DATA;
			if (_WebCellsPanel.USQL_CODE != "") {
			// A filter is applied only when both the option and the lookup text are non-empty.
			// _Columns starts with a separator, giving ";EBOMTBM.ASSM_NO;…;EBOMTBM.BOM_RMKS".
			if(_WebOption.Text != "" && _WebLookup.Text != ""){
				string _Columns = "";
				_Columns += ";EBOMTBM.ASSM_NO";
				_Columns += ";EBOMTBM.ITEM_NO";
				_Columns += ";EBOMTBM.UOM_ENG";
				_Columns += ";EBOMTBM.BOM_REFX";
				_Columns += ";EBOMTBM.BOM_LOCX";
				_Columns += ";EBOMTBM.BOM_RMKS";
				ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
				// Three cases: an option containing ";" is passed as its own any-column list;
				// exactly "ZZLOOKUP_ANY_COLUMN" searches the six columns in _Columns; any other
				// value filters one column. For example, option "EBOMTBM.ITEM_NO" with lookup "A1"
				// gives AddXWhereClause("", "EBOMTBM.ITEM_NO", "A1").
				if(_WebOption.Text.IndexOf(";") >= 0){
				_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
				}else if(_WebOption.Text == "ZZLOOKUP_ANY_COLUMN"){
					_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _Columns, _WebLookup.Text);
				}else{
				_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
				}
			}
			}
			// The grid is processed after the where clause is added, so the filter takes effect on
			// this render.
			_WebCellsPanel.Process();
			// The window receives the updated status store, the UID, Trans and the exception list
			// just before rendering.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02161A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}
		/// <summary>
		/// Replacing the entity changes the record that setValue, getValue and Render's grid
		/// pointer use.
		/// </summary>
		public UID02161AE Entity {
			get{ return _UID02161AEntity; }
			set{ _UID02161AEntity = value; }
		}
		/// <summary>
		/// Lookup search text, read by Render as the filter value.
		/// </summary>
		public string ZZLookup {
			get{ return _WebLookup.Text; }
			set{ _WebLookup.Text = value; }
		}
		/// <summary>
		/// Chosen search option, read by Render to pick the column or the any-column mode.
		/// </summary>
		public string ZZWebOption {
			get{ return _WebOption.Text; }
			set{ _WebOption.Text = value; }
		}
		/// <summary>
		/// Before OnInit this returns the initial panel set; afterwards it returns dbTab's panels.
		/// </summary>
		public WebPanels ZZPanels{
			get{ return objWebPanels; }
			set{ objWebPanels = value; }
		}
		/// <summary>
		/// Overwritten by OnInit with ZZGeneral.DbName().
		/// </summary>
		public string DbName {
			set{ _DbName = value; }
			get{ return _DbName; }
		}
		public string ZZLiveBlock {
			get{ return _ZZLiveBlock; }
			set{ _ZZLiveBlock = value; }
		}
		/// <summary>
		/// Filled from the live block in OnInit and used there for the SECURITY_CODE access check.
		/// </summary>
		public string ZZLOGON_ID {
			get{ return _ZZLOGON_ID; }
			set{ _ZZLOGON_ID = value; }
		}
		public string ZZEventOpts {
			get{ return _ZZEventOpts; }
			set{ _ZZEventOpts = value; }
		}
		/// <summary>
		/// Read from the status store in OnInit and written back to it in Render.
		/// </summary>
		public string ZZVIEW_STATUS_CODE {
			get{ return _ZZVIEW_STATUS_CODE; }
			set{ _ZZVIEW_STATUS_CODE = value; }
		}
		public string ZZVIEW_STAGEU_CODE {
			get{ return _ZZVIEW_STAGEU_CODE; }
			set{ _ZZVIEW_STAGEU_CODE = value; }
		}
		public string ZZEventStatus {
			get{ return _ZZEventStatus; }
			set{ _ZZEventStatus = value; }
		}
		public string ZZEventStage {
			get{ return _ZZEventStage; }
			set{ _ZZEventStage = value; }
		}
		public string ZZEventArgs {
			get{ return _ZZEventArgs; }
			set{ _ZZEventArgs = value; }
		}
		public string LOGON_LANG {
			get{ return _LOGON_LANG; }
			set{ _LOGON_LANG = value; }
		}
		/// <summary>
		/// Only stored and returned; no other code here reads it.
		/// </summary>
		public string ATVT_CODE {
			get{ return _ATVT_CODE; }
			set{ _ATVT_CODE = value; }
		}
		/// <summary>
		/// Only stored and returned. The toolbar uses the entity's DATA_STATUS_CODE, not this one.
		/// </summary>
		public string DATA_STATUS_CODE {
			get{ return _DATA_STATUS_CODE; }
			set{ _DATA_STATUS_CODE = value; }
		}
	} //-----------------  End Of Screen/Wxf Class UID02161AV  -----------------
} // End Of namespace Ixlelin.UserPanel
