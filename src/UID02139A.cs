/*
 * Drives a single-record edit screen over the LCBANKM table. UID02139AE holds one row's LCBK_CODE
 * and LCBK_NAME01 along with status, security and audit fields. UID02139AUI connects a model
 * object (UID02139AM) and a view object (UID02139AV) that share that entity. OnInit copies the
 * database name, event arguments and view status from the view. Process opens a writable
 * StreamContext, hands it to the model and runs base.Process. Each On* handler passes the view's
 * entity to the model and replaces the view entity only when the model reports success.
 */
using System;
using System.Collections.Generic;
using Dot.StreamObject;
using System.Data.SqlTypes;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using System.Diagnostics;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Row entity: only LCBK_CODE and LCBK_NAME01 carry AttributeMapping to LCBANKM, while the
	/// remaining fields are plain state. Every string field starts as "", so none is null unless a
	/// caller assigns null.
	/// </summary>
	public class UID02139AE : EntityObject
	{
 		[AttributeMapping(TableName="LCBANKM", ColumnName="LCBK_CODE")]
		public string LCBK_CODE
		{
			get
			{
				return this._LCBK_CODE;
			}
			set
			{
				this._LCBK_CODE = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="LCBK_NAME01")]
		public string LCBK_NAME01
		{
			get
			{
				return this._LCBK_NAME01;
			}
			set
			{
				this._LCBK_NAME01 = value;
			}
		}

		private string _LCBK_CODE = "";
		private string _LCBK_NAME01 = "";
		/// <summary>
		/// Public, mutable list that the handlers in UID02139AUI read. A count of zero is what they
		/// treat as success before committing or adopting the returned entity.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();

		// Instance Variables
		private string _DATA_ATVT_CODE = "";
		/// <summary>
		/// OnRetrieve adopts a retrieved entity only when this equals "Verified" exactly, so a
		/// model that leaves the initial value keeps the view on its previous entity.
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		private string _ATVT_CODE = "";
		private string _P_DATA = "";
		private Wxf _Wxf = new Wxf();

		private string _USECURITY_CODE1 = "";
		private string _USECURITY_CODE2 = "";
		private string _USECURITY_CODE3 = "";
		private string _USECURITY_CODE4 = "";
		private string _USECURITY_CODE5 = "";
		private string _USECURITY_CODE6 = "";
		private int _USECURITY_RIGHT = 50;

		private string _UZADD_DATE = "";
		private string _UZADD_USER = "";
		private string _UZCHG_DATE = "";
		private string _UZCHG_USER = "";

		// Construcs
		public UID02139AE() : base()
		{
		}

		// Properties

		public string DATA_STATUS_CODE
		{
			get
			{
				return _DATA_STATUS_CODE;
			}
			set
			{
				_DATA_STATUS_CODE = value;
			}
		}

		public string DATA_ATVT_CODE
		{
			get
			{
				return _DATA_ATVT_CODE;
			}
			set
			{
				_DATA_ATVT_CODE = value;
			}
		}


		public string ATVT_CODE
		{
			get
			{
				return _ATVT_CODE;
			}
			set
			{
				_ATVT_CODE = value;
			}
		}

		public string P_DATA
		{
			get
			{
				return _P_DATA;
			}
			set
			{
				_P_DATA = value;
			}
		}

		public Wxf Wxf
		{
			get
			{
				return _Wxf;
			}
			set
			{
				_Wxf = value;
			}
		}

		/// <summary>
		/// Key string handed to the page. It is the Base64 of "LCBK_CODE=" plus the code, so code
		/// "B01" encodes "LCBK_CODE=B01". A null code concatenates as empty and gives the encoding
		/// of "LCBK_CODE=".
		/// </summary>
		public string PK_DATA
		{
			get
			{
				return ZZGeneral.Base64Encoder("LCBK_CODE=" + LCBK_CODE);
			}
		}

		public string USECURITY_CODE1
		{
			get
			{
				return this._USECURITY_CODE1;
			}
			set
			{
				this._USECURITY_CODE1 = value;
			}
		}

		public string USECURITY_CODE2
		{
			get
			{
				return this._USECURITY_CODE2;
			}
			set
			{
				this._USECURITY_CODE2 = value;
			}
		}

		public string USECURITY_CODE3
		{
			get
			{
				return this._USECURITY_CODE3;
			}
			set
			{
				this._USECURITY_CODE3 = value;
			}
		}

		public string USECURITY_CODE4
		{
			get
			{
				return this._USECURITY_CODE4;
			}
			set
			{
				this._USECURITY_CODE4 = value;
			}
		}

		public string USECURITY_CODE5
		{
			get
			{
				return this._USECURITY_CODE5;
			}
			set
			{
				this._USECURITY_CODE5 = value;
			}
		}

		public string USECURITY_CODE6
		{
			get
			{
				return this._USECURITY_CODE6;
			}
			set
			{
				this._USECURITY_CODE6 = value;
			}
		}

		public int USECURITY_RIGHT
		{
			get
			{
				return this._USECURITY_RIGHT;
			}
			set
			{
				this._USECURITY_RIGHT = value;
			}
		}

		public string UZADD_DATE
		{
			get
			{
				return this._UZADD_DATE;
			}
			set
			{
				this._UZADD_DATE = value;
			}
		}

		public string UZADD_USER
		{
			get
			{
				return this._UZADD_USER;
			}
			set
			{
				this._UZADD_USER = value;
			}
		}

		public string UZCHG_DATE
		{
			get
			{
				return this._UZCHG_DATE;
			}
			set
			{
				this._UZCHG_DATE = value;
			}
		}

		public string UZCHG_USER
		{
			get
			{
				return this._UZCHG_USER;
			}
			set
			{
				this._UZCHG_USER = value;
			}
		}
	}

	/// <summary>
	/// Event handler for the screen: all handlers in this class work on the entity held by
	/// _UID02139AV and delegate data work to _UID02139AM.
	/// </summary>
	public class UID02139AUI : BaseAction
	{
		private const string ZFILE_NAME = "UID02139AC";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// One instance is reused by OnRetrieve and OnUserDef, so Data entries written in a LOOKUP
		/// stay on it for any later call on the same object.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID02139AM _UID02139AM = new UID02139AM();
		private WebLookup objWebLookup=new WebLookup();
		private WebOption objWebOption=new WebOption();
	    private WebCellsPanel oWebWxfPanel=new WebCellsPanel(); 
		private ZZCaptions _Captions = new ZZCaptions();
		private UID02139AV _UID02139AV = new UID02139AV();

		public UID02139AUI() : base()
		{
		}


		/// <summary>
		/// cDefined_Code picks how the search criteria or key are set before Retrieves runs. Any
		/// other value, such as "NEXT" from OnDelete, skips all three branches and retrieves with
		/// only UDEF_CODE set.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{

			this._XEventArgs.UDEF_CODE = cDefined_Code;
			UID02139AE objEntity = this._UID02139AV.Entity;
            if (cDefined_Code == "LOOKUP")
            {

                // An empty option falls to the else branch, which searches on LCBK_CODE alone.
                if (this._UID02139AV.ZZWebOption != "")
                {

                    if (this._UID02139AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
                    {
                        this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02139AV.ZZLookup;
                        this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = this._UID02139AV.ZZWebOption;

                        // The lookup text and column are also saved in ZZPanels under "UID02139A"
                        // so that an ACTIVETAB event can restore them later.
                        this._UID02139AV.ZZPanels["UID02139A", "lookup"] = this._UID02139AV.ZZLookup;
                        this._UID02139AV.ZZPanels["UID02139A", "column"] = this._UID02139AV.ZZWebOption;
                    }
                    else
                    {
                        // For the any-column option, the column list is built as
                        // ";LCBANKM.LCBK_CODE;LCBANKM.LCBK_NAME01", with a leading separator.
                        string cColumnName = "";
                        cColumnName = cColumnName + ";" + "LCBANKM.LCBK_CODE";
                        cColumnName = cColumnName + ";" + "LCBANKM.LCBK_NAME01";

                        this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02139AV.ZZLookup;
                        this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cColumnName;

                        this._UID02139AV.ZZPanels["UID02139A", "lookup"] = this._UID02139AV.ZZLookup;
                        // The marker is saved instead of the expanded list, so a restore through
                        // ACTIVETAB sends the next LOOKUP back into this same branch.
                        this._UID02139AV.ZZPanels["UID02139A", "column"] = "ZZLOOKUP_ANY_COLUMN";
                    }

                }
                else
                {
                    this._XEventArgs.Data["LOOKUP_DATA"] = this._UID02139AV.ZZLookup;
                    this._XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "LCBK_CODE";

                    this._UID02139AV.ZZPanels["UID02139A", "lookup"] = this._UID02139AV.ZZLookup;
                    // ZZWebOption is empty on this path, so the saved column is empty while the
                    // model is sent "LCBK_CODE".
                    this._UID02139AV.ZZPanels["UID02139A", "column"] = this._UID02139AV.ZZWebOption;
                }

            }
            else if (cDefined_Code == "PICKUP")
            {
                // ZZEventOpts holds pairs separated by '|', each the Base64 of name=value. This is
                // the same form PK_DATA produces, so a picked row yields its LCBK_CODE here.
                Spliter oSpliter = new Spliter(this._UID02139AV.ZZEventOpts); 
                    oSpliter.Separator = '|';
                    oSpliter.Separatorb = '=';
                    oSpliter.DecodeBase64 = true;
	                oSpliter.Split();

                    // If the options carry no LCBK_CODE pair, the entity receives whatever the
                    // Spliter indexer returns for a missing name.
                    objEntity.LCBK_CODE = oSpliter["LCBK_CODE"];

            }
            else if (cDefined_Code == "ACTIVETAB")
            {  
                // Restores the lookup text, column and stage saved in ZZPanels, and the key is
                // taken from the "XLCBK_CODE" entry.
                this._UID02139AV.ZZLookup = this._UID02139AV.ZZPanels["UID02139A", "lookup"];
                this._UID02139AV.ZZWebOption = this._UID02139AV.ZZPanels["UID02139A", "column"];
                this._UID02139AV.ZZEventStage = this._UID02139AV.ZZPanels["UID02139A", "stage"];

                this.oWebWxfPanel.VIEW_STATUS = this._UID02139AV.ZZPanels.getVContexts("UID02139A", "view_status");

                objEntity.LCBK_CODE = _UID02139AV.ZZPanels["UID02139A", "XLCBK_CODE"];


            }

            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
            // Retrieves receives both the shared event args, carrying UDEF_CODE and any lookup
            // Data, and the view's current entity holding the key.
            UID02139AE objEntity1 = this._UID02139AM.Retrieves(this._XEventArgs, objEntity); // retrieveset
            ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity1.DATA_STATUS_CODE);
            foreach (LogisticException ex in objEntity1.Exceptions)
            {
                ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
            }
            ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity1.Exceptions.Count);
            ZZTrace.Debug(ZFILE_NAME, objEntity1.LCBK_CODE);

            // Whatever the event, the view entity and view status change only when the result is
            // "Verified"; otherwise the previous record stays on screen.
            if (cDefined_Code == "LOOKUP") {

                if (objEntity1.DATA_STATUS_CODE == "Verified") {
                    this._UID02139AV.Entity = objEntity1;
                    this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                    this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
                } 

            } else {
                if (objEntity1.DATA_STATUS_CODE == "Verified") {
	            this._UID02139AV.Entity = objEntity1;
	            this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus; 
                this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
                }

            } 



		 	// Exceptions are published on every path, including a successful one, so the view
		 	// always shows this retrieve's list.
		 	this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}

		public override void OnDefault()
		{
			// On success the transaction commits before the entity is adopted, and on failure
			// nothing is committed here and the view keeps its old entity.
			UID02139AE objEntity1 = this._UID02139AM.Default(this._UID02139AV.Entity); // default
			if (objEntity1.Exceptions.Count == 0)
			{
				base.Trans.Commit();
				this._UID02139AV.Entity = objEntity1;
                 this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                 this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
			}
			this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}

        public override void OnUpdate()
		{
			// Same pattern as OnDefault: commit and adopt only when the returned list is empty,
			// with the count and each exception traced first.
			UID02139AE objEntity1 = this._UID02139AM.Update(this._UID02139AV.Entity); // update
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity1.DATA_STATUS_CODE);
			foreach (LogisticException ex in objEntity1.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity1.Exceptions.Count);
			if (objEntity1.Exceptions.Count == 0)
			{
				base.Trans.Commit();
				this._UID02139AV.Entity = objEntity1;
		         this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                 this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
			}
			this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}

		public override void OnAddNew()
		{
			// Insert follows the update pattern. A non-empty exception list leaves the transaction
			// uncommitted for Process to close.
			UID02139AE objEntity1 = this._UID02139AM.AddNew(this._UID02139AV.Entity); // addnew
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + objEntity1.DATA_STATUS_CODE);
			foreach (LogisticException ex in objEntity1.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + ex.Name + " - " + ex.Logistic + " - " + ex.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + objEntity1.Exceptions.Count);
			if (objEntity1.Exceptions.Count == 0)
			{
				base.Trans.Commit();
				this._UID02139AV.Entity = objEntity1;
                 this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                 this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
			}
			this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}

		public override void OnDelete()
		{
			// After a committed delete the screen reloads with "NEXT", which takes none of the
			// special branches in OnRetrieve.
			UID02139AE objEntity1 = this._UID02139AM.Delete(this._UID02139AV.Entity); // delete
			if (objEntity1.Exceptions.Count == 0)
			{
				base.Trans.Commit();
				this.OnRetrieve("NEXT");
	                 // These assignments repeat what OnRetrieve may already have done, so the view
	                 // status holds the event status even when the reload is not "Verified".
	                 this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                 this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
			}
			// This overwrites the list OnRetrieve set, so exceptions from the reload are replaced
			// by the delete's (empty) list.
			this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}


		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			// The model receives the action, the sub-code, the current view status and a fixed
			// sender name through the shared event args.
			this._XEventArgs.UDEF_CODE = cDefined_Code;
			this._XEventArgs.Events = cAction_Code;
			this._XEventArgs.STATUS_CODE = this._UID02139AV.ZZVIEW_STATUS_CODE;
			this._XEventArgs.Sender = "UID02139A";
			UID02139AE objEntity1 = this._UID02139AM.UserDefine(this._XEventArgs,this._UID02139AV.Entity);
            // Unlike the other handlers, no commit is issued here; the transaction opened in
            // Process is closed in its finally block either way.
            if (objEntity1.Exceptions.Count == 0)
			{
				this._UID02139AV.Entity = objEntity1;
                 this._UID02139AV.ZZVIEW_STATUS_CODE = this._UID02139AV.ZZEventStatus;
                 this._UID02139AV.ZZVIEW_STAGEU_CODE = this._UID02139AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			this._UID02139AV.Exceptions = objEntity1.Exceptions;
		}

		public override void Process()
		{
          try{

                // The context must exist before the model receives it, and Initialize runs only
                // after Trans and ZZLiveBlock are set on the model.
                this.Trans = new StreamContext(this.DbName); 
                this.Trans.Writeable = true;
                this._UID02139AM.Trans = this.Trans;
                this._UID02139AM.ZZLiveBlock = this._UID02139AV.ZZLiveBlock;
                this._UID02139AM.Initialize();
                base.Process();
                ZZTrace.Debug(ZFILE_NAME, "Process");
			} catch (LogisticException m)
			{
				// Only LogisticException is added to the view's list for display, and a failed
				// rollback here is traced rather than rethrown.
				_UID02139AV.Exceptions.Add(m);
				ZZTrace.Error(ZFILE_NAME, m);
				try
				{
					base.Trans.RollBack();
				}
				catch (Exception ex)
				{
					ZZTrace.Error(ZFILE_NAME, ex);
				}
			} catch (Exception m)
			{
				// Other exceptions are traced only and never reach the view's list. A rollback
				// failure on this path is swallowed.
				ZZTrace.Error(ZFILE_NAME, m);
				try
				{
					base.Trans.RollBack();
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// Close runs whether the work succeeded, failed or was rolled back.
				base.Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}


		public override void OnInit(System.Web.HttpContext objHttpContext)
		{
			// The view is initialised first because the following lines read its DbName, event
			// args, view status and logon id.
			_UID02139AV.OnInit(objHttpContext);
			base.DbName = _UID02139AV.DbName;
			base.ZZEventArgs = _UID02139AV.ZZEventArgs;
			base.ZZVIEW_STATUS_CODE = _UID02139AV.ZZVIEW_STATUS_CODE; 

			_UID02139AM.ZZLOGON_ID = _UID02139AV.ZZLOGON_ID;

            // setValue runs last, after base and model have their values.
            this._UID02139AV.setValue();

	    }


		public override void Render(System.Web.UI.HtmlTextWriter objTextWriter)
		{
		
			// getValue runs before the view renders.
			this._UID02139AV.getValue();
		
			this._UID02139AV.Render(objTextWriter);
		}
	}
}
