// Stand-in for the maker's framework: Ixlelin.Framework.UI, the page's controls and window as plain HTML.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Dot.StreamObject.Interface;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A control. It is editable when its comma list STATUS_CODE holds the window's view status
	/// (empty counts as VIEW), else readonly; STATUS_CODE HIDDEN renders a hidden input.
	/// </summary>
	public class AComponent : BLogic
	{
		private string _Name = "";
		private string _Caption = "";
		private string _Text = "";
		private string _STATUS_CODE = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private int _Length = 0;
		private int _Height = 0;
		private int _Decimal_Point = 0;
		private bool _Compulsory = false;
		private int _COLSPAN = 1;
		private int _ROWSPAN = 1;
		private int _Index = 0;
		private bool _NEW_LINE = false;
		private bool _NEW_CELL = false;
		private bool _LINE_REVEAL = false;
		protected string InputType = "text";
		internal string Depend = "";

		public string Name { get { return this._Name; } set { this._Name = value; } }
		public string Caption { get { return this._Caption; } set { this._Caption = value; } }
		public string Text { get { return this._Text; } set { this._Text = value; } }
		public string STATUS_CODE { get { return this._STATUS_CODE; } set { this._STATUS_CODE = value; } }
		public string VIEW_STATUS_CODE { get { return this._VIEW_STATUS_CODE; } set { this._VIEW_STATUS_CODE = value; } }
		public string VIEW_STAGEU_CODE { get { return this._VIEW_STAGEU_CODE; } set { this._VIEW_STAGEU_CODE = value; } }
		public int Length { get { return this._Length; } set { this._Length = value; } }
		public int Height { get { return this._Height; } set { this._Height = value; } }
		public int Decimal_Point { get { return this._Decimal_Point; } set { this._Decimal_Point = value; } }
		public bool Compulsory { get { return this._Compulsory; } set { this._Compulsory = value; } }
		public int COLSPAN { get { return this._COLSPAN; } set { this._COLSPAN = value; } }
		public int ROWSPAN { get { return this._ROWSPAN; } set { this._ROWSPAN = value; } }
		public int Index { get { return this._Index; } set { this._Index = value; } }
		public bool NEW_LINE { get { return this._NEW_LINE; } set { this._NEW_LINE = value; } }
		public bool NEW_CELL { get { return this._NEW_CELL; } set { this._NEW_CELL = value; } }
		public bool LINE_REVEAL { get { return this._LINE_REVEAL; } set { this._LINE_REVEAL = value; } }

		internal static string Encode(string cText)
		{
			return HttpUtility.HtmlAttributeEncode(cText);
		}

		internal static void Hidden(HtmlTextWriter objWriter, string cName, string cValue)
		{
			objWriter.Write("<input type=\"hidden\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\">");
		}

		internal virtual void Render(HtmlTextWriter objWriter, string cView)
		{
			if (this._STATUS_CODE == "HIDDEN")
			{
				Hidden(objWriter, this._Name, this._Text);
				return;
			}
			bool bEdit = ("," + this._STATUS_CODE + ",").Contains("," + (cView == "" ? "VIEW" : cView) + ",");
			objWriter.Write("<label>" + Encode(this._Caption) + (this._Compulsory ? " *" : "") + "</label> <input type=\"" + this.InputType
				+ "\" name=\"" + Encode(this._Name) + "\" value=\"" + Encode(this.InputType == "checkbox" ? "Y" : this._Text) + "\""
				+ (this._Length > 0 ? " maxlength=\"" + this._Length + "\"" : "")
				+ (this.InputType == "checkbox" && this._Text == "Y" ? " checked" : "")
				+ (bEdit ? (this._Compulsory ? " required" : "") : " readonly")
				+ (this.Depend != "" ? " data-depend=\"" + Encode(this.Depend) + "\"" : "") + ">");
		}
	}

	public class WebTextBox : AComponent
	{
		private string _OnBlurEvents = "";

		public string OnBlurEvents { get { return this._OnBlurEvents; } set { this._OnBlurEvents = value; } }
	}

	public class WebDateBox : AComponent
	{
		public WebDateBox()
		{
			this.InputType = "date";
		}
	}

	public class WebCheckBox : AComponent
	{
		public WebCheckBox()
		{
			this.InputType = "checkbox";
		}
	}

	public class WebFloatBox : AComponent
	{
		public WebFloatBox()
		{
			this.InputType = "number";
		}
	}

	public class WebHideBox : AComponent
	{
		public WebHideBox()
		{
			this.InputType = "hidden";
		}
	}

	/// <summary>Read-only text with its caption.</summary>
	public class WebCaption : AComponent
	{
		internal override void Render(HtmlTextWriter objWriter, string cView)
		{
			objWriter.Write("<label>" + Encode(this.Caption) + "</label> <span id=\"" + Encode(this.Name) + "\">" + Encode(this.Text) + "</span>");
		}
	}

	/// <summary>A select whose chosen entry is Text (the first when empty).</summary>
	public class WebOption : AComponent
	{
		private List<string[]> _Entries = new List<string[]>();

		public void Add(string cValue, string cCaption)
		{
			this._Entries.Add(new string[] { cValue, cCaption });
		}

		internal override void Render(HtmlTextWriter objWriter, string cView)
		{
			string cChosen = this.Text != "" || this._Entries.Count == 0 ? this.Text : this._Entries[0][0];
			objWriter.Write("<select name=\"" + Encode(this.Name) + "\">");
			foreach (string[] cEntry in this._Entries)
			{
				objWriter.Write("<option value=\"" + Encode(cEntry[0]) + "\"" + (cEntry[0] == cChosen ? " selected" : "") + ">" + Encode(cEntry[1]) + "</option>");
			}
			objWriter.Write("</select>");
		}
	}

	/// <summary>The quick lookup: its option, the text and a button posting RETRIEVE,LOOKUP.</summary>
	public class WebLookup : AComponent
	{
		private string _UGET_CODE = "";
		private WebOption _XWebOption = new WebOption();

		public WebLookup()
		{
			this.Name = "Txt_Quick_Lookup";
		}

		public string UGET_CODE { get { return this._UGET_CODE; } set { this._UGET_CODE = value; } }
		public WebOption XWebOption { get { return this._XWebOption; } set { this._XWebOption = value; } }

		internal override void Render(HtmlTextWriter objWriter, string cView)
		{
			objWriter.Write("<p class=\"lookup\">");
			this._XWebOption.Render(objWriter, cView);
			objWriter.Write(" <input type=\"text\" name=\"" + Encode(this.Name) + "\" value=\"" + Encode(this.Text) + "\"> <button type=\"button\" onclick=\"zz('RETRIEVE,LOOKUP')\">Lookup</button></p>");
		}
	}

	/// <summary>The form: its controls in Index order, then the captions added by AuthObject.</summary>
	public class XForm : AComponent
	{
		private List<AComponent> _Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();

		public void AddObject(AComponent objComponent)
		{
			this._Objects.Add(objComponent);
		}

		public void AuthObject(WebCaption objCaption)
		{
			this._AuthObjects.Add(objCaption);
		}

		/// <summary>Attaches each dependency row to its field (FIELD_NAME depends on DEPEND_NAME).</summary>
		public void AddXDepend(List<VContexts> objDepends)
		{
			foreach (VContexts objDepend in objDepends)
			{
				foreach (AComponent objComponent in this._Objects)
				{
					if (objComponent.Name == objDepend["FIELD_NAME"])
					{
						objComponent.Depend = objDepend["DEPEND_NAME"];
					}
				}
			}
		}

		internal List<AComponent> Objects { get { return this._Objects; } }

		internal override void Render(HtmlTextWriter objWriter, string cView)
		{
			objWriter.Write("<div class=\"form\">");
			foreach (AComponent objComponent in this._Objects.OrderBy(c => c.Index).Concat(this._AuthObjects))
			{
				objWriter.Write(objComponent.NEW_LINE ? "<br>" : " ");
				objComponent.Render(objWriter, cView);
			}
			objWriter.Write("</div>");
		}
	}

	/// <summary>Per page a set of named values, carried by the window in one hidden field.</summary>
	public class WebPanels
	{
		private VContexts _Values = new VContexts();

		public string this[string cUID_CODE, string cName]
		{
			get { return this._Values[cUID_CODE + "." + cName]; }
			set { this._Values[cUID_CODE + "." + cName] = value; }
		}

		public void setValue(string cUID_CODE, string cName, VContexts objValues)
		{
			this[cUID_CODE, cName] = Spliter.Join(objValues);
		}

		public VContexts getVContexts(string cUID_CODE, string cName)
		{
			return Read(this[cUID_CODE, cName]);
		}

		internal void Load(string cText)
		{
			this._Values = Read(cText);
		}

		private static VContexts Read(string cText)
		{
			Spliter objSpliter = new Spliter(cText);
			objSpliter.DecodeBase64 = true;
			objSpliter.Split();
			return objSpliter;
		}

		public override string ToString()
		{
			return Spliter.Join(this._Values);
		}
	}

	/// <summary>The page's tab: reads back the panel store that the window carried.</summary>
	public class dbTab : BLogic
	{
		private WebPanels _Panels = new WebPanels();

		public WebPanels Panels { get { return this._Panels; } }

		public void Create()
		{
			this._Panels.Load(ZZGeneral.XRequest("ZZPanels"));
		}
	}

	/// <summary>Button rows (caption, event args, event status, view status).</summary>
	public class WebBTNS : List<VContexts>
	{
	}

	/// <summary>The toolbar: the button rows of class TOOL.</summary>
	public class dbToolbar : ZZBTNS
	{
		public dbToolbar()
		{
			this.BTN_CLASS_CODE = "TOOL";
		}

		public WebBTNS XWebBTNS { get { return this.BTNS; } }
	}

	/// <summary>
	/// The grid: runs its query with the where clauses, PageSize rows a page (the page kept in
	/// VIEW_STATUS); each row posts RETRIEVE,PICKUP with its PK_DATA; the Pointer_Value row is marked.
	/// </summary>
	public class WebCellsPanel : AComponent
	{
		private string _ZZMUKI_EDITION = "";
		private string _USQL_CODE = "";
		private bool _IsRender = false;
		private int _PageSize = 15;
		private bool _WxfLook_Up = false;
		private VContexts _VIEW_STATUS = new VContexts();
		private string _ZZEventArgs = "";
		private string _Pointer_Value = "";
		private List<string[]> _Clauses = new List<string[]>();
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		private Wxf _Wxf = new Wxf();

		public string ZZMUKI_EDITION { get { return this._ZZMUKI_EDITION; } set { this._ZZMUKI_EDITION = value; } }
		public string USQL_CODE { get { return this._USQL_CODE; } set { this._USQL_CODE = value; } }
		public bool IsRender { get { return this._IsRender; } set { this._IsRender = value; } }
		public int PageSize { get { return this._PageSize; } set { this._PageSize = value; } }
		public bool WxfLook_Up { get { return this._WxfLook_Up; } set { this._WxfLook_Up = value; } }
		public VContexts VIEW_STATUS { get { return this._VIEW_STATUS; } set { this._VIEW_STATUS = value; } }
		public string ZZEventArgs { get { return this._ZZEventArgs; } set { this._ZZEventArgs = value; } }
		public string Pointer_Value { get { return this._Pointer_Value; } set { this._Pointer_Value = value; } }

		public void OnInit(HttpContext objHttpContext)
		{
			this._VIEW_STATUS["PAGE"] = ZZGeneral.XRequest(this.Name + "_PAGE");
		}

		public void AddXWhereClause(string cName, string cColumns, string cText)
		{
			this._Clauses.Add(new string[] { cName, cColumns, cText });
		}

		public void Process()
		{
			int iPage = Math.Max(0, this._VIEW_STATUS.getInteger("PAGE"));
			ZZSQLStatement objStatement = new ZZSQLStatement();
			objStatement.Trans = this.Trans;
			objStatement.UID_CODE = this.UID_CODE;
			objStatement.ZZLiveBlock = this.ZZLiveBlock;
			objStatement.Restrict = (iPage + 1) * this._PageSize + 1;
			objStatement.Process(this._USQL_CODE);
			foreach (string[] cClause in this._Clauses)
			{
				objStatement.oZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			}
			objStatement.oZZQLite.Make();
			this._Columns = objStatement.oZZQLite.AttributeMappings;
			QueryRows objRows = new QueryRows(this.Trans);
			objRows.CommandText = objStatement.oZZQLite.SQLStatement;
			objRows.Open();
			ZZCOLUMN objColumn = new ZZCOLUMN();
			objColumn.Trans = this.Trans;
			this._Wxf = new Wxf();
			this._Wxf.XDeclareStart();
			foreach (AttributeMapping objMapping in this._Columns)
			{
				this._Wxf.XDeclare(objMapping);
			}
			this._Wxf.XDeclareFinal();
			for (int iRow = 0; !objRows.EOF; iRow++, objRows.MoveNext())
			{
				if (iRow < iPage * this._PageSize)
				{
					continue;
				}
				this._Wxf.AddNew();
				string cPK_DATA = "";
				for (int i = 0; i < this._Columns.Count; i++)
				{
					this._Wxf[this._Columns[i].Name] = objRows[i];
					objColumn.getDefault(this._Columns[i].TableName, this._Columns[i].ColumnName);
					if (objColumn.PK_COLUMN_BIT)
					{
						cPK_DATA += (cPK_DATA == "" ? "" : "|") + ZZGeneral.Base64Encoder(this._Columns[i].ColumnName + "=" + objRows[i]);
					}
				}
				this._Wxf.PK_DATA = cPK_DATA;
				this._Wxf.Update();
			}
		}

		internal void Render(HtmlTextWriter objWriter, ZZCaptions objCaptions)
		{
			int iPage = Math.Max(0, this._VIEW_STATUS.getInteger("PAGE"));
			objWriter.Write("<table class=\"grid\"><tr>");
			foreach (AttributeMapping objMapping in this._Columns)
			{
				objWriter.Write("<th>" + Encode(objCaptions.Caption(this.UID_CODE, "lbl_" + objMapping.Name)) + "</th>");
			}
			objWriter.Write("</tr>");
			for (int iRow = 0; iRow < this._Wxf.Count && iRow < this._PageSize; iRow++)
			{
				string cPK_DATA = (string)this._Wxf[iRow]["PK_DATA"];
				objWriter.Write("<tr onclick=\"zz('RETRIEVE,PICKUP','','" + Encode(cPK_DATA) + "')\"" + (cPK_DATA == this._Pointer_Value ? " class=\"current\"" : "") + ">");
				foreach (AttributeMapping objMapping in this._Columns)
				{
					objWriter.Write("<td>" + Encode(Convert.ToString(this._Wxf[iRow][objMapping.Name])) + "</td>");
				}
				objWriter.Write("</tr>");
			}
			objWriter.Write("</table>");
			Hidden(objWriter, this.Name + "_PAGE", iPage.ToString());
			string cGo = "<a href=\"#\" onclick=\"document.forms[0]." + this.Name + "_PAGE.value={0};zz('RETRIEVE')\">{1}</a> ";
			objWriter.Write((iPage > 0 ? string.Format(cGo, iPage - 1, "&lt;") : "") + (this._Wxf.Count > this._PageSize ? string.Format(cGo, iPage + 1, "&gt;") : ""));
		}
	}

	/// <summary>The page: status and panel store as hidden fields, tab, exceptions, toolbar, lookup, form and grid.</summary>
	public class Window : AComponent
	{
		private string _LOGON_LANG = "";
		private XStatus _WindowsStatus = new XStatus();
		private string _Template = "";
		private List<LogisticException> _Exceptions = new List<LogisticException>();
		private WebPanels _Panels = new WebPanels();
		private WebLookup _LookUp = new WebLookup();
		private XForm _WebForm = new XForm();
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();

		public string LOGON_LANG { get { return this._LOGON_LANG; } set { this._LOGON_LANG = value; } }
		public XStatus WindowsStatus { get { return this._WindowsStatus; } set { this._WindowsStatus = value; } }
		public string Template { get { return this._Template; } set { this._Template = value; } }
		public List<LogisticException> Exceptions { get { return this._Exceptions; } set { this._Exceptions = value; } }

		public void AddPanels(WebPanels objPanels)
		{
			this._Panels = objPanels;
		}

		public void AddLookUp(WebLookup objLookUp)
		{
			this._LookUp = objLookUp;
		}

		public void AddWebForm(XForm objForm)
		{
			this._WebForm = objForm;
		}

		public void AddWxfPanel(WebCellsPanel objPanel)
		{
			objPanel.ZZLiveBlock = this.ZZLiveBlock;
			this._WxfPanel = objPanel;
		}

		public void AddToolBar(WebBTNS objToolBar)
		{
			this._ToolBar = objToolBar;
		}

		/// <summary>Reads the posted values into the form's controls and the lookup.</summary>
		public void OnInit(HttpContext objHttpContext)
		{
			foreach (AComponent objComponent in this._WebForm.Objects.Concat(new AComponent[] { this._LookUp, this._LookUp.XWebOption }))
			{
				objComponent.Text = ZZGeneral.XRequest(objComponent.Name);
			}
		}

		public void Render(HtmlTextWriter objWriter)
		{
			string cView = this.VIEW_STATUS_CODE == "" ? "VIEW" : this.VIEW_STATUS_CODE;
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.Trans = this.Trans;
			objCaptions.DbName = this.DbName;
			objCaptions.LoadCaption();
			objWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + Encode(this.UID_CODE) + "</title><script>function zz(a,s,o){var f=document.forms[0];"
				+ "f.ZZEventArgs.value=a;f.ZZEventStatus.value=s||'';f.ZZEventOpts.value=o||'';f.submit();}</script></head><body><form method=\"post\" action=\"" + Encode(this.UID_CODE) + ".aspx\">");
			this._WindowsStatus["LOGON_LANG"] = this._LOGON_LANG;
			foreach (KeyValuePair<string, string> objPair in this._WindowsStatus.Values)
			{
				if (!objPair.Key.StartsWith("ZZEvent") && objPair.Key != "IsPostBack")
				{
					Hidden(objWriter, objPair.Key, objPair.Value);
				}
			}
			foreach (string cName in new string[] { "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts" })
			{
				Hidden(objWriter, cName, "");
			}
			Hidden(objWriter, "ZZPanels", this._Panels.ToString());
			objWriter.Write("<p class=\"tab\"><a href=\"#\" onclick=\"zz('RETRIEVE,ACTIVETAB')\">" + Encode(this.UID_CODE) + "</a></p><ul class=\"exceptions\">");
			foreach (LogisticException objException in this._Exceptions)
			{
				string cText = objCaptions.Caption(this.UID_CODE, objException.Logistic);
				objWriter.Write("<li>" + Encode(objException.Name) + ": " + Encode(objException.Logistic) + " " + Encode(objException.Refx) + (cText == objException.Logistic ? "" : " " + Encode(cText)) + "</li>");
			}
			objWriter.Write("</ul><p class=\"toolbar\">");
			foreach (VContexts objButton in this._ToolBar)
			{
				if (ZZBTNS.Listed(objButton["VIEW_STATUS_CODE"], cView))
				{
					objWriter.Write("<button type=\"button\" onclick=\"zz('" + Encode(objButton["EVENT_ARGS"]) + "','" + Encode(objButton["EVENT_STATUS"]) + "')\">" + Encode(objButton["CAPTION"]) + "</button> ");
				}
			}
			objWriter.Write("</p>");
			this._LookUp.Render(objWriter, cView);
			this._WebForm.Render(objWriter, cView);
			if (this._WxfPanel != null && this._WxfPanel.IsRender)
			{
				this._WxfPanel.Render(objWriter, objCaptions);
			}
			objWriter.Write("</form></body></html>");
		}
	}
}
