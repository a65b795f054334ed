// Stand-in for the maker's framework: Ixlelin.Framework, .Util and .Business, a small working replacement.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Dot.StreamObject.Interface;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
	/// <summary>
	/// The page's IHttpHandler: OnInit, Process, then Render. Process dispatches on ZZEventArgs,
	/// "ACTION" or "ACTION,CODE".
	/// </summary>
	public abstract class BaseAction : IHttpHandler
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZEventArgs = "";
		private string _ZZVIEW_STATUS_CODE = "";

		public StreamContext Trans { get { return this._Trans; } set { this._Trans = value; } }
		public string DbName { get { return this._DbName; } set { this._DbName = value; } }
		public string ZZEventArgs { get { return this._ZZEventArgs; } set { this._ZZEventArgs = value; } }
		public string ZZVIEW_STATUS_CODE { get { return this._ZZVIEW_STATUS_CODE; } set { this._ZZVIEW_STATUS_CODE = value; } }

		public bool IsReusable { get { return false; } }

		public void ProcessRequest(HttpContext objHttpContext)
		{
			this.OnInit(objHttpContext);
			this.Process();
			this.Render(new HtmlTextWriter(objHttpContext.Response.Output));
		}

		public abstract void OnInit(HttpContext objHttpContext);
		public abstract void Render(HtmlTextWriter objTextWriter);
		public abstract void OnRetrieve(string cDefined_Code);
		public abstract void OnDefault();
		public abstract void OnAddNew();
		public abstract void OnUpdate();
		public abstract void OnDelete();
		public abstract void OnUserDef(string cAction_Code, string cDefined_Code);

		public virtual void Process()
		{
			string[] cArgs = (this._ZZEventArgs + ",").Split(',');
			switch (cArgs[0])
			{
				case "":
				case "RETRIEVE":
					this.OnRetrieve(cArgs[1]);
					break;
				case "DEFAULT":
					this.OnDefault();
					break;
				case "ADDNEW":
					this.OnAddNew();
					break;
				case "UPDATE":
					this.OnUpdate();
					break;
				case "DELETE":
					this.OnDelete();
					break;
				default:
					this.OnUserDef(cArgs[0], cArgs[1]);
					break;
			}
		}
	}

	public class XEventArgs
	{
		private string _UDEF_CODE = "";
		private string _Events = "";
		private string _STATUS_CODE = "";
		private string _Sender = "";
		private int _Top = 10;
		private VContexts _Data = new VContexts();

		public string UDEF_CODE { get { return this._UDEF_CODE; } set { this._UDEF_CODE = value; } }
		public string Events { get { return this._Events; } set { this._Events = value; } }
		public string STATUS_CODE { get { return this._STATUS_CODE; } set { this._STATUS_CODE = value; } }
		public string Sender { get { return this._Sender; } set { this._Sender = value; } }
		public int Top { get { return this._Top; } set { this._Top = value; } }
		public VContexts Data { get { return this._Data; } }
	}

	/// <summary>The request's status data: a value set here wins, else the request field, else "".</summary>
	public class XStatus
	{
		private VContexts _Values = new VContexts();

		public void OnInit(HttpContext objHttpContext)
		{
			this._Values["IsPostBack"] = objHttpContext.Request.HttpMethod == "POST" ? "Y" : "";
		}

		public string this[string cName]
		{
			get
			{
				if (!this._Values.ContainsKey(cName))
				{
					this._Values[cName] = ZZGeneral.XRequest(cName);
				}
				return this._Values[cName];
			}
			set { this._Values[cName] = value; }
		}

		internal VContexts Values { get { return this._Values; } }
	}

	/// <summary>Sign-in stand-in: a live block names a row of the logon table ZZLOGON.</summary>
	public class XLiveManagement : BLogic
	{
		private static XLiveManagement _Instance = new XLiveManagement();

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public VContexts this[string cZZLiveBlock]
		{
			get
			{
				List<VContexts> objRows = this.Query("SELECT * FROM ZZLOGON WHERE LIVE_BLOCK = @0", cZZLiveBlock);
				return objRows.Count > 0 ? objRows[0] : new VContexts();
			}
		}
	}
}

