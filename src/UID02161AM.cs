/*
 * Maintains rows that pair two part numbers, ASSM_NO and ITEM_NO, each of which must exist in
 * PARTBLM and may not equal the other. Each row also carries a quantity, a unit checked against
 * UOMTBLM, a scrap rate and three text fields. Initialize must run first, because it is the only
 * place the helper objects receive the transaction, live block and logon id. Verify and Default
 * check or fill a row against the master tables, and Retrieves and Search read rows for browsing
 * and listing. AddNew, Update and Delete check screen rights, run Verify where they use it, and
 * then write through Trans. All methods reuse the objRetrieveEntity, objCondition and
 * objEntityContainer fields and switch _DataPermission.TABLE_NAME, so every lookup rebuilds its
 * criteria and resets the table name first. Most failures come back as entries in
 * _Entity.Exceptions rather than thrown exceptions.
 */
namespace Ixlelin.UserPanel
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Web;
  using Dot.StreamObject;
  using Ixlelin.Framework;
  using Ixlelin.Framework.Util;
  using Ixlelin.Framework.Business;
  using Ixlelin.Entity;
  /// <summary>
  /// ZZLiveBlock, Trans and ZZLOGON_ID are not declared here, so they come from the BLogic base,
  /// and every read and write below runs through that Trans.
  /// </summary>
  public class UID02161AM : Ixlelin.Framework.Business.BLogic
  {
    /// <summary>
    /// Tag passed as the first argument to every ZZTrace.Debug call in this class.
    /// </summary>
    private const string ZFILE_NAME = "UID02161AM";
    private const string IXLELIN_EDITION = "MIN";
    /// <summary>
    /// Scratch criteria, results and condition shared by every lookup; each lookup overwrites all
    /// three, so none of them holds a value that lasts across steps.
    /// </summary>
    private CriteriaRetrieve objRetrieveEntity;
    private List<EntityObject> objEntityContainer;
    private Condition objCondition;
    /// <summary>
    /// Supplies configured default values in Default; its UID_CODE is set in the constructor and
    /// its transaction in Initialize.
    /// </summary>
    private ZZDefault objDefault = new ZZDefault();
    /// <summary>
    /// Adds data-permission filters to conditions. TABLE_NAME decides which table's rules apply,
    /// and lookups here move it among EBOMTBM, PARTBLM and UOMTBLM.
    /// </summary>
    private ZZDataPermission _DataPermission = new ZZDataPermission();
    /// <summary>
    /// Answers the screen-level rights (ACCESS, ADDNEW, UPDATE, DELETE) checked at the top of each
    /// public operation.
    /// </summary>
    private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
    private ZZSetting _Setting = new ZZSetting();
    private XConvert _Convert = new XConvert();

    public UID02161AM()
    {
      objDefault.UID_CODE = "UID02161A";
    }

    /// <summary>
    /// Copies the base class's live block, transaction and logon id into the helpers and loads the
    /// EBOMTBM data rights. No other code shown sets Trans on these helpers, so calling another
    /// method first leaves them without a transaction.
    /// </summary>
    public void Initialize()
    {
      objDefault.ZZLiveBlock = ZZLiveBlock;
      objDefault.Trans = Trans;
      objDefault.ZZLOGON_ID = ZZLOGON_ID;

      _Convert.ZZLiveBlock = ZZLiveBlock;
      _Convert.Trans = Trans;
      
      _DataPermission.ZZLiveBlock = ZZLiveBlock;
      _DataPermission.Trans = Trans;
      _DataPermission.TABLE_NAME = "EBOMTBM";
      _DataPermission.ZZLOGON_ID = ZZLOGON_ID;
      // Loads the rights for EBOMTBM; AddNew calls this again later and reads the security codes
      // for a new row from ACCESS_AUTH.
      _DataPermission.DataAccessRight();

      _DocsPermission.ZZLiveBlock = ZZLiveBlock;
      _DocsPermission.Trans = Trans;
      
      _Setting.ZZLOGON_ID = ZZLOGON_ID;
      _Setting.Trans = Trans;
    }

    /// <summary>
    /// Checks one row in a fixed order: a self-reference test that throws, then trimming and
    /// required-field checks that collect DataMiss entries, then master-table lookups that collect
    /// DataNotFd. Later checks still run after earlier ones have added exceptions, so a caller sees
    /// every problem at once. The same object comes back, changed in place.
    /// </summary>
    public UID02161AE Verify(UID02161AE _Entity)
    {
      #region Ixlelin.Entity.EBOMTBM Own Verify

      // Keys are compared trimmed and regardless of case, so spaces or case hide no line that
      // names itself. It throws, so such a line ends the whole call with no collected exceptions.
      if (String.Equals(_Entity.ASSM_NO?.Trim(), _Entity.ITEM_NO?.Trim(), StringComparison.OrdinalIgnoreCase))
      {
        throw new LogisticException("ITEM_NO", "AddItSelf", _Entity.ASSM_NO + "," + _Entity.ITEM_NO);
      }

      if (_Entity.UOM_ENG == "")
      {
      }

      #endregion

      #region Ixlelin.Entity.EBOMTBM Compulsory Verify

      // Trimming happens before the emptiness checks, so a key of only spaces counts as missing.
      // For example, ASSM_NO "   " becomes "" and produces DataMiss. The trimmed value is also
      // what gets saved.
      _Entity.ASSM_NO = _Entity.ASSM_NO.Trim();
      _Entity.ITEM_NO = _Entity.ITEM_NO.Trim();

      if (Util.IsNullOrEmpty(_Entity.ASSM_NO))
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataMiss", ""));
      }

      if (Util.IsNullOrEmpty(_Entity.ITEM_NO))
      {
        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
      }

      // ENG_QPE is only tested for presence; nothing here checks its range or sign.
      if (Util.IsNullOrEmpty(_Entity.ENG_QPE))
      {
        _Entity.Exceptions.Add(new LogisticException("ENG_QPE", "DataMiss", ""));
      }


      #endregion

      #region Ixlelin.Entity.EBOMTBM FX Verify

      // On a verified hit, the key is replaced with the master's own ITEM_NO, so the row keeps the
      // master's stored form of the key. A miss and an unverified result give the same DataNotFd,
      // carrying the value that was searched for.
      if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

        if (objEntityContainer.Count == 0)
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", _Entity.ASSM_NO));
        }
        else
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          {
            _Entity.ASSM_NO = objFxEntity.ITEM_NO;
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", _Entity.ASSM_NO));
          }
        }//end ixlelin fx
      }

      if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

        if (objEntityContainer.Count == 0)
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", _Entity.ASSM_NO));
        }
        else
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          {
            _Entity.ASSM_NO = objFxEntity.ITEM_NO;
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", _Entity.ASSM_NO));
          }
        }//end ixlelin fx
      }

      // Runs the same PARTBLM check for the component key, reporting under ITEM_NO.
      if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

        if (objEntityContainer.Count == 0)
        {
          _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
        }
        else
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          {
            _Entity.ITEM_NO = objFxEntity.ITEM_NO;
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
          }
        }//end ixlelin fx
      }

      if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

        if (objEntityContainer.Count == 0)
        {
          _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
        }
        else
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          {
            _Entity.ITEM_NO = objFxEntity.ITEM_NO;
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataNotFd", _Entity.ITEM_NO));
          }
        }//end ixlelin fx
      }

      // Checks the unit only when one is given; an empty UOM_ENG passes Verify without error.
      if (!Util.IsNullOrEmpty(_Entity.UOM_ENG))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.UOMTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("UOM_CODE", _Entity.UOM_ENG);

        _DataPermission.TABLE_NAME = "UOMTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

        if (objEntityContainer.Count == 0)
        {
          _Entity.Exceptions.Add(new LogisticException("UOM_ENG", "DataNotFd", _Entity.UOM_ENG));
        }
        else
        { //length of objEntityContainer > 0
          Ixlelin.Entity.UOMTBLMEntity objFxEntity = (Ixlelin.Entity.UOMTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          {
            _Entity.UOM_ENG = objFxEntity.UOM_CODE;
          }
          else
          {
            _Entity.Exceptions.Add(new LogisticException("UOM_ENG", "DataNotFd", _Entity.UOM_ENG));
          }
        }//end ixlelin fx
      }


      #endregion

      #region User Defined Verify

      #endregion

      return _Entity;
    }//END Verify(UID02161AE _Entity)

    /// <summary>
    /// Verifies each entry in order and gathers the returned objects, which are the same objects
    /// passed in, into a new list. One entry's exceptions do not stop the rest, but a
    /// self-reference throw ends the whole loop. An empty list gives an empty list.
    /// </summary>
    public List<UID02161AE> Verify(List<UID02161AE> _Entitys)
    {
			List<UID02161AE> objEntities = new List<UID02161AE>();

			foreach (UID02161AE _Entity in _Entitys)
			{
				objEntities.Add(Verify(_Entity));
			}

			return objEntities;
    }//END Verify(List<UID02161AE> _Entitys)

    /// <summary>
    /// Passes each editable field through objDefault.getDefault with its current value, then fills
    /// names and units from PARTBLM for whichever keys are set. It adds no exceptions: a missing or
    /// unverified part leaves those fields as they were.
    /// </summary>
    public UID02161AE Default(UID02161AE _Entity)
    {
      #region

      _Entity.ASSM_UOM = objDefault.getDefault("ASSM_UOM", _Entity.ASSM_UOM);
      _Entity.ASSM_NAME02 = objDefault.getDefault("ASSM_NAME02", _Entity.ASSM_NAME02);
      // ITEM_NO is defaulted before the part lookups below run, so a configured default item can
      // drive the ITEM_NAME and unit fill-in. ASSM_NO is not defaulted here.
      _Entity.ITEM_NO = objDefault.getDefault("ITEM_NO", _Entity.ITEM_NO);
      _Entity.ITEM_NAME01 = objDefault.getDefault("ITEM_NAME01", _Entity.ITEM_NAME01);
      _Entity.UOM_CODE = objDefault.getDefault("UOM_CODE", _Entity.UOM_CODE);
      _Entity.ITEM_NAME02 = objDefault.getDefault("ITEM_NAME02", _Entity.ITEM_NAME02);
      _Entity.ENG_QPE = objDefault.getDefault("ENG_QPE", _Entity.ENG_QPE);
      _Entity.UOM_ENG = objDefault.getDefault("UOM_ENG", _Entity.UOM_ENG);
      _Entity.SCRAP_RATE = objDefault.getDefault("SCRAP_RATE", _Entity.SCRAP_RATE);
      _Entity.BOM_REFX = objDefault.getDefault("BOM_REFX", _Entity.BOM_REFX);
      _Entity.BOM_LOCX = objDefault.getDefault("BOM_LOCX", _Entity.BOM_LOCX);
      _Entity.BOM_RMKS = objDefault.getDefault("BOM_RMKS", _Entity.BOM_RMKS);

      ZZTrace.Debug(ZFILE_NAME, "_Entity.ASSM_NO=" + _Entity.ASSM_NO);
      if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
        if (objEntityContainer.Count > 0)
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          { //exist data in objFxEntity
            // Overwrites ASSM_NAME02 and ASSM_UOM even when getDefault filled them above, so a
            // found part's values win over configured defaults.
            _Entity.ASSM_NO = objFxEntity.ITEM_NO;
            _Entity.ASSM_NAME01 = objFxEntity.ITEM_NAME01;
            _Entity.ASSM_NAME02 = objFxEntity.ITEM_NAME02;
            _Entity.ASSM_UOM = objFxEntity.UOM_CODE;

          }//END if(objFxEntity.Verified)
          else
          { //not exist data in objFxEntity 
          }//END if(objFxEntity.Verified)
        }
        else
        { //length of objEntityContainer = 0
        }
      }//END ixlelin fx


      ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
      if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
        if (objEntityContainer.Count > 0)
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          { //exist data in objFxEntity
            _Entity.ITEM_NO = objFxEntity.ITEM_NO;
            _Entity.ITEM_NAME01 = objFxEntity.ITEM_NAME01;
            _Entity.ITEM_NAME02 = objFxEntity.ITEM_NAME02;
            _Entity.UOM_CODE = objFxEntity.UOM_CODE;
            // Here UOM_ENG is always set to the part's unit. Retrieves, AddNew and Update fill it
            // only when it is empty.
            _Entity.UOM_ENG = objFxEntity.UOM_CODE;

          }//END if(objFxEntity.Verified)
          else
          { //not exist data in objFxEntity 
          }//END if(objFxEntity.Verified)
        }
        else
        { //length of objEntityContainer = 0
        }
      }//END ixlelin fx



      #endregion

      return _Entity;
    }//END Default(UID02161AE _Entity)

    /// <summary>
    /// Applies Default to each entry in order and returns a new list holding the same objects.
    /// </summary>
    public List<UID02161AE> Default(List<UID02161AE> _Entitys)
    {
			List<UID02161AE> objEntities = new List<UID02161AE>();

			foreach (UID02161AE _Entity in _Entitys)
			{
				objEntities.Add(Default(_Entity));
			}

			return objEntities;
    }//END Default(List<UID02161AE> _Entitys)

    /// <summary>
    /// Lists rows for the screen through the configured query QID02161A instead of entity
    /// retrieval. It fills a Wxf grid with one record per result row, each tagged with a key string
    /// built from the primary-key columns. Without ACCESS right, it returns at once with
    /// NotAccessRight and no Wxf set.
    /// </summary>
    public UID02161AE Search(XEventArgs objEventArgs, UID02161AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02161A", ZZLOGON_ID, "ACCESS"))
      {
        _Entity.Exceptions.Add(new LogisticException("UID02161A", "NotAccessRight", ""));
        return _Entity;
      }

      ZZSQLStatement cZZSQLStatement = new ZZSQLStatement();
      cZZSQLStatement.Trans = Trans;
      cZZSQLStatement.UID_CODE = "UID02161A";
      cZZSQLStatement.ZZLiveBlock = ZZLiveBlock;
      // Allows one row beyond the requested Top to be read; for example, Top 50 gives Restrict 51,
      // which QueryRows.Top below also uses.
      cZZSQLStatement.Restrict = objEventArgs.Top + 1;
      cZZSQLStatement.Process("QID02161A");
      ZZQLite oZZQLite = cZZSQLStatement.oZZQLite;

      // Adds up to three filters, each built from a type/value pair that the caller sends as
      // T1/V1, T2/V2 and T3/V3.
      oZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
      oZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
      oZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
      oZZQLite.Make();

      QueryRows objQueryRows = new QueryRows(Trans);

      objQueryRows.CommandText = oZZQLite.SQLStatement;
      // The reader reads as many rows as the statement is limited to.
      objQueryRows.Top = cZZSQLStatement.Restrict;
      objQueryRows.Open();

      // Every column must be declared, and XDeclareFinal called, before the first AddNew; the
      // columns take the order of AttributeMappings.
      Wxf objWxf = new Wxf();
      objWxf.XDeclareStart();

      foreach (AttributeMapping objAttributeMapping in oZZQLite.AttributeMappings)
      {
        objWxf.XDeclare(objAttributeMapping);
      }

      objWxf.XDeclareFinal();

      ZZCOLUMN cZZCOLUMN = new ZZCOLUMN();
      cZZCOLUMN.Trans = Trans;

      String strRecordKey = "";

      // The increment part of the loop finishes each row: it stores the key built for that row in
      // PK_DATA, commits it with Update, and then advances the reader. The body must therefore
      // leave strRecordKey complete.
      for(; !objQueryRows.EOF; objWxf.PK_DATA=strRecordKey, objWxf.Update(), objQueryRows.MoveNext())
      {
        strRecordKey = "";
        objWxf.AddNew();

        // Reader column i is matched to mapping i, so the query's select order and
        // AttributeMappings must agree.
        for (Int32 i=0; i<oZZQLite.AttributeMappings.Count; ++i)
        {
          AttributeMapping objAttributeMapping = oZZQLite.AttributeMappings[i];
          Object objValue = objQueryRows[i];

          objWxf[objAttributeMapping.Name] = objValue;

          // Loads the column's metadata from the mapping's table and column names; PK_COLUMN_BIT
          // then tells whether it is part of the primary key.
          cZZCOLUMN.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);

          if (cZZCOLUMN.PK_COLUMN_BIT)
          {
            if (strRecordKey != "") strRecordKey += "|";
            // Each key column becomes Base64 of "COLUMN=value", and the parts are joined with "|".
            // For example, key columns ASSM_NO=A1 and ITEM_NO=B2 give Base64("ASSM_NO=A1") + "|" +
            // Base64("ITEM_NO=B2").
            strRecordKey += ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + objValue);
          }//END RecordKey
        }
      }

      objQueryRows.Close();          

      _Entity.Wxf = objWxf;

      return _Entity;      
    }//END Search(XEventArgs objEventArgs, UID02161AE _Entity)

    /// <summary>
    /// Reads one EBOMTBM row for record navigation, chosen by objEventArgs.UDEF_CODE. Each case
    /// builds a filter and an ASSM_NO order so that the wanted row comes first; only that first row
    /// is copied back. Part names and units are then filled from PARTBLM, and the entity is marked
    /// Verified. When no row is found, each navigation code reports its own way.
    /// </summary>
    public UID02161AE Retrieves(XEventArgs objEventArgs, UID02161AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02161A", ZZLOGON_ID, "ACCESS"))
      {
        _Entity.Exceptions.Add(new LogisticException("UID02161A", "NotAccessRight", ""));
        return _Entity;
      }

      objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.EBOMTBMEntity));
      objRetrieveEntity.Top = objEventArgs.Top; 
      objCondition = objRetrieveEntity.NewCondition();

      
   
      // OrderByASC sets the direction of ASSM_NO ordering in every case, and it flips which
      // comparison NEXT and PREV use.
      Boolean OrderByASC = _Setting.getBoolean("ZZOrderByAsc", "YES");

      switch (objEventArgs.UDEF_CODE)
      {
        case "FIRST":
          objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);
          break;

        case "LAST":
          // The reversed order puts the last assembly number first, so taking the first result
          // gives the last row.
          objRetrieveEntity.OrderBy("ASSM_NO", !OrderByASC);
          break;

        // P_DATA, when not empty, sets the starting position instead of ASSM_NO. Only ASSM_NO is
        // compared, so the step moves to the next assembly number, not to the next ITEM_NO under
        // the same one. For example, with ascending order and ASSM_NO "A100", the filter is
        // ASSM_NO > "A100", sorted ascending.
        case "NEXT":
          if (_Entity.P_DATA == "")
          {
            if (OrderByASC)
            {
              objCondition.GreaterThan("ASSM_NO", _Entity.ASSM_NO);
            }
            else
            {
              objCondition.LessThan("ASSM_NO", _Entity.ASSM_NO);
            }
          }
          else
          {
            if (OrderByASC)
            {
              objCondition.GreaterThan("ASSM_NO", _Entity.P_DATA);
            }
            else
            {
              objCondition.LessThan("ASSM_NO", _Entity.P_DATA);
            }
          }

          objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);
          break;

        // Uses the opposite comparison and the reversed order, so the first result is the nearest
        // lower key; with ascending order and "A100", that is the largest ASSM_NO below "A100".
        case "PREV":
          if (OrderByASC)
          {
            objCondition.LessThan("ASSM_NO",  _Entity.ASSM_NO);
          }
          else
          {
            objCondition.GreaterThan("ASSM_NO",  _Entity.ASSM_NO);
          }

          objRetrieveEntity.OrderBy("ASSM_NO", !OrderByASC);
          break;

        // Returns the first row in order, with no filter beyond data permissions.
        case "CANCEL":
          objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);
          break;

        case "LOOKUP":
          {
            ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME..." + "[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
            ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA..." + "[" + objEventArgs.Data["LOOKUP_DATA"]);

            String LOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
            String LOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];

            // The appended ";" always leaves an empty last element: "COL_A;COL_B" splits into
            // "COL_A", "COL_B" and "", and that empty name is passed to Expression like the
            // others.
            LOOKUP_COLUMN_NAME += ";";
            string[] LOOKUP_COLUMN_NAMES = LOOKUP_COLUMN_NAME.Split(';');

            for (Int32 i = 0; i < LOOKUP_COLUMN_NAMES.Length; ++i)
            {
              string strLOOKUPColumnName = LOOKUP_COLUMN_NAMES[i];

              // When Data holds more than one entry, each column gets its own sub-condition from
              // objCondition.NewCondition; otherwise expressions are added to objCondition
              // directly.
              if (objEventArgs.Data.Count > 1)
              {
                Condition objLKUPCondition = objCondition.NewCondition();
                objLKUPCondition.Expression(strLOOKUPColumnName, LOOKUP_DATA);
              }
              else
              {
                objCondition.Expression(strLOOKUPColumnName, LOOKUP_DATA);
              }
            }

            objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);
          }
          break;
          
        // ACTIVETAB filters by whichever key parts are non-empty, as the default case does. With
        // both empty it returns the first line overall.
        case "ACTIVETAB":
          if (_Entity.ASSM_NO != "")
          {
            objCondition.Equals("ASSM_NO", _Entity.ASSM_NO);
          }
          if (_Entity.ITEM_NO != "")
          {
            objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
          }
          objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);
          break;

        // Any other code, including an empty one, filters by whichever key parts are non-empty.
        default:
          if (_Entity.ASSM_NO != "")
          {
            objCondition.Equals("ASSM_NO", _Entity.ASSM_NO);
          }          
          if (_Entity.ITEM_NO != "")
          {
            objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
          }
          objRetrieveEntity.OrderBy("ASSM_NO", OrderByASC);

          break;
      }

      // An earlier lookup on this instance leaves TABLE_NAME on PARTBLM or UOMTBLM.
      _DataPermission.TABLE_NAME = "EBOMTBM";
      _DataPermission.AccessCondition(objCondition);

      List<Ixlelin.Entity.EBOMTBMEntity> objEBOMContainer = Trans.RetrieveEntitys<Ixlelin.Entity.EBOMTBMEntity>(objRetrieveEntity);
      ZZTrace.Debug(ZFILE_NAME, "...123456..." + "[" + objEBOMContainer.Count);

      // With no row, NEXT gives DataEOF, PREV gives DataBOF, and FIRST or LAST give DataBlank.
      // LOOKUP and unlisted codes return the entity unchanged and not marked Verified. ACTIVETAB
      // returns silently, and CANCEL marks the entity Verified without loading anything.
      if (objEBOMContainer.Count == 0)
      {
        if (objEventArgs.UDEF_CODE == "NEXT")
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataEOF", "DataEOF"));
          return _Entity;
        }
        else if (objEventArgs.UDEF_CODE == "PREV")
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataBOF", "DataBOF"));
          return _Entity;
        }
        else if ((objEventArgs.UDEF_CODE == "FIRST") || (objEventArgs.UDEF_CODE == "LAST"))
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataBlank", "DataBlank"));
          return _Entity;
        }
        else if (objEventArgs.UDEF_CODE == "LOOKUP")
        {
        }
        else if (objEventArgs.UDEF_CODE == "ACTIVETAB")
        {
          return _Entity;
        }
        else if (objEventArgs.UDEF_CODE == "CANCEL")
        {
          _Entity.DATA_STATUS_CODE = "Verified";
        }
      }
      else
      {
        Ixlelin.Entity.EBOMTBMEntity objEntity = objEBOMContainer[0];

        // Sets ZZTrace.IXLELIN_DEBUG_LOG to true. No code shown here sets it back, so it stays on
        // after the first successful read.
        ZZTrace.IXLELIN_DEBUG_LOG = true;
        
        _Entity.ASSM_NO = objEntity.ASSM_NO;
        _Entity.ITEM_NO = objEntity.ITEM_NO;
        _Entity.ENG_QPE = objEntity.ENG_QPE;
        _Entity.UOM_ENG = objEntity.UOM_ENG;
        _Entity.SCRAP_RATE = objEntity.SCRAP_RATE;
        _Entity.BOM_REFX = objEntity.BOM_REFX;
        _Entity.BOM_LOCX = objEntity.BOM_LOCX;
        _Entity.BOM_RMKS = objEntity.BOM_RMKS;
        // Dates are turned into display strings by _Convert; the user and security code fields are
        // copied as they are.
        _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
        _Entity.UZADD_USER = objEntity.ZADD_USER;
        _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
        _Entity.UZCHG_USER = objEntity.ZCHG_USER;
        _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
        _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
        _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
        _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
        _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
        _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;





        ZZTrace.Debug(ZFILE_NAME, "_Entity.ASSM_NO=" + _Entity.ASSM_NO);
        // Fills assembly names and unit from PARTBLM. A missing or unverified part leaves whatever
        // the caller's entity already held in those fields.
        if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
        { //exist ixlelin fx
          objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
          objRetrieveEntity.Top = 1;
          objCondition = objRetrieveEntity.NewCondition();

          objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

          _DataPermission.TABLE_NAME = "PARTBLM";
          _DataPermission.AccessCondition(objCondition);

          objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
          ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
          if (objEntityContainer.Count > 0)
          { //length of objEntityContainer > 0
            Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

            if (objFxEntity.Verified)
            { //exist data in objFxEntity
              _Entity.ASSM_NO = objFxEntity.ITEM_NO;
              _Entity.ASSM_NAME01 = objFxEntity.ITEM_NAME01;
              _Entity.ASSM_NAME02 = objFxEntity.ITEM_NAME02;
              _Entity.ASSM_UOM = objFxEntity.UOM_CODE;

            }//END if(objFxEntity.Verified)
            else
            { //not exist data in objFxEntity 
            }//END if(objFxEntity.Verified)
          }
          else
          { //length of objEntityContainer = 0
          }
        }//END ixlelin fx


        ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
        if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
        { //exist ixlelin fx
          objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
          objRetrieveEntity.Top = 1;
          objCondition = objRetrieveEntity.NewCondition();

          objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

          _DataPermission.TABLE_NAME = "PARTBLM";
          _DataPermission.AccessCondition(objCondition);

          objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
          ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
          if (objEntityContainer.Count > 0)
          { //length of objEntityContainer > 0
            Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

            if (objFxEntity.Verified)
            { //exist data in objFxEntity
              _Entity.ITEM_NO = objFxEntity.ITEM_NO;
              _Entity.ITEM_NAME01 = objFxEntity.ITEM_NAME01;
              _Entity.ITEM_NAME02 = objFxEntity.ITEM_NAME02;
              _Entity.UOM_CODE = objFxEntity.UOM_CODE;
              // Fills UOM_ENG from the part's unit only when the stored row had none, so a saved
              // unit is kept.
              if (Util.IsNullOrEmpty(_Entity.UOM_ENG))
              {
                _Entity.UOM_ENG = objFxEntity.UOM_CODE;
              }

            }//END if(objFxEntity.Verified)
            else
            { //not exist data in objFxEntity 
            }//END if(objFxEntity.Verified)
          }
          else
          { //length of objEntityContainer = 0
          }
        }//END ixlelin fx


        // Marks a successful read; the empty-result paths set this only for CANCEL.
        _Entity.DATA_STATUS_CODE = "Verified";
      }

      return _Entity;      
    }//END Retrieves(XEventArgs objEventArgs, UID02161AE _Entity)

    /// <summary>
    /// Inserts one new row. The order is: ADDNEW right, Verify, a duplicate-key check, then
    /// stamping the add audit fields and security codes before the save. After saving, it fills
    /// display names from PARTBLM and marks the entity Verified. A self-reference throw from Verify
    /// passes straight out of AddNew.
    /// </summary>
    public UID02161AE AddNew(UID02161AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02161A", ZZLOGON_ID, "ADDNEW"))
      {
        _Entity.Exceptions.Add(new LogisticException("UID02161A", "NotAddnewRight", ""));
        return _Entity;
      }

      _Entity.ATVT_CODE = "ADDNEW";
      _Entity = Verify(_Entity);

      if (_Entity.Exceptions.Count > 0)
      {
        return _Entity;
      }
      
      Ixlelin.Entity.EBOMTBMEntity objEntity = new Ixlelin.Entity.EBOMTBMEntity();

      ZZHDKeyLib cZZHDKeyLib = new ZZHDKeyLib();
      cZZHDKeyLib.Trans = Trans;

      
      objEntity.ASSM_NO = _Entity.ASSM_NO;
      objEntity.ITEM_NO = _Entity.ITEM_NO;

      // Probes for an existing row with the same ASSM_NO and ITEM_NO; Verified is true only when
      // one was found, and that ends the call with DataExist.
      Trans.RetrieveEntity(objEntity);

      if (objEntity.Verified)
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataExist", _Entity.ASSM_NO));
        return _Entity;
      }

      objEntity.ZADD_DATE = System.DateTime.Now;
      objEntity.ZADD_USER = ZZLOGON_ID;

      // Verify left TABLE_NAME on a master table, so EBOMTBM rights are loaded again before their
      // security codes are read.
      _DataPermission.TABLE_NAME = "EBOMTBM";
      _DataPermission.DataAccessRight();

      objEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
      objEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
      objEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
      objEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
      objEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
      objEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
      objEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
      // ZCHG_DATE and ZCHG_USER are never set on a new row, so UZCHG_* report whatever the new
      // entity holds by default.
      _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
      _Entity.UZADD_USER = objEntity.ZADD_USER;
      _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
      _Entity.UZCHG_USER = objEntity.ZCHG_USER;
      _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
      _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
      _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
      _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
      _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
      _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;






      // These keys repeat the values assigned before the existence probe; the remaining lines copy
      // the editable fields.
      objEntity.ASSM_NO = _Entity.ASSM_NO;
      objEntity.ITEM_NO = _Entity.ITEM_NO;
      objEntity.ENG_QPE = _Entity.ENG_QPE;
      objEntity.UOM_ENG = _Entity.UOM_ENG;
      objEntity.SCRAP_RATE = _Entity.SCRAP_RATE;
      objEntity.BOM_REFX = _Entity.BOM_REFX;
      objEntity.BOM_LOCX = _Entity.BOM_LOCX;
      objEntity.BOM_RMKS = _Entity.BOM_RMKS;

      Trans.SaveChanges(objEntity);




      ZZTrace.Debug(ZFILE_NAME, "_Entity.ASSM_NO=" + _Entity.ASSM_NO);
      // Runs after the save, so the name and unit lookups change only the returned entity and not
      // the stored row.
      if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
        if (objEntityContainer.Count > 0)
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          { //exist data in objFxEntity
            _Entity.ASSM_NO = objFxEntity.ITEM_NO;
            _Entity.ASSM_NAME01 = objFxEntity.ITEM_NAME01;
            _Entity.ASSM_NAME02 = objFxEntity.ITEM_NAME02;
            _Entity.ASSM_UOM = objFxEntity.UOM_CODE;

          }//END if(objFxEntity.Verified)
          else
          { //not exist data in objFxEntity 
          }//END if(objFxEntity.Verified)
        }
        else
        { //length of objEntityContainer = 0
        }
      }//END ixlelin fx


      ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
      if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
      { //exist ixlelin fx
        objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
        objRetrieveEntity.Top = 1;
        objCondition = objRetrieveEntity.NewCondition();

        objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

        _DataPermission.TABLE_NAME = "PARTBLM";
        _DataPermission.AccessCondition(objCondition);

        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
        ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
        if (objEntityContainer.Count > 0)
        { //length of objEntityContainer > 0
          Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

          if (objFxEntity.Verified)
          { //exist data in objFxEntity
            _Entity.ITEM_NO = objFxEntity.ITEM_NO;
            _Entity.ITEM_NAME01 = objFxEntity.ITEM_NAME01;
            _Entity.ITEM_NAME02 = objFxEntity.ITEM_NAME02;
            _Entity.UOM_CODE = objFxEntity.UOM_CODE;
            if (Util.IsNullOrEmpty(_Entity.UOM_ENG))
            {
              _Entity.UOM_ENG = objFxEntity.UOM_CODE;
            }

          }//END if(objFxEntity.Verified)
          else
          { //not exist data in objFxEntity 
          }//END if(objFxEntity.Verified)
        }
        else
        { //length of objEntityContainer = 0
        }
      }//END ixlelin fx

      _Entity.DATA_STATUS_CODE = "Verified";
      return _Entity;
    }//END AddNew(UID02161AE _Entity)

    /// <summary>
    /// Changes the editable fields of an existing row found by its two keys. The order is: UPDATE
    /// right, key checks, Verify, a permission-filtered lookup, then stamping the change audit
    /// fields before the save. Only an error-free Verify reaches the database, and a row that is
    /// not found gives DataNotFd with an empty parameter.
    /// </summary>
    public UID02161AE Update(UID02161AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02161A", ZZLOGON_ID, "UPDATE"))
      {
        _Entity.Exceptions.Add(new LogisticException("UID02161A", "NotUpdateRight", ""));
        return _Entity;
      }

      _Entity.ATVT_CODE = "UPDATE";

      // Keys are compared here without trimming, and Verify adds its own DataMiss for empty keys,
      // so an empty ASSM_NO collects DataMiss twice.
      if (_Entity.ASSM_NO == "")
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataMiss", ""));
      }
      if (_Entity.ITEM_NO == "")
      {
        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
      }

      _Entity = Verify(_Entity);

      if (_Entity.Exceptions.Count > 0)
      {
        return _Entity;
      }
      

      objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.EBOMTBMEntity));
      objCondition = objRetrieveEntity.NewCondition();
      objCondition.Equals("ASSM_NO", _Entity.ASSM_NO);
      objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
      // Restricts the lookup to rows this user may update, so a row that exists but is not
      // updatable looks the same as a missing one. Verify left TABLE_NAME on a master table.
      _DataPermission.TABLE_NAME = "EBOMTBM";
      _DataPermission.UpdateCondition(objCondition);

      // Returns null when nothing matches the keys and permission filter; both null and an
      // unverified result lead to DataNotFd.
      EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);

      if (objEntityObject != null)
      {
        Ixlelin.Entity.EBOMTBMEntity objEntity = (Ixlelin.Entity.EBOMTBMEntity) objEntityObject;
        
        if (objEntity.Verified)
        {
          objEntity.ZCHG_DATE = System.DateTime.Now;
          objEntity.ZCHG_USER = ZZLOGON_ID;
          


          // The keys written back are the ones just used to find the row, so Update never moves a
          // row to a different key pair.
          objEntity.ASSM_NO = _Entity.ASSM_NO;
          objEntity.ITEM_NO = _Entity.ITEM_NO;
          objEntity.ENG_QPE = _Entity.ENG_QPE;
          objEntity.UOM_ENG = _Entity.UOM_ENG;
          objEntity.SCRAP_RATE = _Entity.SCRAP_RATE;
          objEntity.BOM_REFX = _Entity.BOM_REFX;
          objEntity.BOM_LOCX = _Entity.BOM_LOCX;
          objEntity.BOM_RMKS = _Entity.BOM_RMKS;

          Trans.SaveChanges(objEntity);







          // Runs after SaveChanges, so these lookups affect only the returned entity's display
          // fields.
          ZZTrace.Debug(ZFILE_NAME, "_Entity.ASSM_NO=" + _Entity.ASSM_NO);
          if (!Util.IsNullOrEmpty(_Entity.ASSM_NO))
          { //exist ixlelin fx
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
            objRetrieveEntity.Top = 1;
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("ITEM_NO", _Entity.ASSM_NO);

            _DataPermission.TABLE_NAME = "PARTBLM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
            if (objEntityContainer.Count > 0)
            { //length of objEntityContainer > 0
              Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

              if (objFxEntity.Verified)
              { //exist data in objFxEntity
                _Entity.ASSM_NO = objFxEntity.ITEM_NO;
                _Entity.ASSM_NAME01 = objFxEntity.ITEM_NAME01;
                _Entity.ASSM_NAME02 = objFxEntity.ITEM_NAME02;
                _Entity.ASSM_UOM = objFxEntity.UOM_CODE;

              }//END if(objFxEntity.Verified)
              else
              { //not exist data in objFxEntity 
              }//END if(objFxEntity.Verified)
            }
            else
            { //length of objEntityContainer = 0
            }
          }//END ixlelin fx


          ZZTrace.Debug(ZFILE_NAME, "_Entity.ITEM_NO=" + _Entity.ITEM_NO);
          if (!Util.IsNullOrEmpty(_Entity.ITEM_NO))
          { //exist ixlelin fx
            objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.PARTBLMEntity));
            objRetrieveEntity.Top = 1;
            objCondition = objRetrieveEntity.NewCondition();

            objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);

            _DataPermission.TABLE_NAME = "PARTBLM";
            _DataPermission.AccessCondition(objCondition);

            objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "PARTBLM" + objEntityContainer.Count);
            if (objEntityContainer.Count > 0)
            { //length of objEntityContainer > 0
              Ixlelin.Entity.PARTBLMEntity objFxEntity = (Ixlelin.Entity.PARTBLMEntity)objEntityContainer[0];

              if (objFxEntity.Verified)
              { //exist data in objFxEntity
                _Entity.ITEM_NO = objFxEntity.ITEM_NO;
                _Entity.ITEM_NAME01 = objFxEntity.ITEM_NAME01;
                _Entity.ITEM_NAME02 = objFxEntity.ITEM_NAME02;
                _Entity.UOM_CODE = objFxEntity.UOM_CODE;
                if (Util.IsNullOrEmpty(_Entity.UOM_ENG))
                {
                  _Entity.UOM_ENG = objFxEntity.UOM_CODE;
                }

              }//END if(objFxEntity.Verified)
              else
              { //not exist data in objFxEntity 
              }//END if(objFxEntity.Verified)
            }
            else
            { //length of objEntityContainer = 0
            }
          }//END ixlelin fx


          // Reports audit and security values from the stored row, so ZADD_* keep their original
          // values and ZCHG_* show this update.
          _Entity.UZADD_DATE = _Convert.ToDateTimeString(objEntity.ZADD_DATE);
          _Entity.UZADD_USER = objEntity.ZADD_USER;
          _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objEntity.ZCHG_DATE);
          _Entity.UZCHG_USER = objEntity.ZCHG_USER;
          _Entity.USECURITY_CODE1 = objEntity.ZSECURITY_CODE1;
          _Entity.USECURITY_CODE2 = objEntity.ZSECURITY_CODE2;
          _Entity.USECURITY_CODE3 = objEntity.ZSECURITY_CODE3;
          _Entity.USECURITY_CODE4 = objEntity.ZSECURITY_CODE4;
          _Entity.USECURITY_CODE5 = objEntity.ZSECURITY_CODE5;
          _Entity.USECURITY_CODE6 = objEntity.ZSECURITY_CODE6;




          _Entity.DATA_STATUS_CODE = "Verified";
        }
        else
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", ""));
        }
      }
      else
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", ""));
      }

      return _Entity;      
    }//END Update(UID02161AE _Entity)

    /// <summary>
    /// Removes one row found by its two keys. It checks the DELETE right and returns at the first
    /// empty key, so at most one DataMiss is added. It does not trim or call Verify, so a key with
    /// spaces is searched as given.
    /// </summary>
    public UID02161AE Delete(UID02161AE _Entity)
    {
      if (!_DocsPermission.AccessRight("UID02161A", ZZLOGON_ID, "DELETE"))
      {
        _Entity.Exceptions.Add(new LogisticException("UID02161A", "NotDeleteRight", ""));
        return _Entity;
      }

      _Entity.ATVT_CODE = "DELETE";

      if (_Entity.ASSM_NO == "")
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataMiss", ""));
        return _Entity;
      }
      if (_Entity.ITEM_NO == "")
      {
        _Entity.Exceptions.Add(new LogisticException("ITEM_NO", "DataMiss", ""));
        return _Entity;
      }
      
      objRetrieveEntity = new CriteriaRetrieve(typeof(Ixlelin.Entity.EBOMTBMEntity));
      objCondition = objRetrieveEntity.NewCondition();
      objCondition.Equals("ASSM_NO", _Entity.ASSM_NO);
      objCondition.Equals("ITEM_NO", _Entity.ITEM_NO);
      // Rows the user may not delete are not found, and they get the same DataNotFd as a missing
      // row. An earlier lookup on this instance leaves TABLE_NAME on a master table.
      _DataPermission.TABLE_NAME = "EBOMTBM";
      _DataPermission.DeleteCondition(objCondition);

      EntityObject objEntityObject = Trans.RetrieveEntity(objRetrieveEntity);

      if (objEntityObject != null)
      {
        if (objEntityObject.Verified)
        {
          // A successful delete leaves Exceptions empty and does not change DATA_STATUS_CODE.
          Trans.DeleteEntity(objEntityObject);
        }
        else
        {
          _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", ""));
          return _Entity;
        }
      }
      else
      {
        _Entity.Exceptions.Add(new LogisticException("ASSM_NO", "DataNotFd", ""));
      }

      return _Entity;      
    }//END Delete(UID02161AE _Entity)

    /// <summary>
    /// Returns the entity unchanged and does not read cMethod.
    /// </summary>
    public UID02161AE UserDefine(XEventArgs cMethod, UID02161AE _Entity)
    {
      #region User Define Function
      #endregion
      
      return _Entity;
    }//END UserDefine(XEventArgs cMethod, UID02161AE _Entity)
  }
}
