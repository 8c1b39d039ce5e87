/*
 * Runs one web request for the UID02161A panel. OnInit lets the view (UID02161AV) read the HTTP
 * context, then hands its database name, event args, status and logon id to the base action and
 * the model (UID02161AM). Process depends on those values: it opens a writable StreamContext
 * transaction, shares it with the model, initializes the model, and calls base.Process. Each On
 * handler passes the view's entity to a model method, commits only when the returned entity has no
 * exceptions, and always copies those exceptions back to the view. Any exception escaping Process
 * is logged and rolled back, and the transaction is closed in finally. Render lets the view
 * collect its values and write the HTML.
 */
using System;
using System.Web.Mail;
using System.Reflection;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data.Linq;

using Dot.StreamObject;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	public class UID02161AUI : Ixlelin.Framework.Business.BaseAction
	{
		/// <summary>
		/// Tag passed as the first argument to every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02161AC";
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// One instance is shared by OnRetrieve and OnUserDef. Fields set by one call stay set on
		/// this object for the next.
		/// </summary>
		private XEventArgs                _XEventArgs  = new XEventArgs();
		private UID02161AM                _UID02161AM  = new UID02161AM();

		private WebLookup             objWebLookup  = new WebLookup();
		private WebOption             objWebOption  = new WebOption();
		/// <summary>
		/// Used only by the ACTIVETAB branch, where its VIEW_STATUS is restored from the panel
		/// store.
		/// </summary>
		private WebCellsPanel         oWebWxfPanel = new WebCellsPanel();    //設定
		
		private ZZCaptions           _Captions    = new ZZCaptions();
		private UID02161AV           _UID02161AV  = new UID02161AV();
		
		/*===============================================================================
		 *
		 *	方法實作(IEntityAction)
		 *
		 *=============================================================================*/
		//讀取
		public override void OnRetrieve(String cDefined_Code)
		{
			_XEventArgs.UDEF_CODE = cDefined_Code;
			// This is the view's current entity. PICKUP and ACTIVETAB overwrite its keys in place
			// before it is handed to Retrieves as the criteria.
			UID02161AE oUID02161AE = _UID02161AV.Entity;
			
			// LOOKUP chooses which column or columns the search text ZZLookup is matched against.
			// It saves the text and the column choice in ZZPanels under "UID02161A", which is
			// where ACTIVETAB reads them back.
			if(cDefined_Code == "LOOKUP") {
				//使用者依據UI需求自行整理
				//整理查詢結果
				if(_UID02161AV.ZZWebOption != "") {
					// A specific column name from the option list is passed through unchanged and
					// is also what gets stored.
					if(_UID02161AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN") {
						_XEventArgs.Data["LOOKUP_DATA"]        = _UID02161AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02161AV.ZZWebOption;
						
						_UID02161AV.ZZPanels["UID02161A", "lookup"] = _UID02161AV.ZZLookup;
						_UID02161AV.ZZPanels["UID02161A", "column"] = _UID02161AV.ZZWebOption;
					}
					else {
						//開窗欄位擴大需求:增加BOM相關欄位
						String cLOOKUP_COLUMN_NAME = "";
						
						// Builds a ';'-prefixed list, giving
						// ";EBOMTBM.ASSM_NO;EBOMTBM.ITEM_NO;EBOMTBM.UOM_ENG;EBOMTBM.BOM_REFX;EBOMTBM.BOM_LOCX;EBOMTBM.BOM_RMKS".
						// The panel store keeps the marker "ZZLOOKUP_ANY_COLUMN" rather than this
						// list, so a later restore reselects any-column mode.
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.ASSM_NO";
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.ITEM_NO";
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.UOM_ENG";
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.BOM_REFX";
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.BOM_LOCX";
						cLOOKUP_COLUMN_NAME += ";EBOMTBM.BOM_RMKS";
						
						_XEventArgs.Data["LOOKUP_DATA"]        = _UID02161AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cLOOKUP_COLUMN_NAME;
						
						_UID02161AV.ZZPanels["UID02161A", "lookup"] = _UID02161AV.ZZLookup;
						_UID02161AV.ZZPanels["UID02161A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else {
					// With no option chosen, the search runs against ASSM_NO, while the stored
					// column stays empty.
					_XEventArgs.Data["LOOKUP_DATA"]        = _UID02161AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ASSM_NO";
					
					_UID02161AV.ZZPanels["UID02161A", "lookup"] = _UID02161AV.ZZLookup;
					_UID02161AV.ZZPanels["UID02161A", "column"] = _UID02161AV.ZZWebOption;
				}
			}
			else if(cDefined_Code == "PICKUP") {
				//整理查詢結果
				Spliter objPKDecoder = new Spliter(_UID02161AV.ZZEventOpts);
				objPKDecoder.Separator  = '|';
				objPKDecoder.Separatorb = '=';
				objPKDecoder.DecodeBase64 = true;
				objPKDecoder.Split();

				oUID02161AE.ASSM_NO = objPKDecoder["ASSM_NO"];
				oUID02161AE.ITEM_NO = objPKDecoder["ITEM_NO"];
			}
			else if(cDefined_Code == "ACTIVETAB") {
				//取得作業主檔
				_UID02161AV.ZZLookup          = _UID02161AV.ZZPanels["UID02161A", "lookup"];
				_UID02161AV.ZZWebOption       = _UID02161AV.ZZPanels["UID02161A", "column"];
				_UID02161AV.ZZEventStage      = _UID02161AV.ZZPanels["UID02161A", "stage"];
				oWebWxfPanel.VIEW_STATUS      = _UID02161AV.ZZPanels.getVContexts("UID02161A", "view_status");
				oUID02161AE.ASSM_NO           = _UID02161AV.ZZPanels["UID02161A", "XASSM_NO"];
				oUID02161AE.ITEM_NO           = _UID02161AV.ZZPanels["UID02161A", "XITEM_NO"];				
			}
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// Every event code, including NEXT from OnDelete, ends up here with the shared args
			// and the possibly modified entity.
			UID02161AE oEntity = _UID02161AM.Retrieves(_XEventArgs, oUID02161AE);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oEntity.DATA_STATUS_CODE);
			foreach (LogisticException objEx in oEntity.Exceptions) {
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEx.Name + " - " + objEx.Logistic + " - " + objEx.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oEntity.Exceptions.Count);
			
			ZZTrace.Debug(ZFILE_NAME, oEntity.ASSM_NO);
			ZZTrace.Debug(ZFILE_NAME, oEntity.ITEM_NO);
				
			// In both branches the view takes the new entity, status and stage only when the
			// result is "Verified". Otherwise the view keeps its previous entity.
			if(cDefined_Code == "LOOKUP") {
				if(oEntity.DATA_STATUS_CODE == "Verified") {
					_UID02161AV.Entity            = oEntity;
					_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
					_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
				}
			}
			else {
				if(oEntity.DATA_STATUS_CODE == "Verified") {
					_UID02161AV.Entity              = oEntity;
					_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
					_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
				}
			}
			
			// Exceptions are assigned last and unconditionally, so the view shows this call's
			// errors even when its entity was left unchanged.
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		//預設
		public override void OnDefault()
		{
			UID02161AE oEntity = _UID02161AM.Default(_UID02161AV.Entity);
			
			if(oEntity.Exceptions.Count == 0) {
				// Commit happens before the view is updated. When the model reports exceptions
				// there is no commit, and Process later closes the transaction with the view still
				// holding its old entity.
				base.Trans.Commit();
				
				_UID02161AV.Entity              = oEntity;
				_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
				_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
			}
			
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		//異動
		public override void OnUpdate()
		{
			// Update follows the same pattern as AddNew and OnDefault: call the model, commit only
			// on zero exceptions, then replace the view's entity, status and stage.
			UID02161AE oEntity = _UID02161AM.Update(_UID02161AV.Entity);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oEntity.DATA_STATUS_CODE);
			foreach (LogisticException objEx in oEntity.Exceptions) {
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEx.Name + " - " + objEx.Logistic + " - " + objEx.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oEntity.Exceptions.Count);
			
			if(oEntity.Exceptions.Count == 0) {
				base.Trans.Commit();
				
				_UID02161AV.Entity              = oEntity;
				_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
				_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
			}
			
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		//新增
		public override void OnAddNew()
		{
			UID02161AE oEntity = _UID02161AM.AddNew(_UID02161AV.Entity);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + oEntity.DATA_STATUS_CODE);
			foreach (LogisticException objEx in oEntity.Exceptions) {
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEx.Name + " - " + objEx.Logistic + " - " + objEx.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + oEntity.Exceptions.Count);
			
			if(oEntity.Exceptions.Count == 0) {
				base.Trans.Commit();
				
				_UID02161AV.Entity              = oEntity;
				_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
				_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
			}
			
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		//刪除
		public override void OnDelete()
		{
			UID02161AE oEntity = _UID02161AM.Delete(_UID02161AV.Entity);
			if(oEntity.Exceptions.Count == 0) {
				base.Trans.Commit();
				
			    // After the delete commits, OnRetrieve("NEXT") runs with the deleted entity's keys
			    // still in the view. NEXT matches none of the special branches, so those keys go
			    // to Retrieves unchanged. OnRetrieve sets the view's exceptions to the retrieve's,
			    // and the line after this block overwrites them with the delete's empty list.
			    OnRetrieve("NEXT");
				_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
				_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
			}
			
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		//自定義
		public override void OnUserDef(String cAction_Code, String cDefined_Code)
		{
			// These four fields are written onto the shared args before UserDefine reads them.
			// STATUS_CODE comes from the view's current status code. On success the view is
			// updated and the codes traced, but no Commit call is made here.
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events    = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02161AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender    = "UID02161A";
			UID02161AE oEntity = _UID02161AM.UserDefine(_XEventArgs, _UID02161AV.Entity);
			
			if(oEntity.Exceptions.Count == 0) {
				_UID02161AV.Entity              = oEntity;
				_UID02161AV.ZZVIEW_STATUS_CODE  = _UID02161AV.ZZEventStatus;
				_UID02161AV.ZZVIEW_STAGEU_CODE = _UID02161AV.ZZEventStage;
				
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			
			_UID02161AV.Exceptions = oEntity.Exceptions;
		}
		
		/*===============================================================================
		 *
		 *	處理流程
		 *
		 *=============================================================================*/
		/// <summary>
		/// Process
		/// </summary>
		public override void Process()
		{
			try {
				/*-------------------------------------------------------------------------------------------
				 * 初始化 : 啟始交易, 檢查物件的主檔和子檔
				 *-------------------------------------------------------------------------------------------*/
				base.Trans           = new StreamContext(base.DbName);
				// The writable transaction is given to the model before Initialize, and the
				// model's ZZLiveBlock is set from the view, so both are in place when Initialize
				// and base.Process run.
				base.Trans.Writeable = true;
				_UID02161AM.Trans      = base.Trans;
				_UID02161AM.ZZLiveBlock = _UID02161AV.ZZLiveBlock;	//增加預約機制
				_UID02161AM.Initialize();
				
				base.Process();
				
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException objEx) {
				// Only LogisticException is added to the view's exceptions for display. Other
				// exceptions are logged and rolled back but are not shown to the user.
				_UID02161AV.Exceptions.Add(objEx);
				
				/*---------------------------------------
				 * Log 錯誤資訊
				 *-------------------------------------*/
				ZZTrace.Error(ZFILE_NAME, objEx);
				
				/*---------------------------------------
				 * 交易取消 : 取消交易
				 *-------------------------------------*/
				try 
				{ 
					// The rollback has its own try, so a failing rollback is logged instead of
					// escaping the catch block, and finally still closes the transaction.
					base.Trans.RollBack();
				} 
				catch (Exception objEx1) 
				{
					ZZTrace.Error(ZFILE_NAME, objEx1);
				}
			}
			catch (Exception objEx) {
				/*---------------------------------------
				 * Log 錯誤資訊
				 *-------------------------------------*/
				ZZTrace.Error(ZFILE_NAME, objEx);
				
				/*---------------------------------------
				 * 交易取消 : 取消交易
				 *-------------------------------------*/
				try { base.Trans.RollBack(); } catch (Exception) {}
			}
			finally {
				/*---------------------------------------
				 * 離開系元 : 關閉 Assembly and ADO.NET's Connection/Command...
				 *-------------------------------------*/
				base.Trans.Close();
					
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}
		
		/// <summary>
		/// OnInit
		/// </summary>
		/// <param name="objHttpContext"></param>
		public override void OnInit(HttpContext objHttpContext)
		{
			// The view's OnInit must run first, because every value copied below is read from the
			// view.
			_UID02161AV.OnInit(objHttpContext);

			//BasicAction, 初始化相關欄位
			base.DbName          = _UID02161AV.DbName;
			base.ZZEventArgs     = _UID02161AV.ZZEventArgs;
			base.ZZVIEW_STATUS_CODE = _UID02161AV.ZZVIEW_STATUS_CODE;
			// The model receives the logon id here. Process later gives it the transaction and
			// ZZLiveBlock.
			_UID02161AM.ZZLOGON_ID  = _UID02161AV.ZZLOGON_ID;
			
			//設定 UID02161AV 相關欄位
			_UID02161AV.setValue();
		}
		
		/// <summary>
		/// Render
		/// </summary>
		/// <param name="objTextWriter"></param>
		public override void Render(HtmlTextWriter objTextWriter)
		{
			//取得相關欄位
			_UID02161AV.getValue();

			//渲染
			_UID02161AV.Render(objTextWriter);
        }
	}
}