namespace Ixlelin.Framework.Util
{
	public class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		public static string XRequest(string cName)
		{
			return HttpContext.Current.Request[cName] ?? "";
		}

		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"];
		}
	}

	/// <summary>
	/// Splits on Separator, Base64-decodes each piece when DecodeBase64, then splits the name from
	/// the value at the first Separatorb.
	/// </summary>
	public class Spliter : VContexts
	{
		private string _Text;
		private char _Separator = '|';
		private char _Separatorb = '=';
		private bool _DecodeBase64 = false;

		public Spliter(string cText)
		{
			this._Text = cText ?? "";
		}

		public char Separator { get { return this._Separator; } set { this._Separator = value; } }
		public char Separatorb { get { return this._Separatorb; } set { this._Separatorb = value; } }
		public bool DecodeBase64 { get { return this._DecodeBase64; } set { this._DecodeBase64 = value; } }

		public void Split()
		{
			foreach (string cPiece in this._Text.Split(this._Separator))
			{
				string cPair = this._DecodeBase64 ? Encoding.UTF8.GetString(Convert.FromBase64String(cPiece)) : cPiece;
				int iAt = cPair.IndexOf(this._Separatorb);
				if (iAt >= 0)
				{
					this[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1);
				}
			}
		}

		/// <summary>The reverse of Split with the default separators and Base64.</summary>
		internal static string Join(VContexts objValues)
		{
			List<string> objPieces = new List<string>();
			foreach (KeyValuePair<string, string> objPair in objValues)
			{
				objPieces.Add(ZZGeneral.Base64Encoder(objPair.Key + "=" + objPair.Value));
			}
			return string.Join("|", objPieces);
		}
	}

	public class XConvert : BLogic
	{
		/// <summary>"" for an unset date, else yyyy/MM/dd HH:mm:ss.</summary>
		public string ToDateTimeString(DateTime dtValue)
		{
			return dtValue == DateTime.MinValue ? "" : dtValue.ToString("yyyy/MM/dd HH:mm:ss");
		}

		public string ToString(string cValue)
		{
			return cValue ?? "";
		}
	}
}

