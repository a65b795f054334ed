/*
 * Holds one LCBANKM row as a plain data object with no logic of its own. Each public property
 * reads and writes only its own private field, with no check or conversion, and carries an
 * AttributeMapping that pairs it with the LCBANKM column of the same name. The attributes are the
 * class's only link between property and column, so renaming a property leaves its column as it
 * is, while editing a ColumnName changes the pairing.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// The table LCBANKM: bank code and name, with the audit and security columns.
	/// </summary>
	public class LCBANKMEntity : EntityObject
	{
		/// <summary>
		/// Each field starts non-null: strings at "", both dates at DateTime.MinValue and the int
		/// at 0, so a new instance holds no nulls until a caller sets one.
		/// </summary>
		private string _LCBK_CODE = "";
		private string _LCBK_NAME01 = "";
		private DateTime _ZADD_DATE = DateTime.MinValue;
		private string _ZADD_USER = "";
		private DateTime _ZCHG_DATE = DateTime.MinValue;
		private string _ZCHG_USER = "";
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		private int _ZSECURITY_RIGHT = 0;

		/// <summary>
		/// The setter stores the value as given, null included, and every string property below
		/// works the same way.
		/// </summary>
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

		/// <summary>
		/// DateTime is a value type, so the two date properties never hold null, and one never set
		/// reads as DateTime.MinValue.
		/// </summary>
		[AttributeMapping(TableName="LCBANKM", ColumnName="ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get
			{
				return this._ZADD_DATE;
			}
			set
			{
				this._ZADD_DATE = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZADD_USER")]
		public string ZADD_USER
		{
			get
			{
				return this._ZADD_USER;
			}
			set
			{
				this._ZADD_USER = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get
			{
				return this._ZCHG_DATE;
			}
			set
			{
				this._ZCHG_DATE = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZCHG_USER")]
		public string ZCHG_USER
		{
			get
			{
				return this._ZCHG_USER;
			}
			set
			{
				this._ZCHG_USER = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get
			{
				return this._ZSECURITY_CODE1;
			}
			set
			{
				this._ZSECURITY_CODE1 = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get
			{
				return this._ZSECURITY_CODE2;
			}
			set
			{
				this._ZSECURITY_CODE2 = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get
			{
				return this._ZSECURITY_CODE3;
			}
			set
			{
				this._ZSECURITY_CODE3 = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get
			{
				return this._ZSECURITY_CODE4;
			}
			set
			{
				this._ZSECURITY_CODE4 = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get
			{
				return this._ZSECURITY_CODE5;
			}
			set
			{
				this._ZSECURITY_CODE5 = value;
			}
		}

		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get
			{
				return this._ZSECURITY_CODE6;
			}
			set
			{
				this._ZSECURITY_CODE6 = value;
			}
		}

		/// <summary>
		/// This is the only int column. The setter takes any int, negatives included, and 0 stands
		/// until one is set.
		/// </summary>
		[AttributeMapping(TableName="LCBANKM", ColumnName="ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get
			{
				return this._ZSECURITY_RIGHT;
			}
			set
			{
				this._ZSECURITY_RIGHT = value;
			}
		}
	}
}
