/*
 * Builds and renders one web screen over a record with a short code and a name, plus a paged grid
 * of such records that can be filtered with a quick lookup. OnInit must run first: it reads
 * request status, opens the shared StreamContext, resolves logon id and language from the live
 * block, then attaches tabs, the lookup, the form fields, dependency rules and the grid to one
 * Window. setValue moves posted box text into the entity, getValue moves entity values back into
 * the controls, and Render builds the toolbar, applies the lookup filter to the grid, saves view
 * status and renders the window.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Data.SqlClient;
using System.Collections.Generic;

using Dot.StreamObject;
using Dot.StreamObject.Interface;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
	public class UID02139AV
	{
		/// <summary>
		/// Used as the source tag for every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME = "UID02139AV";
		/// <summary>
		/// Handed to the grid panel as its edition value in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		
		/// <summary>
		/// Created in OnInit; the fixed fields, the field-definition fields and the caption fields
		/// are all added to this form before it is attached to the window.
		/// </summary>
		private XForm oXForm;

		/// <summary>
		/// Opened in OnInit from DbName and shared by the converter, captions, tabs, lookup,
		/// toolbar builders, grid and window; it stays null until OnInit runs, so Render depends on
		/// OnInit having been called.
		/// </summary>
		private StreamContext Trans;

		/// <summary>
		/// OnInit replaces this instance with the panels built by dbTab, so values written into it
		/// before OnInit are lost.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels(); 

		private XEventArgs objXEventArgs = new XEventArgs();

		/// <summary>
		/// Queried in OnInit to decide whether the security and audit captions are put on the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission  = new ZZDocsPermission();

		/// <summary>
		/// Per-request status store loaded from the HttpContext in OnInit; Render writes the view
		/// status and stage back into it and passes it to the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();

		/// <summary>
		/// Its Text is the quick-lookup search value that Render turns into a grid filter.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();

		/// <summary>
		/// Chooser listing which column the quick lookup searches; its keys are table.column names.
		/// </summary>
		private WebOption _WebOption = new WebOption();

		private Window  oWindow = new  Window();

		private WebBTNS objWebBTNS = new WebBTNS();

		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		/// <summary>
		/// The six security code captions and the audit captions below are filled in getValue, but
		/// join the form only when the access check in OnInit succeeds.
		/// </summary>
		private WebCaption objLCBANKM_USECURITY_CODE1 = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_CODE2 = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_CODE3 = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_CODE4 = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_CODE5 = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_CODE6 = new WebCaption();

		private WebCaption objLCBANKM_UZADD_DATE = new WebCaption();

		private WebCaption objLCBANKM_UZADD_USER = new WebCaption();

		private WebCaption objLCBANKM_UZCHG_DATE = new WebCaption();

		private WebCaption objLCBANKM_UZCHG_USER = new WebCaption();

		private WebCaption objLCBANKM_USECURITY_RIGHT = new WebCaption();

		private WebCaption objLCBANKM_USTAGE_CODE = new WebCaption();

		private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();

		private WebCaption objLCBANKM_XUID_CODE = new WebCaption();

		/// <summary>
		/// Collects every component built from a field-definition row in OnInit; each one is also
		/// added to the form.
		/// </summary>
		private List<AComponent> _ZZCDFElect = new List<AComponent>();

		/// <summary>
		/// Handed to the window in Render.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();

		private string _ATVT_CODE = "";

		private string UID_CODE = "UID02139A";

		private string _DbName = "";

		/// <summary>
		/// Starts as "NONE"; Render passes the entity's DATA_STATUS_CODE to the toolbars, not this
		/// field.
		/// </summary>
		private string _DATA_STATUS_CODE = "NONE";

		private string _LOGON_LANG = "";

		private string _ZZLiveBlock = "";

		private string _ZZEventOpts = "";

		private string _ZZVIEW_STATUS_CODE = "";

		private string _ZZVIEW_STAGEU_CODE = "";

		private string _ZZEventStatus = "";

		private string _ZZEventStage = "";

		private string _ZZEventArgs = "";

		private string _ZZLOGON_ID = "";

		private XConvert _Convert = new XConvert();

		private ZZCaptions _Captions = new ZZCaptions();

		/// <summary>
		/// Carries field values between the controls and the caller: setValue fills it from the
		/// boxes, getValue copies it back.
		/// </summary>
		private UID02139AE _UID02139AEntity = new UID02139AE(); 

		private WebTextBox objLCBANKM_LCBK_CODE = new WebTextBox();

		private WebTextBox objLCBANKM_LCBK_NAME01 = new WebTextBox();

		public UID02139AV()
		{
		}

		/// <summary>
		/// On the first request (IsPostBack empty) a non-empty lnk_LCBANKM_LCBK_CODE request value
		/// replaces the code typed in the box, so a link can preselect a record; e.g. a first
		/// request with that value "B01" sets LCBK_CODE to "B01" even if the box is empty. On
		/// postback the box text is kept.
		/// </summary>
		public void setValue()
		{
			_UID02139AEntity.LCBK_CODE = _Convert.ToString(objLCBANKM_LCBK_CODE.Text);
			if (_STATUS_DATA["IsPostBack"] == "") {
				if (ZZGeneral.XRequest("lnk_LCBANKM_LCBK_CODE") != "") {
					_UID02139AEntity.LCBK_CODE = ZZGeneral.XRequest("lnk_LCBANKM_LCBK_CODE");
				}
			}
			_UID02139AEntity.LCBK_NAME01 = _Convert.ToString(objLCBANKM_LCBK_NAME01.Text);
		}

		/// <summary>
		/// The code goes both into the panel store under key "XLCBK_CODE" of panel "UID02139A" and
		/// into the box; call this after OnInit, since OnInit swaps in a new panel store. Audit and
		/// security captions are set even when they were not added to the form.
		/// </summary>
		public void getValue()
		{
			objWebPanels["UID02139A", "XLCBK_CODE"] = _Convert.ToString(_UID02139AEntity.LCBK_CODE);
			objLCBANKM_LCBK_CODE.Text = _Convert.ToString(_UID02139AEntity.LCBK_CODE);
			objLCBANKM_LCBK_NAME01.Text = _Convert.ToString(_UID02139AEntity.LCBK_NAME01);
			objLCBANKM_USECURITY_CODE1.Text = _UID02139AEntity.USECURITY_CODE1;
			objLCBANKM_USECURITY_CODE2.Text = _UID02139AEntity.USECURITY_CODE2;
			objLCBANKM_USECURITY_CODE3.Text = _UID02139AEntity.USECURITY_CODE3;
			objLCBANKM_USECURITY_CODE4.Text = _UID02139AEntity.USECURITY_CODE4;
			objLCBANKM_USECURITY_CODE5.Text = _UID02139AEntity.USECURITY_CODE5;
			objLCBANKM_USECURITY_CODE6.Text = _UID02139AEntity.USECURITY_CODE6;
			objLCBANKM_USECURITY_RIGHT.Text = _UID02139AEntity.USECURITY_RIGHT.ToString();
			objLCBANKM_UZADD_DATE.Text = _UID02139AEntity.UZADD_DATE;
			objLCBANKM_UZADD_USER.Text = _UID02139AEntity.UZADD_USER;
			objLCBANKM_UZCHG_DATE.Text = _UID02139AEntity.UZCHG_DATE;
			objLCBANKM_UZCHG_USER.Text = _UID02139AEntity.UZCHG_USER;
		}

		public void OnInit(HttpContext objHttpContext)
		{
			// 
			// Enviroment Settings
			// 
			UID_CODE = "UID02139A";
			
			// Resolved first because the StreamContext, live management and grid all read DbName.
			DbName  = ZZGeneral.DbName();

			// 
			// Configuration
			// 
			_STATUS_DATA.OnInit(objHttpContext);
			// The screen code and query code are stored in the status store before the status
			// values are copied into properties below.
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02139A";
			ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];
			LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			ZZEventStage = _STATUS_DATA["ZZEventStage"];
			ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			// These two values are the ones Render writes back, so a later request that shares
			// this status store reads the view status and stage saved last time.
			ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// 
			// Open Data Base
			// 
			Trans = new StreamContext( DbName );
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			XLiveManagement objLiveManagement = XLiveManagement.getInstance();
			objLiveManagement.DbName = DbName;
			// The logon id comes from the live block named by ZZLiveBlock and is used later for
			// the security access check.
			ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue( "LOGON_ID");

			// Language falls back to the live block value only when the status store supplied
			// none.
			if ( LOGON_LANG == "" ) {
				LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue( "LOGON_LANG");
			}

			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;

			// 
			// Function Captions
			// 
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;

			// 
			// TAB Webpanel
			// 
			dbTab objdbTab = new dbTab();
			objdbTab.UID_CODE = UID_CODE;
			objdbTab.Trans = Trans;
			objdbTab.Create();
			objWebPanels = objdbTab.Panels;
			oWindow.AddPanels(objWebPanels);

			// 
			// On Init
			// 
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;
			ZZSetting objZZSetting = new ZZSetting();
			objZZSetting.Trans = Trans;

			// 
			// Captions
			// 
			_Captions.LoadCaption();
			// 
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			// The any-column choice is offered only when getBoolean returns true for that setting;
			// Render treats this key as a search across the fixed column list.
			bool ZZLOOKUP_ANY_COLUMN = objZZSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (ZZLOOKUP_ANY_COLUMN) {
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption( UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
			}
			_WebOption.Add("LCBANKM.LCBK_CODE", _Captions.Caption( UID_CODE, "lbl_LCBK_CODE"));
			_WebOption.Add("LCBANKM.LCBK_NAME01", _Captions.Caption( UID_CODE, "lbl_LCBK_NAME01"));
			// 
			_WebLookup.UGET_CODE = "QDD02139A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);
			// 
			// Get Data Object From Stream Element
			// 


			XOption objXOption = new XOption();
			objXOption.UID_CODE = UID_CODE;
			objXOption.Trans = Trans;

			// Processed only after every field has been added to the form.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;



			// 
			// CDF Element
			// 
			ZZCDF objCDF = new ZZCDF();
			objCDF.UID_CODE = UID_CODE;
			objCDF.Trans = Trans;

			// 
			// Prepare Data
			// 
			oXForm = new XForm();
			oXForm.UID_CODE = UID_CODE;
			oXForm.DbName = DbName;
			// The code box holds up to 8 characters, is required and is editable only in ADDNEW
			// status, so an existing record's code cannot be edited; the name box below allows
			// both ADDNEW and UPDATE.
			objLCBANKM_LCBK_CODE.Name = "Txt_LCBANKM_LCBK_CODE";
			objLCBANKM_LCBK_CODE.OnBlurEvents = "";
			objLCBANKM_LCBK_CODE.Length = 8;
			objLCBANKM_LCBK_CODE.Height = 0;
			objLCBANKM_LCBK_CODE.Decimal_Point = 0;
			objLCBANKM_LCBK_CODE.STATUS_CODE = "ADDNEW";
			objLCBANKM_LCBK_CODE.Compulsory = true;
			objLCBANKM_LCBK_CODE.Caption = _Captions.Caption( UID_CODE, "lbl_LCBK_CODE");
			objLCBANKM_LCBK_CODE.COLSPAN = 1;
			objLCBANKM_LCBK_CODE.ROWSPAN = 1;
			// Index sets field order: code 102000, hidden box 102002, name 103000, while
			// definition fields use their ORDINAL values.
			objLCBANKM_LCBK_CODE.Index = 102000;
			objLCBANKM_LCBK_CODE.NEW_LINE = true;
			objLCBANKM_LCBK_CODE.NEW_CELL = true;
			objLCBANKM_LCBK_CODE.LINE_REVEAL = false;
			oXForm.AddObject(objLCBANKM_LCBK_CODE);
			objLCBANKM_LCBK_NAME01.Name = "Txt_LCBANKM_LCBK_NAME01";
			objLCBANKM_LCBK_NAME01.OnBlurEvents = "";
			objLCBANKM_LCBK_NAME01.Length = 40;
			objLCBANKM_LCBK_NAME01.Height = 0;
			objLCBANKM_LCBK_NAME01.Decimal_Point = 0;
			objLCBANKM_LCBK_NAME01.STATUS_CODE = "ADDNEW,UPDATE";
			objLCBANKM_LCBK_NAME01.Compulsory = true;
			objLCBANKM_LCBK_NAME01.Caption = _Captions.Caption( UID_CODE, "lbl_LCBK_NAME01");
			objLCBANKM_LCBK_NAME01.COLSPAN = 1;
			objLCBANKM_LCBK_NAME01.ROWSPAN = 1;
			objLCBANKM_LCBK_NAME01.Index = 103000;
			objLCBANKM_LCBK_NAME01.NEW_LINE = true;
			objLCBANKM_LCBK_NAME01.NEW_CELL = true;
			objLCBANKM_LCBK_NAME01.LINE_REVEAL = false;
			oXForm.AddObject(objLCBANKM_LCBK_NAME01);
			// 
			objCDF.Process();
			foreach ( VContexts objContexts in objCDF.ZZCDFS ) {
				AComponent _Component;

				if (objContexts.getValue( "CDF_TP_CODE") == "D") {
					_Component = new WebDateBox();
				} else if (objContexts.getValue( "CDF_TP_CODE") == "L") {
					_Component = new WebCheckBox();
				} else if (objContexts.getValue( "CDF_TP_CODE") == "N") {
					_Component = new WebFloatBox();
				} else {
					_Component = new WebTextBox();
				}

				_Component.Name = "Txt_CDF_" + objContexts.getValue( "CDF_CODE");
				_Component.Length = objContexts.getInteger( "CDF_LENGTH");
				_Component.Height = 1;
				_Component.Decimal_Point = objContexts.getInteger( "DECIMAL_POINT");
				_Component.STATUS_CODE = objContexts.getValue( "STATUS_CODE");
				_Component.Compulsory = ! objContexts.getBoolean( "COLUMN_NULLABLE");
				// A LABEL_ID row is looked up in the caption table; otherwise the row's own
				// CDF_NAME01 is shown.
				if ( objContexts.getValue( "LABEL_ID") != "") {
					_Component.Caption = _Captions.Caption( UID_CODE, objContexts.getValue( "LABEL_ID"));
				} else {
					_Component.Caption = objContexts.getValue( "CDF_NAME01");
				}

				_Component.COLSPAN = 1;
				_Component.ROWSPAN = 1;
				_Component.Index = objContexts.getInteger( "ORDINAL");
				_Component.NEW_LINE = true;
				_Component.NEW_CELL = true;
				_Component.LINE_REVEAL = false;

				_ZZCDFElect.Add(_Component);
				oXForm.AddObject(_Component);
			}
			// 
			// Find Data
			// 
			if ( _DocsPermission.AccessRight( UID_CODE, ZZLOGON_ID, "SECURITY_CODE") == true ) {
				objLCBANKM_USECURITY_CODE1.NEW_LINE = true;
				objLCBANKM_USECURITY_CODE1.Name = "Txt_LCBANKM_USECURITY_CODE1";
				objLCBANKM_USECURITY_CODE1.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE1");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE1);
				objLCBANKM_USECURITY_CODE2.Name = "Txt_LCBANKM_USECURITY_CODE2";
				objLCBANKM_USECURITY_CODE2.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE2");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE2);
				objLCBANKM_USECURITY_CODE3.NEW_LINE = true;
				objLCBANKM_USECURITY_CODE3.Name = "Txt_LCBANKM_USECURITY_CODE3";
				objLCBANKM_USECURITY_CODE3.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE3");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE3);
				objLCBANKM_USECURITY_CODE4.Name = "Txt_LCBANKM_USECURITY_CODE4";
				objLCBANKM_USECURITY_CODE4.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE4");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE4);
				objLCBANKM_USECURITY_CODE5.NEW_LINE = true;
				objLCBANKM_USECURITY_CODE5.Name = "Txt_LCBANKM_USECURITY_CODE5";
				objLCBANKM_USECURITY_CODE5.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE5");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE5);
				objLCBANKM_USECURITY_CODE6.Name = "Txt_LCBANKM_USECURITY_CODE6";
				objLCBANKM_USECURITY_CODE6.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_CODE6");
				oXForm.AuthObject(objLCBANKM_USECURITY_CODE6);
				objLCBANKM_USECURITY_RIGHT.NEW_LINE = true;
				objLCBANKM_USECURITY_RIGHT.Name = "Txt_LCBANKM_USECURITY_RIGHT";
				objLCBANKM_USECURITY_RIGHT.Caption = _Captions.Caption( UID_CODE, "lbl_USECURITY_RIGHT");
				oXForm.AuthObject(objLCBANKM_USECURITY_RIGHT);
				// 
				objLCBANKM_USTAGE_CODE.NEW_LINE = false;
				objLCBANKM_USTAGE_CODE.Name = "Txt_LCBANKM_USTAGE_CODE";
				objLCBANKM_USTAGE_CODE.Caption = _Captions.Caption( UID_CODE, "lbl_USTAGE_CODE");
				oXForm.AuthObject(objLCBANKM_USTAGE_CODE);

				objLCBANKM_UZADD_DATE.NEW_LINE = true;
				objLCBANKM_UZADD_DATE.Name = "Txt_LCBANKM_UZADD_DATE";
				objLCBANKM_UZADD_DATE.Caption = _Captions.Caption( UID_CODE, "lbl_UZADD_DATE");
				oXForm.AuthObject(objLCBANKM_UZADD_DATE);
				objLCBANKM_UZADD_USER.Name = "Txt_LCBANKM_UZADD_USER";
				objLCBANKM_UZADD_USER.Caption = _Captions.Caption( UID_CODE, "lbl_UZADD_USER");
				oXForm.AuthObject(objLCBANKM_UZADD_USER);
				objLCBANKM_UZCHG_DATE.NEW_LINE = true;
				objLCBANKM_UZCHG_DATE.Name = "Txt_LCBANKM_UZCHG_DATE";
				objLCBANKM_UZCHG_DATE.Caption = _Captions.Caption( UID_CODE, "lbl_UZCHG_DATE");
				oXForm.AuthObject(objLCBANKM_UZCHG_DATE);
				objLCBANKM_UZCHG_USER.Name = "Txt_LCBANKM_UZCHG_USER";
				objLCBANKM_UZCHG_USER.Caption = _Captions.Caption( UID_CODE, "lbl_UZCHG_USER");
				oXForm.AuthObject(objLCBANKM_UZCHG_USER);
			}
			// The hidden box is always added, independent of the access check above.
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption( UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = 102002;
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			oXForm.AddObject(objDATA_VFS_UXDIR_CODE);
			// The screen code caption is always added and shows UID_CODE as its text.
			objLCBANKM_XUID_CODE.NEW_LINE = true;
			objLCBANKM_XUID_CODE.Name = "Txt_LCBANKM_XUID_CODE";
			objLCBANKM_XUID_CODE.Caption = _Captions.Caption( UID_CODE, "lbl_XUID_CODE");
			objLCBANKM_XUID_CODE.Text = UID_CODE;
			oXForm.AuthObject(objLCBANKM_XUID_CODE);
			objXDepend.Process();
			oXForm.AddXDepend(objXDepend.Depends);
			oWindow.AddWebForm(oXForm);
			// 
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02139A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			_WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);

			_WebCellsPanel.WxfLook_Up = true;

			//如果Query為無則不畫面表格
			if (_WebCellsPanel.USQL_CODE != "")
			{
				oWindow.AddWxfPanel( _WebCellsPanel );
			}
			
			// 
			// Inital Data
			// 
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
		}

		public void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{
			// The grid's view status and the current stage are written into the panel store for
			// the page.
			objWebPanels.setValue("UID02139A", "view_status", _WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02139A", "stage"] = ZZVIEW_STAGEU_CODE;

			// 
			// Read WebBTNS
			// 
			dbToolbar objdbToolbar = new dbToolbar();
			objdbToolbar.BTNS_CODE = "BASIC;";
			objdbToolbar.UID_CODE = UID_CODE;
			objdbToolbar.Trans = Trans;
			objdbToolbar.DATA_STATUS_CODE = _UID02139AEntity.DATA_STATUS_CODE;
			objdbToolbar.Process();
			objWebBTNS = objdbToolbar.XWebBTNS;
			ZZBTNS objFuncWebBTNS = new ZZBTNS();
			objFuncWebBTNS.BTNS_CODE = "UID02139A_FUNS;Basic_VFS";
			objFuncWebBTNS.UID_CODE = UID_CODE;
			objFuncWebBTNS.BTN_CLASS_CODE = "FUNS";
			objFuncWebBTNS.Trans = Trans;
			objFuncWebBTNS.DATA_STATUS_CODE = _UID02139AEntity.DATA_STATUS_CODE;
			objFuncWebBTNS.Process();
			if (objFuncWebBTNS.BTNS != null){
			}
			ZZBTNS objPrintWebBTNS = new ZZBTNS();
			objPrintWebBTNS.BTNS_CODE = "ADVANCE;UID02139A";
			objPrintWebBTNS.UID_CODE = UID_CODE;
			objPrintWebBTNS.BTN_CLASS_CODE = "PRINT";
			objPrintWebBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			objPrintWebBTNS.Trans = Trans;
			objPrintWebBTNS.DATA_STATUS_CODE = _UID02139AEntity.DATA_STATUS_CODE;
			objPrintWebBTNS.Process();
			if (objPrintWebBTNS.BTNS != null){
			}
			oWindow.AddToolBar(objWebBTNS);

			// Writing the view status and stage back into the status store is what lets OnInit of
			// a later request restore them.
			objLCBANKM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] =  ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] =  ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.Trans = Trans;
			_WebCellsPanel.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			_WebCellsPanel.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			_WebCellsPanel.ZZEventArgs = ZZEventArgs;
			// The grid's pointer is the entity's primary key data.
			_WebCellsPanel.Pointer_Value = _UID02139AEntity.PK_DATA;
			//如果Query為無則不畫面表格
			if (_WebCellsPanel.USQL_CODE != "")
			{
				// 
				// Set Quick
				// 
				if (_WebOption.Text != "" && _WebLookup.Text != "") {
					string _lookup_item = "";
					_lookup_item += ";LCBANKM.LCBK_CODE";
					_lookup_item += ";LCBANKM.LCBK_NAME01";
					ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
					if (_WebOption.Text.IndexOf(";") >= 0)
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
					}
					else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
					{
						_WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _lookup_item, _WebLookup.Text);
					}else
					{
						_WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
					}
				
				}
			}
			// The grid is processed after the filter is added, and the window is rendered last
			// with the updated status store and the exception list.
			_WebCellsPanel.Process();
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02139A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

		/// <summary>
		/// Replacing the entity changes what setValue fills, what getValue shows and which status
		/// and key Render uses.
		/// </summary>
		public UID02139AE Entity
		{
			get { return _UID02139AEntity; }
			set { _UID02139AEntity = value; }
		}

		/// <summary>
		/// Reads and writes the quick-lookup search text used in Render.
		/// </summary>
		public string ZZLookup
		{
			get { return _WebLookup.Text; }
			set { _WebLookup.Text = value; }
		}

		/// <summary>
		/// Reads and writes the chosen lookup column or column list used in Render.
		/// </summary>
		public string ZZWebOption
		{
			get { return _WebOption.Text; }
			set { _WebOption.Text = value; }
		}

		/// <summary>
		/// OnInit overwrites whatever panels were assigned here.
		/// </summary>
		public WebPanels ZZPanels
		{
			get { return objWebPanels; }
			set { objWebPanels = value; }
		}

		/// <summary>
		/// OnInit overwrites any value set before it.
		/// </summary>
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}

		/// <summary>
		/// OnInit overwrites this with the live block's LOGON_ID.
		/// </summary>
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}

		public string ZZEventOpts
		{
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}

		public string ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}

		public string ZZVIEW_STAGEU_CODE
		{
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}

		public string ZZEventStatus
		{
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}

		public string ZZEventStage
		{
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}

		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}

		public string LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}

		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value;}
		}

		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value;}
		}

	}
}
