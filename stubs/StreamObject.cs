// Stand-in for the maker's framework: the Dot.StreamObject data layer, a small working replacement over SQLite.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;
using Dot.StreamObject.Interface;

namespace Dot.StreamObject.Interface
{
	/// <summary>Named string values; a missing name reads as "".</summary>
	public class VContexts : Dictionary<string, string>
	{
		public VContexts() : base(StringComparer.OrdinalIgnoreCase)
		{
		}

		public new string this[string cName]
		{
			get { return this.getValue(cName); }
			set { base[cName] = value; }
		}

		public string getValue(string cName)
		{
			string cValue;
			return this.TryGetValue(cName, out cValue) && cValue != null ? cValue : "";
		}

		public int getInteger(string cName)
		{
			int iValue;
			int.TryParse(this.getValue(cName), out iValue);
			return iValue;
		}

		public bool getBoolean(string cName)
		{
			string cValue = this.getValue(cName).ToUpper();
			return cValue == "1" || cValue == "TRUE" || cValue == "Y" || cValue == "YES";
		}
	}
}

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		private string _TableName = "";
		private string _ColumnName = "";
		private string _Name = "";

		public string TableName { get { return this._TableName; } set { this._TableName = value; } }
		public string ColumnName { get { return this._ColumnName; } set { this._ColumnName = value; } }
		public string Name { get { return this._Name; } set { this._Name = value; } }
	}

	public class EntityObject
	{
		private bool _Verified = false;

		/// <summary>True once the entity was read from, or written to, its table.</summary>
		public bool Verified { get { return this._Verified; } set { this._Verified = value; } }
	}

	public class LogisticException : Exception
	{
		private string _Name;
		private string _Logistic;
		private string _Refx;

		public LogisticException(string cName, string cLogistic, string cRefx) : base(cLogistic)
		{
			this._Name = cName;
			this._Logistic = cLogistic;
			this._Refx = cRefx;
		}

		public string Name { get { return this._Name; } }
		public string Logistic { get { return this._Logistic; } }
		public string Refx { get { return this._Refx; } }
	}

	public static class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFile, string cText)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine("DEBUG " + cFile + ": " + cText);
			}
		}

		public static void Error(string cFile, string cText)
		{
			Console.Error.WriteLine("ERROR " + cFile + ": " + cText);
		}

		public static void Error(string cFile, Exception ex)
		{
			Error(cFile, ex.ToString());
		}
	}

	/// <summary>
	/// Terms are ANDed; the sub-conditions from NewCondition are ORed together and that group is
	/// ANDed with the terms. A column the entity does not map adds nothing.
	/// </summary>
	public class Condition
	{
		private Type _Type;
		private List<string> _Terms = new List<string>();
		private List<object> _Values = new List<object>();
		private List<Condition> _Groups = new List<Condition>();

		internal Condition(Type objType)
		{
			this._Type = objType;
		}

		public Condition NewCondition()
		{
			Condition objCondition = new Condition(this._Type);
			this._Groups.Add(objCondition);
			return objCondition;
		}

		public void GreaterThan(string cColumn, object objValue)
		{
			this.Add(cColumn, "{0} > {1}", objValue);
		}

		public void LessThan(string cColumn, object objValue)
		{
			this.Add(cColumn, "{0} < {1}", objValue);
		}

		public void Equals(string cColumn, string cValue)
		{
			this.Add(cColumn, "{0} = {1}", cValue);
		}

		/// <summary>Rows whose column contains the text.</summary>
		public void Expression(string cColumn, string cText)
		{
			this.Add(cColumn, "instr({0}, {1}) > 0", cText);
		}

		private void Add(string cColumn, string cFormat, object objValue)
		{
			string cName = cColumn.Substring(cColumn.LastIndexOf('.') + 1);
			if (StreamContext.Column(this._Type, cName) != null)
			{
				this._Terms.Add(string.Format(cFormat, cName, "{0}"));
				this._Values.Add(objValue);
			}
		}

		internal string ToSQL(List<object> objArgs)
		{
			List<string> objAnd = new List<string>();
			for (int i = 0; i < this._Terms.Count; i++)
			{
				objArgs.Add(this._Values[i]);
				objAnd.Add(string.Format(this._Terms[i], "@" + (objArgs.Count - 1)));
			}
			List<string> objOr = new List<string>();
			foreach (Condition objGroup in this._Groups)
			{
				string cSQL = objGroup.ToSQL(objArgs);
				if (cSQL != "")
				{
					objOr.Add(cSQL);
				}
			}
			if (objOr.Count > 0)
			{
				objAnd.Add("(" + string.Join(" OR ", objOr) + ")");
			}
			return objAnd.Count == 0 ? "" : "(" + string.Join(" AND ", objAnd) + ")";
		}
	}

	public class CriteriaRetrieve
	{
		private Type _Type;
		private int _Top = 0;
		private Condition _Condition;
		private List<string> _OrderBy = new List<string>();

		public CriteriaRetrieve(Type objType)
		{
			this._Type = objType;
			this._Condition = new Condition(objType);
		}

		internal Type EntityType { get { return this._Type; } }

		/// <summary>At most this many rows; 0 for all.</summary>
		public int Top { get { return this._Top; } set { this._Top = value; } }

		public Condition NewCondition()
		{
			return this._Condition;
		}

		public void OrderBy(string cColumn, bool bAscending)
		{
			this._OrderBy.Add(cColumn + (bAscending ? " ASC" : " DESC"));
		}

		internal string ToSQL(List<object> objArgs)
		{
			string cWhere = this._Condition.ToSQL(objArgs);
			return "SELECT * FROM " + StreamContext.Table(this._Type)
				+ (cWhere == "" ? "" : " WHERE " + cWhere)
				+ (this._OrderBy.Count == 0 ? "" : " ORDER BY " + string.Join(", ", this._OrderBy))
				+ (this._Top > 0 ? " LIMIT " + this._Top : "");
		}
	}

	/// <summary>
	/// One database. Not Writeable: each command runs on its own. Writeable: one transaction is
	/// held until Commit or RollBack; Close rolls back what is not committed.
	/// </summary>
	public class StreamContext
	{
		private string _ConnectionString;
		private bool _Writeable = false;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		internal List<object> Bound = new List<object>();

		public StreamContext(string cDbName)
		{
			this._ConnectionString = ConfigurationManager.ConnectionStrings[cDbName].ConnectionString
				.Replace("|DataDirectory|", AppDomain.CurrentDomain.GetData("DataDirectory") as string);
		}

		public bool Writeable { get { return this._Writeable; } set { this._Writeable = value; } }

		public void Commit()
		{
			if (this._Transaction != null)
			{
				this._Transaction.Commit();
				this._Transaction = null;
			}
		}

		public void RollBack()
		{
			if (this._Transaction != null)
			{
				this._Transaction.Rollback();
				this._Transaction = null;
			}
		}

		public void Close()
		{
			this.RollBack();
			if (this._Connection != null)
			{
				this._Connection.Close();
				this._Connection = null;
			}
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject, new()
		{
			List<T> objEntitys = new List<T>();
			foreach (VContexts objRow in this.Select(typeof(T), objCriteria))
			{
				T objEntity = new T();
				Fill(objEntity, objRow);
				objEntitys.Add(objEntity);
			}
			return objEntitys;
		}

		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			Type objType = objCriteria.EntityType;
			List<VContexts> objRows = this.Select(objType, objCriteria);
			if (objRows.Count == 0)
			{
				return null;
			}
			EntityObject objEntity = (EntityObject)Activator.CreateInstance(objType);
			Fill(objEntity, objRows[0]);
			return objEntity;
		}

		/// <summary>Fills the entity by its key columns and sets Verified.</summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			List<object> objArgs = new List<object>();
			List<VContexts> objRows = this.Run("SELECT * FROM " + Table(objEntity.GetType()) + " WHERE " + this.KeyWhere(objEntity, objArgs), objArgs);
			objEntity.Verified = objRows.Count > 0;
			if (objEntity.Verified)
			{
				Fill(objEntity, objRows[0]);
			}
		}

		/// <summary>Inserts a new entity, or updates a verified one by its key.</summary>
		public void SaveChanges(EntityObject objEntity)
		{
			List<object> objArgs = new List<object>();
			List<string> objNames = new List<string>();
			foreach (PropertyInfo objProperty in objEntity.GetType().GetProperties())
			{
				AttributeMapping objMapping = Mapping(objProperty);
				if (objMapping != null)
				{
					object objValue = objProperty.GetValue(objEntity, null);
					if (objValue is DateTime)
					{
						objValue = (DateTime)objValue == DateTime.MinValue ? null : ((DateTime)objValue).ToString("yyyy-MM-dd HH:mm:ss");
					}
					objArgs.Add(objValue);
					objNames.Add(objMapping.ColumnName);
				}
			}
			string cTable = Table(objEntity.GetType());
			if (objEntity.Verified)
			{
				List<string> objSets = new List<string>();
				for (int i = 0; i < objNames.Count; i++)
				{
					objSets.Add(objNames[i] + " = @" + i);
				}
				this.Run("UPDATE " + cTable + " SET " + string.Join(", ", objSets) + " WHERE " + this.KeyWhere(objEntity, objArgs), objArgs);
			}
			else
			{
				List<string> objMarks = new List<string>();
				for (int i = 0; i < objNames.Count; i++)
				{
					objMarks.Add("@" + i);
				}
				this.Run("INSERT INTO " + cTable + " (" + string.Join(", ", objNames) + ") VALUES (" + string.Join(", ", objMarks) + ")", objArgs);
				objEntity.Verified = true;
			}
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			List<object> objArgs = new List<object>();
			this.Run("DELETE FROM " + Table(objEntity.GetType()) + " WHERE " + this.KeyWhere(objEntity, objArgs), objArgs);
		}

		private List<VContexts> Select(Type objType, CriteriaRetrieve objCriteria)
		{
			List<object> objArgs = new List<object>();
			string cSQL = objCriteria.ToSQL(objArgs);
			return this.Run(cSQL, objArgs);
		}

		private string KeyWhere(EntityObject objEntity, List<object> objArgs)
		{
			List<string> objKeys = new List<string>();
			string cTable = Table(objEntity.GetType());
			foreach (VContexts objRow in this.Run("SELECT COLUMN_NAME FROM ZZCOLUMN WHERE TABLE_NAME = @0 AND PK_COLUMN_BIT = 1", new List<object> { cTable }))
			{
				objArgs.Add(Column(objEntity.GetType(), objRow.getValue("COLUMN_NAME")).GetValue(objEntity, null));
				objKeys.Add(objRow.getValue("COLUMN_NAME") + " = @" + (objArgs.Count - 1));
			}
			return string.Join(" AND ", objKeys);
		}

		/// <summary>Runs one statement with the values @0, @1, ... and gives its rows.</summary>
		internal List<VContexts> Run(string cSQL, List<object> objArgs)
		{
			if (this._Connection == null)
			{
				this._Connection = new SqliteConnection(this._ConnectionString);
				this._Connection.Open();
			}
			if (this._Writeable && this._Transaction == null)
			{
				this._Transaction = this._Connection.BeginTransaction();
			}
			try
			{
				List<VContexts> objRows = new List<VContexts>();
				using (SqliteCommand objCommand = new SqliteCommand(cSQL, this._Connection, this._Transaction))
				{
					for (int i = 0; i < objArgs.Count; i++)
					{
						objCommand.Parameters.AddWithValue("@" + i, objArgs[i] ?? DBNull.Value);
					}
					using (SqliteDataReader objReader = objCommand.ExecuteReader())
					{
						while (objReader.Read())
						{
							VContexts objRow = new VContexts();
							for (int i = 0; i < objReader.FieldCount; i++)
							{
								objRow[objReader.GetName(i)] = objReader.IsDBNull(i) ? "" : Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture);
							}
							objRows.Add(objRow);
						}
					}
				}
				return objRows;
			}
			finally
			{
				if (!this._Writeable)
				{
					this._Connection.Close();
					this._Connection = null;
				}
			}
		}

		internal static AttributeMapping Mapping(PropertyInfo objProperty)
		{
			return (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
		}

		internal static PropertyInfo Column(Type objType, string cColumn)
		{
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				AttributeMapping objMapping = Mapping(objProperty);
				if (objMapping != null && objMapping.ColumnName == cColumn)
				{
					return objProperty;
				}
			}
			return null;
		}

		internal static string Table(Type objType)
		{
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				if (Mapping(objProperty) != null)
				{
					return Mapping(objProperty).TableName;
				}
			}
			return "";
		}

		private static void Fill(EntityObject objEntity, VContexts objRow)
		{
			foreach (PropertyInfo objProperty in objEntity.GetType().GetProperties())
			{
				AttributeMapping objMapping = Mapping(objProperty);
				if (objMapping != null && objRow.getValue(objMapping.ColumnName) != "")
				{
					objProperty.SetValue(objEntity, Convert.ChangeType(objRow[objMapping.ColumnName], objProperty.PropertyType, CultureInfo.InvariantCulture), null);
				}
			}
			objEntity.Verified = true;
		}
	}

	/// <summary>Reads the rows of a statement made by ZZQLite, whose values it binds.</summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private string _CommandText = "";
		private int _Top = 0;
		private List<VContexts> _Rows = new List<VContexts>();
		private int _Row = 0;

		public QueryRows(StreamContext objTrans)
		{
			this._Trans = objTrans;
		}

		public string CommandText { get { return this._CommandText; } set { this._CommandText = value; } }
		public int Top { get { return this._Top; } set { this._Top = value; } }

		public void Open()
		{
			this._Rows = this._Trans.Run(this._CommandText, this._Trans.Bound);
			if (this._Top > 0 && this._Rows.Count > this._Top)
			{
				this._Rows.RemoveRange(this._Top, this._Rows.Count - this._Top);
			}
			this._Row = 0;
		}

		public bool EOF { get { return this._Row >= this._Rows.Count; } }

		public object this[int iColumn]
		{
			get { return new List<string>(this._Rows[this._Row].Values)[iColumn]; }
		}

		public void MoveNext()
		{
			this._Row++;
		}

		public void Close()
		{
			this._Rows.Clear();
		}
	}
}
