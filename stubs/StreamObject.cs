// Stand-in for the framework's Dot.StreamObject (outside code that can't be had): entities, criteria,
// conditions, queries and grid data over SQLite through Mono.Data.Sqlite.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		public String TableName = "";
		public String ColumnName = "";
		public String Name = "";
	}

	public class EntityObject
	{
		public Boolean Verified = false;
	}

	public class LogisticException : Exception
	{
		public String Name, Logistic, Refx;
		public LogisticException(String cName, String cLogistic, String cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			Name = cName;
			Logistic = cLogistic;
			Refx = cRefx;
		}
	}

	/// <summary>Name to string value; a missing name reads "".</summary>
	public class VContexts : Dictionary<String, String>
	{
		public new String this[String cName] {
			get { String cValue; return TryGetValue(cName, out cValue) ? cValue : ""; }
			set { base[cName] = value; }
		}
		public String getValue(String cName) { return this[cName]; }
		public Int32 getInteger(String cName) { Int32 iValue; Int32.TryParse(this[cName], out iValue); return iValue; }
		public Boolean getBoolean(String cName) {
			return Array.IndexOf(new String[] { "Y", "YES", "1", "TRUE" }, this[cName].ToUpperInvariant()) >= 0;
		}
	}

	public class CriteriaRetrieve
	{
		public Type EntityType;
		public Int32 Top = 0;
		internal Condition Root = new Condition();
		internal List<Object[]> Orders = new List<Object[]>();
		public CriteriaRetrieve(Type objType) { EntityType = objType; }
		public Condition NewCondition() { return Root; }
		public void OrderBy(String cColumn, Boolean bAsc) { Orders.Add(new Object[] { cColumn, bAsc }); }
	}

	/// <summary>Terms are AND-ed; the nested conditions of one parent are alternatives (OR).</summary>
	public class Condition
	{
		List<Object[]> Terms = new List<Object[]>();
		List<Condition> Conditions = new List<Condition>();
		public void Equals(String cColumn, Object objValue) { Add(cColumn, " = ", objValue); }
		public void GreaterThan(String cColumn, Object objValue) { Add(cColumn, " > ", objValue); }
		public void LessThan(String cColumn, Object objValue) { Add(cColumn, " < ", objValue); }
		public void Expression(String cColumn, String cText) { Add(cColumn, " LIKE ", "%" + cText + "%"); }
		public Condition NewCondition() { Condition objCondition = new Condition(); Conditions.Add(objCondition); return objCondition; }
		void Add(String cColumn, String cOperator, Object objValue) {
			if (cColumn != "") Terms.Add(new Object[] { cColumn, cOperator, objValue });
		}
		/// <summary>The SQL of this condition ("" when it holds nothing), its values added to the command.</summary>
		internal String Where(DbCommand objCommand, Dictionary<String, Boolean> objColumns)
		{
			List<String> objParts = new List<String>();
			foreach (Object[] objTerm in Terms) {
				objParts.Add(StreamContext.Column(objColumns, (String)objTerm[0]) + objTerm[1] + StreamContext.Parameter(objCommand, objTerm[2]));
			}
			List<String> objAlternatives = new List<String>();
			foreach (Condition objCondition in Conditions) {
				String cWhere = objCondition.Where(objCommand, objColumns);
				if (cWhere != "") objAlternatives.Add(cWhere);
			}
			if (objAlternatives.Count > 0) objParts.Add("(" + String.Join(" OR ", objAlternatives) + ")");
			return objParts.Count == 0 ? "" : "(" + String.Join(" AND ", objParts) + ")";
		}
	}

	/// <summary>One SQLite file; Writeable begins the transaction that Commit or RollBack ends.</summary>
	public class StreamContext
	{
		SqliteConnection objConnection;
		SqliteTransaction objTransaction;
		Boolean _Writeable = false;

		public StreamContext(String cDbName)
		{
			objConnection = new SqliteConnection("Data Source=" + cDbName);
			objConnection.Open();
		}
		public Boolean Writeable {
			get { return _Writeable; }
			set { _Writeable = value; if (value && objTransaction == null) objTransaction = objConnection.BeginTransaction(); }
		}
		public void Commit() { if (objTransaction != null) objTransaction.Commit(); objTransaction = null; }
		public void RollBack() { if (objTransaction != null) objTransaction.Rollback(); objTransaction = null; }
		public void Close() { RollBack(); objConnection.Close(); }

		internal DbCommand Command(String cSQL, params Object[] objValues)
		{
			DbCommand objCommand = objConnection.CreateCommand();
			objCommand.Transaction = objTransaction;
			for (Int32 i = 0; i < objValues.Length; ++i) cSQL = cSQL.Replace("{" + i + "}", Parameter(objCommand, objValues[i]));
			objCommand.CommandText = cSQL;
			return objCommand;
		}
		internal static String Parameter(DbCommand objCommand, Object objValue)
		{
			DbParameter objParameter = objCommand.CreateParameter();
			objParameter.ParameterName = "@p" + objCommand.Parameters.Count;
			objParameter.Value = objValue ?? DBNull.Value;
			objCommand.Parameters.Add(objParameter);
			return objParameter.ParameterName;
		}
		/// <summary>The rows of a query, each as a VContexts of its columns.</summary>
		internal List<VContexts> Rows(String cSQL, params Object[] objValues)
		{
			List<VContexts> objRows = new List<VContexts>();
			using (DbCommand objCommand = Command(cSQL, objValues))
			using (DbDataReader objReader = objCommand.ExecuteReader()) {
				while (objReader.Read()) {
					VContexts objRow = new VContexts();
					for (Int32 i = 0; i < objReader.FieldCount; ++i) objRow[objReader.GetName(i)] = Convert.ToString(objReader.GetValue(i), CultureInfo.InvariantCulture);
					objRows.Add(objRow);
				}
			}
			return objRows;
		}
		/// <summary>The table's real columns, each with whether it is part of the primary key.</summary>
		internal Dictionary<String, Boolean> Columns(String cTable)
		{
			Dictionary<String, Boolean> objColumns = new Dictionary<String, Boolean>(StringComparer.OrdinalIgnoreCase);
			foreach (VContexts objRow in Rows("SELECT name, pk FROM pragma_table_info({0})", cTable)) objColumns[objRow["name"]] = objRow["pk"] != "0";
			if (objColumns.Count == 0) throw new ArgumentException("No such table: " + cTable);
			return objColumns;
		}
		/// <summary>"EBOMTBM.ASSM_NO" and "ASSM_NO" name the same column; a name that is no column throws.</summary>
		internal static String Column(Dictionary<String, Boolean> objColumns, String cName)
		{
			cName = cName.Substring(cName.LastIndexOf('.') + 1);
			if (!objColumns.ContainsKey(cName)) throw new ArgumentException("No such column: " + cName);
			return cName;
		}

		static Dictionary<PropertyInfo, String> Mappings(Type objType, out String cTable)
		{
			Dictionary<PropertyInfo, String> objMappings = new Dictionary<PropertyInfo, String>();
			cTable = "";
			foreach (PropertyInfo objProperty in objType.GetProperties()) {
				AttributeMapping objMapping = (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
				if (objMapping == null || objMapping.TableName == "VARIABLE") continue;
				cTable = objMapping.TableName;
				objMappings[objProperty] = objMapping.ColumnName;
			}
			return objMappings;
		}
		List<EntityObject> Select(Type objType, Condition objCondition, List<Object[]> objOrders, Int32 iTop, EntityObject objKeyEntity)
		{
			String cTable;
			Dictionary<PropertyInfo, String> objMappings = Mappings(objType, out cTable);
			Dictionary<String, Boolean> objColumns = Columns(cTable);
			List<EntityObject> objEntities = new List<EntityObject>();
			using (DbCommand objCommand = Command("")) {
				String cWhere = objKeyEntity != null ? KeyWhere(objCommand, objKeyEntity) : objCondition.Where(objCommand, objColumns);
				List<String> objOrderBy = new List<String>();
				foreach (Object[] objOrder in objOrders) objOrderBy.Add(Column(objColumns, (String)objOrder[0]) + ((Boolean)objOrder[1] ? " ASC" : " DESC"));
				objCommand.CommandText = "SELECT * FROM " + cTable + (cWhere == "" ? "" : " WHERE " + cWhere)
					+ (objOrderBy.Count == 0 ? "" : " ORDER BY " + String.Join(", ", objOrderBy)) + (iTop > 0 ? " LIMIT " + iTop : "");
				using (DbDataReader objReader = objCommand.ExecuteReader()) {
					while (objReader.Read()) {
						EntityObject objEntity = objKeyEntity ?? (EntityObject)Activator.CreateInstance(objType);
						foreach (KeyValuePair<PropertyInfo, String> objMapping in objMappings) {
							Object objValue = objReader[objMapping.Value];
							if (objValue != DBNull.Value) objMapping.Key.SetValue(objEntity, Convert.ChangeType(objValue, objMapping.Key.PropertyType, CultureInfo.InvariantCulture));
						}
						objEntity.Verified = true;
						objEntities.Add(objEntity);
					}
				}
			}
			return objEntities;
		}
		String KeyWhere(DbCommand objCommand, EntityObject objEntity)
		{
			String cTable;
			Dictionary<PropertyInfo, String> objMappings = Mappings(objEntity.GetType(), out cTable);
			Dictionary<String, Boolean> objColumns = Columns(cTable);
			List<String> objParts = new List<String>();
			foreach (KeyValuePair<PropertyInfo, String> objMapping in objMappings) {
				if (objColumns[objMapping.Value]) objParts.Add(objMapping.Value + " = " + Parameter(objCommand, objMapping.Key.GetValue(objEntity)));
			}
			return String.Join(" AND ", objParts);
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			return Select(objCriteria.EntityType, objCriteria.Root, objCriteria.Orders, objCriteria.Top, null);
		}
		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			return RetrieveEntitys(objCriteria).ConvertAll(objEntity => (T)objEntity);
		}
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> objEntities = RetrieveEntitys(objCriteria);
			return objEntities.Count == 0 ? null : objEntities[0];
		}
		/// <summary>Reads the row of the entity's own key values into it; Verified tells whether it was found.</summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			objEntity.Verified = false;
			Select(objEntity.GetType(), null, new List<Object[]>(), 1, objEntity);
		}
		/// <summary>Inserts an entity that is not Verified, else updates it by key.</summary>
		public void SaveChanges(EntityObject objEntity)
		{
			String cTable;
			Dictionary<PropertyInfo, String> objMappings = Mappings(objEntity.GetType(), out cTable);
			Dictionary<String, Boolean> objColumns = Columns(cTable);
			using (DbCommand objCommand = Write("")) {
				List<String> objNames = new List<String>(), objValues = new List<String>(), objSets = new List<String>();
				foreach (KeyValuePair<PropertyInfo, String> objMapping in objMappings) {
					String cColumn = Column(objColumns, objMapping.Value);
					String cParameter = Parameter(objCommand, objMapping.Key.GetValue(objEntity));
					objNames.Add(cColumn);
					objValues.Add(cParameter);
					if (!objColumns[cColumn]) objSets.Add(cColumn + " = " + cParameter);
				}
				objCommand.CommandText = objEntity.Verified
					? "UPDATE " + cTable + " SET " + String.Join(", ", objSets) + " WHERE " + KeyWhere(objCommand, objEntity)
					: "INSERT INTO " + cTable + " (" + String.Join(", ", objNames) + ") VALUES (" + String.Join(", ", objValues) + ")";
				objCommand.ExecuteNonQuery();
			}
			objEntity.Verified = true;
		}
		public void DeleteEntity(EntityObject objEntity)
		{
			using (DbCommand objCommand = Write("")) {
				String cTable;
				Mappings(objEntity.GetType(), out cTable);
				objCommand.CommandText = "DELETE FROM " + cTable + " WHERE " + KeyWhere(objCommand, objEntity);
				objCommand.ExecuteNonQuery();
			}
		}
		DbCommand Write(String cSQL)
		{
			if (!Writeable) throw new InvalidOperationException("The context is not Writeable");
			return Command(cSQL);
		}
	}

	/// <summary>Reads the rows of a statement; CommandText carries the statement's parameter values.</summary>
	public class QueryRows
	{
		StreamContext objTrans;
		DbDataReader objReader;
		Int32 iRead = 0;
		public DbCommand CommandText;
		public Int32 Top = 0;
		public Boolean EOF = true;
		public QueryRows(StreamContext objStreamContext) { objTrans = objStreamContext; }
		public void Open()
		{
			DbCommand objCommand = objTrans.Command(CommandText.CommandText);
			foreach (DbParameter objParameter in CommandText.Parameters) StreamContext.Parameter(objCommand, objParameter.Value);
			objReader = objCommand.ExecuteReader();
			MoveNext();
		}
		public void MoveNext() { EOF = (Top > 0 && iRead >= Top) || !objReader.Read(); iRead++; }
		public Object this[Int32 i] { get { return objReader.IsDBNull(i) ? "" : objReader.GetValue(i); } }
		public void Close() { objReader.Close(); }
	}

	/// <summary>Grid data: the declared fields, then rows of values each with its PK_DATA.</summary>
	public class Wxf
	{
		VContexts objRow;
		public List<AttributeMapping> Fields = new List<AttributeMapping>();
		public List<VContexts> Rows = new List<VContexts>();
		public String PK_DATA = "";
		public void XDeclareStart() { Fields.Clear(); Rows.Clear(); }
		public void XDeclare(AttributeMapping objMapping) { Fields.Add(objMapping); }
		public void XDeclareFinal() { }
		public void AddNew() { objRow = new VContexts(); PK_DATA = ""; }
		public Object this[String cName] {
			get { return objRow[cName]; }
			set { objRow[cName] = Convert.ToString(value, CultureInfo.InvariantCulture); }
		}
		public void Update() { objRow["PK_DATA"] = PK_DATA; Rows.Add(objRow); }
	}
}
