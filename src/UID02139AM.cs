/*
 * Handles LCBANKM table rows keyed by LCBK_CODE under the document code UID02139A. It checks and
 * fills UID02139AE fields, lists rows through the prepared QID02139A query, steps through single
 * records in key order, and inserts, updates and deletes them. Initialize must run once the base
 * class holds Trans, ZZLiveBlock and ZZLOGON_ID, because it passes these to the helper objects
 * that the other methods use. Search, Retrieves, AddNew, Update and Delete first ask
 * _DocsPermission for a right. They report failures by adding a LogisticException to the entity's
 * Exceptions list, not by throwing.
 */
namespace Ixlelin.UserPanel
{
    using System;
    using System.Collections.Generic;
    using Dot.StreamObject;
    using Ixlelin.Framework;
    using Ixlelin.Framework.Util;
    using Ixlelin.Framework.Business;
    public class UID02139AM : BLogic
    {
        /// <summary>
        /// Used as the source tag for every ZZTrace.Debug call in Retrieves.
        /// </summary>
        private const string ZFILE_NAME = "UID02139AM";
        private const string IXLELIN_EDITION = "MIN";
        /// <summary>
        /// objRetrieveEntity and objCondition are shared fields. Retrieves, Update and Delete each
        /// overwrite them, so their values are left over from the last such call.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;
        private List<EntityObject> objEntityContainer;
        private Condition objCondition;
        /// <summary>
        /// objDefault gets its UID_CODE in the constructor and its transaction in Initialize.
        /// Default reads per-column starting values from it.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        ZZDataPermission _DataPermission = new ZZDataPermission();
        ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        ZZSetting _Setting = new ZZSetting();
        XConvert _Convert = new XConvert();
        #region Set- Get -:  UID17500A
        public UID02139AM ()
        {
            // The code is UID02139A, without the trailing M. Search and the permission checks use
            // the same value.
            this.objDefault.UID_CODE = "UID02139A";
        }
        #endregion
        #region Initialize
        /// <summary>
        /// Copies the base class's block, transaction and logon id into each helper. Without this,
        /// the permission, default, convert and setting lookups would run with no transaction.
        /// </summary>
        public void Initialize ()
        {
            this.objDefault.ZZLiveBlock = this.ZZLiveBlock;
            this.objDefault.Trans = this.Trans;
            this.objDefault.ZZLOGON_ID = this.ZZLOGON_ID;
            this._Convert.ZZLiveBlock = this.ZZLiveBlock;
            this._Convert.Trans = this.Trans;
            this._DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            this._DataPermission.Trans = this.Trans;
            // The table name is set before DataAccessRight, so the rights loaded are those for
            // LCBANKM. AddNew repeats this pair before it reads ACCESS_AUTH.
            this._DataPermission.TABLE_NAME = "LCBANKM";
            this._DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            this._DataPermission.DataAccessRight();
            this._DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            this._DocsPermission.Trans = this.Trans;
            this._Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            this._Setting.Trans = this.Trans;
        }
        #endregion
        #region Verify
        /// <summary>
        /// Verify Value of columns.
        /// </summary>
        /// <param name="_Entity">UID02139AE</param>
        /// <returns>UID02139AE</returns>
        public UID02139AE Verify (UID02139AE _Entity)
        {
            // Only the code is normalised and trimmed, so a code of blanks counts as missing.
            // LCBK_NAME01 below is checked as received.
            _Entity.LCBK_CODE = this._Convert.ToString(_Entity.LCBK_CODE).Trim();
            if (Util.IsNullOrEmpty(_Entity.LCBK_CODE))
            {
                // Problems add up rather than stop the check. A record missing both code and name
                // comes back with two DataMiss exceptions.
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataMiss", "")
                );
            }
            if (Util.IsNullOrEmpty(_Entity.LCBK_NAME01))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_NAME01", "DataMiss", "")
                );
            }
            // Returns the same object it was given, changed in place. Callers such as AddNew
            // ignore the return value and read _Entity.Exceptions.
            return _Entity;
        }
        /// <summary>
        /// Verify Value of columns.
        /// </summary>
        /// <param name="_Entitys">List Of UID02139AE</param>
        /// <returns>List Of UID02139AE</returns>
        public List<UID02139AE> Verify (List<UID02139AE> _Entitys)
        {
            // The returned list is new, but it holds the same entity references as the input, each
            // verified in place.
            List<UID02139AE> objEntitys = new List<UID02139AE>();
            foreach (UID02139AE objEntity in _Entitys)
            {
                objEntitys.Add(
                    this.Verify(objEntity)
                );
            }
            return objEntitys;
        }
        #endregion
        #region Default
        /// <summary>
        /// Setting Defalut value of columns from UID_CODE, LOGON_USER_CODE, COLUMN_NAME and Earlier value.
        /// When is AddNew
        /// </summary>
        /// <param name="_Entity">UID02139AE</param>
        /// <returns>UID02139AE</returns>
        public UID02139AE Default (UID02139AE _Entity)
        {
            // Each column's current value goes to getDefault with its column name. The result
            // replaces the field, so the rule for keeping an earlier value lives in ZZDefault.
            _Entity.LCBK_CODE = this.objDefault.getDefault(
                "LCBK_CODE", _Entity.LCBK_CODE);
            _Entity.LCBK_NAME01 = this.objDefault.getDefault(
                "LCBK_NAME01", _Entity.LCBK_NAME01);
            return _Entity;
        }
        /// <summary>
        /// Setting Defalut value of columns from UID_CODE, LOGON_USER_CODE, COLUMN_NAME and Earlier value.
        /// When is AddNew
        /// </summary>
        /// <param name="_Entitys">List Of UID02139AE</param>
        /// <returns>List Of UID02139AE</returns>
        public List<UID02139AE> Default (List<UID02139AE> _Entitys)
        {
            List<UID02139AE> objEntitys = new List<UID02139AE>();
            foreach (UID02139AE objEntity in _Entitys)
            {
                objEntitys.Add(
                    this.Default(objEntity)
                );
            }
            return objEntitys;
        }
        #endregion
        #region Search
        ///<summary>
        ///ZEROF - Check data first
        ///</summary>
        public UID02139AE Search (XEventArgs objEventArgs, UID02139AE _Entity)
        {
            // Needs the ACCESS right on UID02139A. Without it the entity returns with only
            // NotAccessRight added and no query is run.
            if (!this._DocsPermission.AccessRight(
                "UID02139A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                    "UID02139A", "NotAccessRight", "")
                    );
                return _Entity;
            }
			ZZSQLStatement cZZSQLStatement = new ZZSQLStatement();
            cZZSQLStatement.Trans = Trans;
            cZZSQLStatement.UID_CODE = "UID02139A";
            cZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // The statement is limited to Top+1 rows, while the reader below stops at Top. With
            // Top 50 the SQL may return 51 rows, and at most 50 are read.
            cZZSQLStatement.Restrict = (objEventArgs.Top+1);
            cZZSQLStatement.Process("QID02139A");
            ZZQLite _zzQLite = cZZSQLStatement.oZZQLite;
            // Each of the three type/value pairs from the event data (T1/V1, T2/V2, T3/V3) becomes
            // a where clause. Make runs after all three are added, and SQLStatement is read only
            // after it.
            _zzQLite.AddXWhereClause("", objEventArgs.Data["T1"],
                objEventArgs.Data["V1"]);
            _zzQLite.AddXWhereClause("", objEventArgs.Data["T2"],
                objEventArgs.Data["V2"]);
            _zzQLite.AddXWhereClause("", objEventArgs.Data["T3"],
                objEventArgs.Data["V3"]);
            _zzQLite.Make();

            QueryRows queryRows = new QueryRows(Trans);
            queryRows.CommandText = _zzQLite.SQLStatement;
            queryRows.Top = objEventArgs.Top;
            queryRows.Open();
            Wxf _wxf = new Wxf();
			// The result columns are declared from the same AttributeMappings that later name each
			// row's values. This lets every name written in the loop below match a declared
			// column.
			_wxf.XDeclareStart();

            foreach (AttributeMapping _attributeMapping in _zzQLite.AttributeMappings)
            {
                _wxf.XDeclare(_attributeMapping);
            }
            _wxf.XDeclareFinal();
            ZZCOLUMN _zzCOLUMN = new ZZCOLUMN();
            _zzCOLUMN.Trans = Trans;
			string _PK_DATA;
            Object _value;
            int col_no;
            // Builds one result row per query row until the reader reports EOF.
            while (!queryRows.EOF)
            {
                // Reset for every row, so the key text never carries over from the previous
                // record.
                _PK_DATA = "";
                _wxf.AddNew();
                col_no = 0;
                foreach (AttributeMapping _attributeMapping in _zzQLite.AttributeMappings)
                {
                    // col_no pairs the reader's column index with the mapping's position. The
                    // query's column order must therefore match AttributeMappings.
                    _value = queryRows[col_no];
                    _wxf[_attributeMapping.Name] = _value;
                    // Loads the column's metadata for this table and column into _zzCOLUMN.
                    // PK_COLUMN_BIT is read straight after, so it describes the current column.
                    _zzCOLUMN.getDefault(
                        _attributeMapping.TableName,
                        _attributeMapping.ColumnName);
                    if (_zzCOLUMN.PK_COLUMN_BIT)
                    {
                        if (!_PK_DATA.Equals(""))
                        {
                            _PK_DATA += "|";
                        }
                        // Each key column adds a Base64 of "ColumnName=value". One key column
                        // gives a single segment with no separator. Two give "enc1|enc2", the bar
                        // coming from the check above.
                        _PK_DATA += ZZGeneral.Base64Encoder(
                        _attributeMapping.ColumnName
                        +"=" +_value);
                    }
                    col_no++;
                }
                // The joined key text is stored with the row before Update commits it to the
                // result.
                _wxf.PK_DATA = _PK_DATA;
                _wxf.Update();
                queryRows.MoveNext();
            }
            queryRows.Close();
            _Entity.Wxf = _wxf;
            return _Entity;
        }
        #endregion
        #region Retrieves
        /// <summary>
        /// Fetches one LCBANKM row for a navigation code in UDEF_CODE. It does this by building a
        /// condition and sort order on LCBK_CODE and copying the first returned row into _Entity.
        /// </summary>
        public UID02139AE Retrieves (XEventArgs objEventArgs, UID02139AE _Entity)
        {
            if (!this._DocsPermission.AccessRight(
                "UID02139A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                    "UID02139A", "NotAccessRight", "")
                    );
                return _Entity;
            }
            List<UID02139AE> objEntitys = new List<UID02139AE>();
            CriteriaRetrieve _criteriaRetrieve = new CriteriaRetrieve(
                typeof(Ixlelin.Entity.LCBANKMEntity));
            _criteriaRetrieve.Top = objEventArgs.Top;
            this.objCondition = _criteriaRetrieve.NewCondition();
            // The ZZOrderByAsc setting, defaulting to YES, sets the base direction. Every case
            // below flips its order or comparison relative to this flag.
            bool _OrderBy = _Setting.getBoolean("ZZOrderByAsc", "YES");
		    switch (objEventArgs.UDEF_CODE)
		    {
                #region FIRST
                case "FIRST":
                    //FD,ASC BD,DESC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
                #region LAST
                // Sorts against the base direction so the first row returned is the far end. With
                // codes A, B, C ascending, LAST yields C.
                case "LAST":
                    //FD,DESC BD,ASC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", !_OrderBy);
                    break;
                #endregion
                #region NEXT
                // When P_DATA is non-empty it replaces LCBK_CODE as the starting point. In
                // ascending mode from B, the filter is > B sorted ascending, so C comes first.
                case "NEXT":
                    //FD,ASC BD,DESC
                    if (_Entity.P_DATA == "")
                    {
                        if (_OrderBy)
                        {
						    objCondition.
                            GreaterThan("LCBK_CODE", _Entity.LCBK_CODE);
                        }
                        else
                        {
						    objCondition.
                            LessThan("LCBK_CODE", _Entity.LCBK_CODE);
                        }
                    }
                    else
                    {
                        if (_OrderBy)
                        {
						    objCondition.
                            GreaterThan("LCBK_CODE", _Entity.P_DATA);
                        }
                        else
                        {
						    objCondition.
                            LessThan("LCBK_CODE", _Entity.P_DATA);
                        }
                    }
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
                #region PREV
                // Mirrors NEXT but only uses LCBK_CODE, not P_DATA. In ascending mode from B, the
                // filter is < B sorted descending, so A comes first.
                case "PREV":
                    //FD,ASC BD,DESC
                    if (!_OrderBy)
                    {
                        objCondition.
                        GreaterThan("LCBK_CODE", _Entity.LCBK_CODE);
                    }
                    else
                    {
                        objCondition.
                        LessThan("LCBK_CODE", _Entity.LCBK_CODE);
                    }
                    _criteriaRetrieve.OrderBy("LCBK_CODE", !_OrderBy);
                    break;
                #endregion
                #region CANCEL
                // CANCEL adds no filter, so it returns the first row in base order.
                case "CANCEL":
                    //FD,ASC BD,DESC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
                #region LOOKUP
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" +
                        objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" +
                        objEventArgs.Data["LOOKUP_DATA"]);
                    //START : LOOKUP_COLUMN_NAME AND LOOKUP_DATA.
                    string LookupColumns = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string LookupData = objEventArgs.Data["LOOKUP_DATA"];
                    // The appended semicolon ends the list. For example, "A;B" becomes "A;B;" and
                    // splits into "A", "B" and an empty last entry, each of which goes through the
                    // loop.
                    LookupColumns = LookupColumns+";";
                    string[] LookupColumnNames = LookupColumns.Split(
                        new char[]{';'});
                    string LookupColumn;
                    for (int LookupIndex = 0; LookupIndex < LookupColumnNames.Length; LookupIndex++)
                    {
                        LookupColumn = LookupColumnNames[LookupIndex];
                        // When the event data holds more than one entry, each column gets its own
                        // sub-condition from NewCondition. Otherwise the expressions are added to
                        // the main condition itself.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition _c = objCondition.NewCondition();
                            _c.Expression(LookupColumn, LookupData);
                        }
                        else
                        {
                            objCondition.Expression(LookupColumn, LookupData);
                        }
                    }
                    //END : LOOKUP_COLUMN_NAME AND LOOKUP_DATA.
                    //FD,ASC BD,DESC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
                #region ACTIVETAB
                case "ACTIVETAB":
                    // An empty LCBK_CODE adds no filter, so this and the default case then return
                    // the first row in base order.
                    if (_Entity.LCBK_CODE != "")
                    {
						objCondition.
                        Equals("LCBK_CODE", _Entity.LCBK_CODE);
                    }
                    //FD,ASC BD,DESC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
                #region Default
                default:
                    if (_Entity.LCBK_CODE != "")
                    {
						objCondition.
                        Equals("LCBK_CODE", _Entity.LCBK_CODE);
                    }
                    //FD,ASC BD,DESC
                    _criteriaRetrieve.OrderBy("LCBK_CODE", _OrderBy);
                    break;
                #endregion
            }
            // Runs on the condition the switch has just filled, before the retrieve, so the query
            // carries both the navigation filter and the data-permission handling.
            this._DataPermission.AccessCondition(
                this.objCondition);
            // Limited by the Top value set on the criteria above.
            List<Ixlelin.Entity.LCBANKMEntity> _entities =
                this.Trans.RetrieveEntitys<Ixlelin.Entity.LCBANKMEntity>(_criteriaRetrieve);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" +
                _entities.Count);
            #region EOF and BOF
            // An empty result ends the call with a NEXT/PREV/FIRST/LAST-specific exception. NEXT
            // gives DataEOF, PREV gives DataBOF, and FIRST or LAST gives DataBlank.
            if (_entities.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                //EOF
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataEOF", "DataEOF")
                );
                return _Entity;
            }
            else if (_entities.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                //BOF
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataBOF", "DataBOF")
                );
                return _Entity;
            }
            else if (_entities.Count == 0 && (
                objEventArgs.UDEF_CODE == "FIRST"
                || objEventArgs.UDEF_CODE == "LAST")
                )
            {
                //BLANK
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataBlank", "DataBlank")
                );
                return _Entity;
            }
            #endregion
            #region Lookup
            if(
                _entities.Count == 0
                && objEventArgs.UDEF_CODE == "LOOKUP")
            {
                //BLANK
            }
            #endregion
            #region ActiveTab
            // The LOOKUP block above stands apart from this chain. Any code with at least one row,
            // LOOKUP included, reaches the final else that copies the record.
            if(
                _entities.Count == 0
                && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
                //BLANK
            }
            #endregion
            else if (_entities.Count == 0)
            {
                // With no rows, only CANCEL changes the entity. It marks the entity Verified
                // without loading data, and every other code returns it unchanged.
                if (objEventArgs.UDEF_CODE == "CANCEL")
                {
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
            }
            else
            {
                // Only the first row is used; the sort order chosen above decides which record
                // that is.
                Ixlelin.Entity.LCBANKMEntity objEntity = _entities[0];
				// Switches on the ZZTrace debug flag each time a row is copied.
				Dot.StreamObject.ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.LCBK_CODE = objEntity.LCBK_CODE;
                _Entity.LCBK_NAME01 = objEntity.LCBK_NAME01;
                // Audit dates are turned into strings through _Convert for the entity's UZ*
                // fields.
                _Entity.UZADD_DATE = this._Convert.ToDateTimeString(objEntity.ZADD_DATE);
                _Entity.UZADD_USER = objEntity.ZADD_USER;
                _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                _Entity.USECURITY_RIGHT = objEntity.ZSECURITY_RIGHT;
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }
        #endregion
        #region AddNew
        /// <summary>
        /// Insert Data into DB
        /// </summary>
        /// <param name="_Entity">UID02139AE</param>
        /// <returns>UID02139AE</returns>
        public UID02139AE AddNew (UID02139AE _Entity)
        {
            // Needs the ADDNEW right.
            if (!this._DocsPermission.AccessRight(
                "UID02139A", this.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                    "UID02139A", "NotAddnewRight", "")
                    );
                return _Entity;
            }
            _Entity.ATVT_CODE = "ADDNEW";
            // ATVT_CODE is set first and Verify then adds its exceptions. Any exception already on
            // the entity also stops the insert here.
            this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            Ixlelin.Entity.LCBANKMEntity objEntity = new Ixlelin.Entity.LCBANKMEntity();
            ZZHDKeyLib zGenerateKey = new ZZHDKeyLib();
            zGenerateKey.Trans = this.Trans;
            objEntity.LCBK_CODE = _Entity.LCBK_CODE;
            // Loads by key into objEntity. Verified true means a row with this code already
            // exists, which is reported as DataExist with the code as detail.
            this.Trans.RetrieveEntity(objEntity);
            if (objEntity.Verified)
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataExist",
                        _Entity.LCBK_CODE)
                );
                return _Entity;
            }
            // Stamps the creator and time on the new row.
            objEntity.ZADD_DATE = DateTime.Now;
            objEntity.ZADD_USER = this.ZZLOGON_ID;
            // Reloads LCBANKM rights so ACCESS_AUTH is current. The six security codes and the
            // right read from it are written onto the new row.
            this._DataPermission.TABLE_NAME = "LCBANKM";
            this._DataPermission.DataAccessRight();
            objEntity.ZSECURITY_CODE1
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objEntity.ZSECURITY_CODE2
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objEntity.ZSECURITY_CODE3
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objEntity.ZSECURITY_CODE4
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objEntity.ZSECURITY_CODE5
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objEntity.ZSECURITY_CODE6
                = this._DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objEntity.ZSECURITY_RIGHT
                = this._DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            // Mirrors the audit and security values onto the entity before saving, so the caller
            // sees what the row will hold.
            _Entity.UZADD_DATE = this._Convert.ToDateTimeString(objEntity.ZADD_DATE);
            _Entity.UZADD_USER = objEntity.ZADD_USER;
            _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(objEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
            _Entity.USECURITY_RIGHT = objEntity.ZSECURITY_RIGHT;
            objEntity.LCBK_CODE = _Entity.LCBK_CODE;
            objEntity.LCBK_NAME01 = _Entity.LCBK_NAME01;
            // The key and name are copied last, then the row is saved; the entity is marked
            // Verified only after SaveChanges returns.
            this.Trans.SaveChanges(objEntity);
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }
        #endregion
        #region Update
        /// <summary>
        /// Update Data into DB
        /// </summary>
        /// <param name="_Entity">UID02139AE</param>
        /// <returns>UID02139AE</returns>
        public UID02139AE Update (UID02139AE _Entity)
        {
            // Needs the UPDATE right.
            if (!this._DocsPermission.AccessRight(
                "UID02139A", this.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                    "UID02139A", "NotUpdateRight", "")
                    );
                return _Entity;
            }
            _Entity.ATVT_CODE = "UPDATE";
            // An empty code gets DataMiss here. Verify then runs as well, and any exception ends
            // the update before the database is read.
            if (_Entity.LCBK_CODE == "")
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataMiss", "")
                );
            }
            this.Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            //START : AUTHORIZATION_CHECK
            objRetrieveEntity = new CriteriaRetrieve(
                typeof(Ixlelin.Entity.LCBANKMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("LCBK_CODE", _Entity.LCBK_CODE);
            // The data-permission object receives the key condition before the retrieve, so the
            // lookup runs with the update rules applied.
            this._DataPermission.UpdateCondition(objCondition);
            EntityObject objECommonEntity
                = this.Trans.RetrieveEntity(objRetrieveEntity);
            // Both a null result and an entity that is not Verified are reported as DataNotFd, and
            // nothing is saved.
            if (objECommonEntity != null)
            {
                Ixlelin.Entity.LCBANKMEntity objEntity
                    = (Ixlelin.Entity.LCBANKMEntity) objECommonEntity;
                if (objEntity.Verified)
                {
                    // Only the change stamp, code and name are written. Creation data and security
                    // codes keep their stored values, and those stored values are then copied back
                    // to the entity.
                    objEntity.ZCHG_DATE = DateTime.Now;
                    objEntity.ZCHG_USER = this.ZZLOGON_ID;
                    objEntity.LCBK_CODE = _Entity.LCBK_CODE;
                    objEntity.LCBK_NAME01 = _Entity.LCBK_NAME01;
                    this.Trans.SaveChanges(objEntity);
                    _Entity.UZADD_DATE = this._Convert.ToDateTimeString(objEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = this._Convert.ToDateTimeString(objEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;
                    _Entity.USECURITY_RIGHT = objEntity.ZSECURITY_RIGHT;
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(
                        new LogisticException(
                            "LCBK_CODE", "DataNotFd", "")
                    );
                }
            }
            else
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataNotFd","")
                );
            }
            return _Entity;
        }
        #endregion
        #region Delete
        /// <summary>
        /// Delete Data into DB
        /// </summary>
        /// <param name="_Entity">UID02139AE</param>
        /// <returns>UID02139AE</returns>
        public UID02139AE Delete (UID02139AE _Entity)
        {
            // Needs the DELETE right. Unlike AddNew and Update, Delete does not call Verify and
            // checks only that the code is non-empty.
            if (!this._DocsPermission.AccessRight(
                "UID02139A", this.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                    "UID02139A", "NotDeleteRight", "")
                    );
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";
            if (_Entity.LCBK_CODE == "")
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                        "LCBK_CODE", "DataMiss", "")
                );
                return _Entity;
            }
            //START : AUTHORIZATION_CHECK
            objRetrieveEntity = new CriteriaRetrieve(
                typeof(Ixlelin.Entity.LCBANKMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("LCBK_CODE", _Entity.LCBK_CODE);
            // Gives the key condition to the data-permission delete rules before the row is looked
            // up.
            this._DataPermission.DeleteCondition(objCondition);
            EntityObject objECommonEntity = 
                this.Trans.RetrieveEntity(objRetrieveEntity);
            if (objECommonEntity != null)
            {
                if (objECommonEntity.Verified)
                {
                    // The row is deleted through the transaction. On success the entity gets no
                    // status change, so an empty Exceptions list is the only sign that the delete
                    // went through.
                    this.Trans.DeleteEntity(objECommonEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(
                        new LogisticException(
                            "LCBK_CODE", "DataNotFd", "")
                    );
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(
                    new LogisticException(
                            "LCBK_CODE", "DataNotFd","")
                );
            }
            return _Entity;
        }
        #endregion
        #region UserDefine
        /// <summary>
        /// Returns the entity untouched; cMethod is not read.
        /// </summary>
        public UID02139AE UserDefine(XEventArgs cMethod, UID02139AE _Entity)
        {
            return _Entity;
        }
        #endregion
    }
}