namespace Ixlelin.Framework.Business
{
	public class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
	}

	public class BLogic
	{
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _ZZLOGON_ID = "";
		private string _UID_CODE = "";
		private string _DbName = "";

		public StreamContext Trans { get { return this._Trans; } set { this._Trans = value; } }
		public string ZZLiveBlock { get { return this._ZZLiveBlock; } set { this._ZZLiveBlock = value; } }
		public string ZZLOGON_ID { get { return this._ZZLOGON_ID; } set { this._ZZLOGON_ID = value; } }
		public string UID_CODE { get { return this._UID_CODE; } set { this._UID_CODE = value; } }
		public string DbName { get { return this._DbName; } set { this._DbName = value; } }

		internal List<VContexts> Query(string cSQL, params object[] objArgs)
		{
			return (this._Trans ?? new StreamContext(this._DbName)).Run(cSQL, new List<object>(objArgs));
		}
	}

	/// <summary>Document rights: a row of ZZRIGHT (ACCESS, ADDNEW, UPDATE, DELETE, SECURITY_CODE).</summary>
	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRight)
		{
			return this.Query("SELECT 1 FROM ZZRIGHT WHERE UID_CODE = @0 AND LOGON_ID = @1 AND RIGHT_CODE = @2", cUID_CODE, cLOGON_ID, cRight).Count > 0;
		}
	}

	/// <summary>Data rights: rows whose ZSECURITY_RIGHT is above the logon's SECURITY_RIGHT are kept out.</summary>
	public class ZZDataPermission : BLogic
	{
		private string _TABLE_NAME = "";
		private VContexts _ACCESS_AUTH = new VContexts();

		public string TABLE_NAME { get { return this._TABLE_NAME; } set { this._TABLE_NAME = value; } }
		public VContexts ACCESS_AUTH { get { return this._ACCESS_AUTH; } }

		public void DataAccessRight()
		{
			List<VContexts> objRows = this.Query("SELECT * FROM ZZLOGON WHERE LOGON_ID = @0", this.ZZLOGON_ID);
			this._ACCESS_AUTH = objRows.Count > 0 ? objRows[0] : new VContexts();
		}

		public void AccessCondition(Condition objCondition)
		{
			objCondition.LessThan("ZSECURITY_RIGHT", this._ACCESS_AUTH.getInteger("SECURITY_RIGHT") + 1);
		}

		public void UpdateCondition(Condition objCondition)
		{
			this.AccessCondition(objCondition);
		}

		public void DeleteCondition(Condition objCondition)
		{
			this.AccessCondition(objCondition);
		}
	}

	/// <summary>YES/NO settings: the logon's row, else the general row (LOGON_ID ''), else the default.</summary>
	public class ZZSetting : BLogic
	{
		public bool getBoolean(string cName, string cDefault)
		{
			List<VContexts> objRows = this.Query("SELECT VALUE FROM ZZSETTING WHERE NAME = @0 AND LOGON_ID IN (@1, '') ORDER BY LOGON_ID DESC", cName, this.ZZLOGON_ID);
			return (objRows.Count > 0 ? objRows[0].getValue("VALUE") : cDefault) == "YES";
		}
	}

	/// <summary>A column's default for (page, logon), else (page, any logon), else the value given.</summary>
	public class ZZDefault : BLogic
	{
		public string getDefault(string cColumn, string cValue)
		{
			List<VContexts> objRows = this.Query("SELECT VALUE FROM ZZDEFAULT WHERE UID_CODE = @0 AND COLUMN_NAME = @1 AND LOGON_ID IN (@2, '') ORDER BY LOGON_ID DESC", this.UID_CODE, cColumn, this.ZZLOGON_ID);
			return objRows.Count > 0 ? objRows[0].getValue("VALUE") : cValue;
		}
	}

	/// <summary>The column dictionary.</summary>
	public class ZZCOLUMN : BLogic
	{
		private bool _PK_COLUMN_BIT = false;

		public bool PK_COLUMN_BIT { get { return this._PK_COLUMN_BIT; } }

		public void getDefault(string cTable, string cColumn)
		{
			List<VContexts> objRows = this.Query("SELECT PK_COLUMN_BIT FROM ZZCOLUMN WHERE TABLE_NAME = @0 AND COLUMN_NAME = @1", cTable, cColumn);
			this._PK_COLUMN_BIT = objRows.Count > 0 && objRows[0].getBoolean("PK_COLUMN_BIT");
		}
	}

	public class ZZHDKeyLib : BLogic
	{
	}

	public class XOption : BLogic
	{
	}

	public class ZZCaptions : BLogic
	{
		private VContexts _Captions = new VContexts();

		public void LoadCaption()
		{
			foreach (VContexts objRow in this.Query("SELECT * FROM ZZCAPTION"))
			{
				this._Captions[objRow["UID_CODE"] + "." + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
		}

		/// <summary>The caption of the label, else the label id itself.</summary>
		public string Caption(string cUID_CODE, string cLabel)
		{
			string cCaption = this._Captions[cUID_CODE + "." + cLabel];
			return cCaption == "" ? cLabel : cCaption;
		}
	}

	/// <summary>The page's custom field rows.</summary>
	public class ZZCDF : BLogic
	{
		private List<VContexts> _ZZCDFS = new List<VContexts>();

		public List<VContexts> ZZCDFS { get { return this._ZZCDFS; } }

		public void Process()
		{
			this._ZZCDFS = this.Query("SELECT * FROM ZZCDF WHERE UID_CODE = @0 ORDER BY ORDINAL", this.UID_CODE);
		}
	}

	/// <summary>The page's field dependencies: FIELD_NAME depends on DEPEND_NAME.</summary>
	public class XDepend : BLogic
	{
		private List<VContexts> _Depends = new List<VContexts>();

		public List<VContexts> Depends { get { return this._Depends; } }

		public void Process()
		{
			this._Depends = this.Query("SELECT * FROM ZZDEPEND WHERE UID_CODE = @0", this.UID_CODE);
		}
	}

	/// <summary>The button rows of the sets in BTNS_CODE and of one class that show for DATA_STATUS_CODE.</summary>
	public class ZZBTNS : BLogic
	{
		private string _BTNS_CODE = "";
		private string _BTN_CLASS_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private WebBTNS _BTNS = new WebBTNS();

		public string BTNS_CODE { get { return this._BTNS_CODE; } set { this._BTNS_CODE = value; } }
		public string BTN_CLASS_CODE { get { return this._BTN_CLASS_CODE; } set { this._BTN_CLASS_CODE = value; } }
		public string DATA_STATUS_CODE { get { return this._DATA_STATUS_CODE; } set { this._DATA_STATUS_CODE = value; } }
		public string VIEW_STAGEU_CODE { get { return this._VIEW_STAGEU_CODE; } set { this._VIEW_STAGEU_CODE = value; } }
		public WebBTNS BTNS { get { return this._BTNS; } }

		public void Process()
		{
			this._BTNS.Clear();
			foreach (VContexts objRow in this.Query("SELECT * FROM ZZBTNS WHERE BTN_CLASS_CODE = @0 ORDER BY ORDINAL", this._BTN_CLASS_CODE))
			{
				if ((";" + this._BTNS_CODE + ";").Contains(";" + objRow["BTNS_CODE"] + ";") && Listed(objRow["DATA_STATUS_CODE"], this._DATA_STATUS_CODE))
				{
					this._BTNS.Add(objRow);
				}
			}
		}

		/// <summary>An empty comma list holds every code.</summary>
		internal static bool Listed(string cList, string cCode)
		{
			return cList == "" || ("," + cList + ",").Contains("," + cCode + ",");
		}
	}

	/// <summary>A stored query (ZZUSQL rows: its columns) made into a statement.</summary>
	public class ZZSQLStatement : BLogic
	{
		private int _Restrict = 0;
		private ZZQLite _oZZQLite;

		/// <summary>At most this many rows.</summary>
		public int Restrict { get { return this._Restrict; } set { this._Restrict = value; } }
		public ZZQLite oZZQLite { get { return this._oZZQLite; } }

		/// <summary>With a live block, rows above the logon's SECURITY_RIGHT, and all rows without ACCESS, are kept out.</summary>
		public void Process(string cUSQL_CODE)
		{
			this._oZZQLite = new ZZQLite(this.Trans, this._Restrict);
			foreach (VContexts objRow in this.Query("SELECT * FROM ZZUSQL WHERE USQL_CODE = @0 ORDER BY ORDINAL", cUSQL_CODE))
			{
				AttributeMapping objMapping = new AttributeMapping();
				objMapping.Name = objRow["NAME"];
				objMapping.TableName = objRow["TABLE_NAME"];
				objMapping.ColumnName = objRow["COLUMN_NAME"];
				this._oZZQLite.AttributeMappings.Add(objMapping);
			}
			if (this.ZZLiveBlock != "")
			{
				List<VContexts> objRows = this.Query("SELECT L.SECURITY_RIGHT FROM ZZLOGON L JOIN ZZRIGHT R ON R.LOGON_ID = L.LOGON_ID WHERE L.LIVE_BLOCK = @0 AND R.UID_CODE = @1 AND R.RIGHT_CODE = 'ACCESS'", this.ZZLiveBlock, this.UID_CODE);
				this._oZZQLite.Where("{0}.ZSECURITY_RIGHT <= {1}", objRows.Count > 0 ? objRows[0].getInteger("SECURITY_RIGHT") : -1);
			}
		}
	}

	public class ZZQLite
	{
		private StreamContext _Trans;
		private int _Restrict;
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
		private List<string> _Where = new List<string>();
		private List<object> _Values = new List<object>();
		private string _SQLStatement = "";

		internal ZZQLite(StreamContext objTrans, int iRestrict)
		{
			this._Trans = objTrans;
			this._Restrict = iRestrict;
		}

		public List<AttributeMapping> AttributeMappings { get { return this._AttributeMappings; } }
		public string SQLStatement { get { return this._SQLStatement; } }

		/// <summary>
		/// Rows whose column contains the text; with the name ZZLOOKUP_ANY_COLUMN the columns are a
		/// ';' list, any of which may match. Only the query's own columns count.
		/// </summary>
		public void AddXWhereClause(string cName, string cColumns, string cText)
		{
			if (cText == "")
			{
				return;
			}
			List<string> objAny = new List<string>();
			foreach (string cColumn in cName == "ZZLOOKUP_ANY_COLUMN" ? cColumns.Split(';') : new string[] { cColumns })
			{
				foreach (AttributeMapping objMapping in this._AttributeMappings)
				{
					if (cColumn == objMapping.ColumnName || cColumn == objMapping.TableName + "." + objMapping.ColumnName)
					{
						objAny.Add("instr(" + objMapping.TableName + "." + objMapping.ColumnName + ", {1}) > 0");
					}
				}
			}
			if (objAny.Count > 0)
			{
				this.Where("(" + string.Join(" OR ", objAny) + ")", cText);
			}
		}

		/// <summary>Adds a term; {0} is the query's table and {1} the value.</summary>
		internal void Where(string cTerm, object objValue)
		{
			this._Where.Add(cTerm.Replace("{0}", this._AttributeMappings[0].TableName).Replace("{1}", "@" + this._Values.Count));
			this._Values.Add(objValue);
		}

		public void Make()
		{
			List<string> objColumns = new List<string>();
			foreach (AttributeMapping objMapping in this._AttributeMappings)
			{
				objColumns.Add(objMapping.TableName + "." + objMapping.ColumnName);
			}
			this._SQLStatement = "SELECT " + string.Join(", ", objColumns) + " FROM " + this._AttributeMappings[0].TableName
				+ (this._Where.Count == 0 ? "" : " WHERE " + string.Join(" AND ", this._Where))
				+ " ORDER BY " + objColumns[0] + (this._Restrict > 0 ? " LIMIT " + this._Restrict : "");
			this._Trans.Bound = this._Values;
		}
	}

	/// <summary>Rows of named values, each with its PK_DATA.</summary>
	public class Wxf : List<Dictionary<string, object>>
	{
		private Dictionary<string, object> _Row;
		private List<string> _Names = new List<string>();

		public void XDeclareStart()
		{
			this._Names.Clear();
		}

		public void XDeclare(AttributeMapping objMapping)
		{
			this._Names.Add(objMapping.Name);
		}

		public void XDeclareFinal()
		{
			this._Names.Add("PK_DATA");
		}

		public void AddNew()
		{
			this._Row = new Dictionary<string, object>();
			foreach (string cName in this._Names)
			{
				this._Row[cName] = "";
			}
		}

		public object this[string cName]
		{
			get { return this._Row[cName]; }
			set { this._Row[cName] = value; }
		}

		public string PK_DATA { get { return (string)this._Row["PK_DATA"]; } set { this._Row["PK_DATA"] = value; } }

		public void Update()
		{
			this.Add(this._Row);
		}
	}
}
