using System;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;
using System.Text;
using System.Collections;
using LansaZa.DB.DataType;

namespace LansaZa.DB
{
	/// <summary>
	/// Represents a class which help to do standard operations with SQL server. It is abstract, because no need to instance it.
	/// </summary>
	public abstract class BaseOperation
	{
		/// <summary>
		/// Namespace of data-types
		/// </summary>
		private const string	DataTypeNamespace		= "LansaZa.DB.DataType";

		#region Add Functions
		/// <summary>
		/// Adds a new row to SQL server table from detail class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Addition table name</param>
		/// <returns>ID of new row. If table don't have any IDENTITY column, returns 0</returns>
		public static object Add(object details, string tableName)
		{
			return Add(details, tableName, Configuration.IdentityColumnName);
		}

		/// <summary>
		/// Adds a new row to SQL server table from detail class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Addition table name</param>
		/// <param name="transaction">Active transaction</param>
		/// <returns>ID of new row. If table don't have any IDENTITY column, returns 0</returns>
		public static object Add(object details, string tableName, SqlTransaction transaction)
		{
			return Add(details, tableName, Configuration.IdentityColumnName, transaction);
		}

		/// <summary>
		/// Adds a new row to SQL server table from detail class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Addition table name</param>
		/// <param name="identityColumnName">Table identity column name</param>
		/// <returns>ID of new row. If table don't have any IDENTITY column, returns 0</returns>
		public static object Add(object details, string tableName, string identityColumnName)
		{
			return Execute.ExecuteQueryScalar(MakeAddQuery(details, tableName, identityColumnName));
		}

		/// <summary>
		/// Adds a new row to SQL server table from detail class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Addition table name</param>
		/// <param name="identityColumnName">Table identity column name</param>
		/// <param name="transaction">Active transaction</param>
		/// <returns>ID of new row. If table don't have any IDENTITY column, returns 0</returns>
		public static object Add(object details, string tableName, string identityColumnName, SqlTransaction transaction)
		{
			return Execute.ExecuteQueryScalar(MakeAddQuery(details, tableName, identityColumnName), transaction);
		}

		/// <summary>
		/// Adds a new row to SQL server table from detail class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Addition table name</param>
		/// <param name="identityColumnName">Table identity column name</param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>ID of new row. If table don't have any IDENTITY column, returns 0</returns>
		public static object Add(object details, string tableName, string identityColumnName, string connectionString)
		{
			return Execute.ExecuteQueryScalar(MakeAddQuery(details, tableName, identityColumnName), connectionString);
		}

		private static string MakeAddQuery(object details, string tableName, string identityColumnName)
		{
			StringBuilder add		= new StringBuilder();
			StringBuilder columns	= new StringBuilder();
			StringBuilder values	= new StringBuilder();
			string	identityDataType	= "";
			ArrayList detailFields = GetDetailsFieldsInfo(details);

			bool isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string	columnName		= detailsField.ColumnName;
				bool	canBeAdded		= true;

				if (identityColumnName.ToUpper().Equals(columnName.ToUpper()))
				{
					// Identity part
					canBeAdded = false;
					identityDataType = detailsField.SQLType;
				}
				else
				{
					if (!detailsField.IsModified)
						canBeAdded = false;
				}

				// Add to queries
				if (canBeAdded)
				{
					if (isFirst)
					{
						columns.Append(", ");
						values.Append(", ");
					}
					isFirst = true;
					columns.Append("[");
					columns.Append(columnName);
					columns.Append("]");
					values.Append(detailsField.SQLValue);
				}
			}

			add.Append("insert into ");
			add.Append(tableName);
			add.Append(" (");
			add.Append(columns.ToString());
			add.Append(") values (");
			add.Append(values.ToString());
			add.Append(") ");

			if (identityDataType.Length > 0)
			{
				add.Append("select convert(");
				add.Append(identityDataType);
				add.Append(", scope_identity())");
			}
			return add.ToString();
		}
		#endregion

		#region Set Functions
		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		public static void Set(object details, string tableName, IDBType identifier)
		{
			Set(details, tableName, identifier, Configuration.IdentityColumnName);
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="transaction">Active transaction</param>
		public static void Set(object details, string tableName, IDBType identifier, SqlTransaction transaction)
		{
			Set(details, tableName, identifier, Configuration.IdentityColumnName, transaction);
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		public static void Set(object details, string tableName, IDBType identifier, string identifierColumnName)
		{
			Execute.ExecuteQueryVoid(MakeSetQuery(details, tableName, identifier, identifierColumnName));
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="transaction">Active transaction</param>
		public static void Set(object details, string tableName, IDBType identifier, string identifierColumnName, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeSetQuery(details, tableName, identifier, identifierColumnName), transaction);
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		public static void Set(object details, string tableName, Hashtable identifierCollection)
		{
			Execute.ExecuteQueryVoid(MakeSetQuery(details, tableName, identifierCollection));
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="transaction">Active transaction</param>
		public static void Set(object details, string tableName, Hashtable identifierCollection, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeSetQuery(details, tableName, identifierCollection), transaction);
		}

		/// <summary>
		/// If row exists updates it, else adds new row to SQL server table from detail public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="connectionString">Connection string</param>
		public static void Set(object details, string tableName, Hashtable identifierCollection, string connectionString)
		{
			Execute.ExecuteQueryVoid(MakeSetQuery(details, tableName, identifierCollection), connectionString);
		}

		private static string MakeSetQuery(object details, string tableName, IDBType identifier, string identifierColumnName)
		{
			StringBuilder    set		= new StringBuilder();
			StringBuilder columns	= new StringBuilder();
			StringBuilder  values	= new StringBuilder();

			set.Append("if not exists (select 1 from ");
			set.Append(tableName);
			set.Append(" where [");
			set.Append(identifierColumnName);
			set.Append("] = ");
			set.Append(identifier.SQLValue);
			set.Append(") insert into ");
			set.Append(tableName);
			set.Append(" (");

			ArrayList detailFields = GetDetailsFieldsInfo(details);

			bool isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				String columnName = detailsField.ColumnName;

				if (isFirst)
				{
					columns.Append(", ");
					values.Append(", ");
				}
				isFirst = true;

				columns.Append("[");
				columns.Append(columnName);
				columns.Append("]");
				values.Append(detailsField.SQLValue);
			}

			set.Append(columns.ToString());
			set.Append(") values (");
			set.Append(values.ToString());
			set.Append(") else update ");
			set.Append(tableName);
			set.Append(" set ");

			isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string columnName = detailsField.ColumnName;
				bool canBeAdded = true;

				if (identifierColumnName.ToUpper().Equals(columnName.ToUpper()))
				{
					canBeAdded = false;
				}

				if (canBeAdded)
				{
					if (isFirst)
					{
						set.Append(", ");
					}
					isFirst = true;

					set.Append("[");
					set.Append(columnName);
					set.Append("] = ");
					set.Append(detailsField.SQLValue);
				}
			}

			set.Append(" where [");
			set.Append(identifierColumnName);
			set.Append("] = ");
			set.Append(identifier.SQLValue);

			return set.ToString();
		}
		
		private static string MakeSetQuery(object details, string tableName, Hashtable identifierCollection)
		{
			StringBuilder    set		= new StringBuilder();
			StringBuilder columns	= new StringBuilder();
			StringBuilder values		= new StringBuilder();
			StringBuilder  where		= Library.IdentifierCollectionToQueryWhere(identifierCollection);

			set.Append("if not exists (select 1 from ");
			set.Append(tableName);
			set.Append(" where ");
			set.Append(where);
			set.Append(") insert into ");
			set.Append(tableName);
			set.Append(" (");

			ArrayList detailFields = GetDetailsFieldsInfo(details);
			
			bool isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string columnName = detailsField.ColumnName;

				if (isFirst)
				{
					columns.Append(", ");
					values.Append(", ");
				}
				isFirst = true;

				columns.Append("[");
				columns.Append(columnName);
				columns.Append("]");
				values.Append(detailsField.SQLValue);
			}

			set.Append(columns.ToString());
			set.Append(") values (");
			set.Append(values.ToString());
			set.Append(") else update ");
			set.Append(tableName);
			set.Append(" set ");

			isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string columnName = detailsField.ColumnName;
				bool canBeAdded = true;

				foreach (string key in identifierCollection.Keys)
				{
					if (key.ToUpper().Equals(columnName.ToUpper()))
					{
						canBeAdded = false;
						break;
					}
				}
				
				if (canBeAdded)
				{
					if (isFirst)
					{
						set.Append(", ");
					}
					isFirst = true;

					set.Append("[");
					set.Append(columnName);
					set.Append("] = ");
					set.Append(detailsField.SQLValue);
				}
			}

			set.Append(" where ");
			set.Append(where);

			return set.ToString();
		}
		#endregion

		#region Get Functions
		/// <summary>
		/// Runs a "select top 1" operation and convert the result to details
		/// </summary>
		/// <param name="query">"select top 1" query</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string query, object details)
		{
			DataRow row = Execute.ExecuteQueryDataRow(query);
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}

		/// <summary>
		/// Runs a "select top 1" operation and convert the result to details
		/// </summary>
		/// <param name="query">"select top 1" query</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string query, object details, string connectionString)
		{
			DataRow row = Execute.ExecuteQueryDataRow(query, connectionString);
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}

		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, IDBType identifier, object details)
		{
			return Get(tableName, identifier, Configuration.IdentityColumnName, details);
		}

		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, IDBType identifier, object details, string connectionString)
		{
			return Get(tableName, identifier, Configuration.IdentityColumnName, details, connectionString);
		}

		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, IDBType identifier, string identifierColumnName, object details)
		{
			DataRow row = Execute.ExecuteQueryDataRow(MakeGetQuery(tableName, identifier, identifierColumnName));
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}

		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, IDBType identifier, string identifierColumnName, object details, string connectionString)
		{
			DataRow row = Execute.ExecuteQueryDataRow(MakeGetQuery(tableName, identifier, identifierColumnName), connectionString);
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}
		
		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, Hashtable identifierCollection, object details)
		{
			DataRow row = Execute.ExecuteQueryDataRow(MakeGetQuery(tableName, identifierCollection));
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}

		/// <summary>
		/// Get a row
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="connectionString">Connection string</param>
		/// <returns>Details object. If row don't exists, then returns details unmodified</returns>
		public static object Get(string tableName, Hashtable identifierCollection, object details, string connectionString)
		{
			DataRow row = Execute.ExecuteQueryDataRow(MakeGetQuery(tableName, identifierCollection), connectionString);
			if (row == null)
				return details;
			return FillDetailsEntity(details, row);
		}

        /// <summary>
        /// Get a row
        /// </summary>
        /// <param name="procedureName">Name of stored procedure</param>
        /// <param name="details">An object which contains public fields, which are SQL fields</param>
        /// <param name="parameters">Stored procedure parameters</param>
        /// <returns>Details object. If row don't exists, then returns details unmodified</returns>
        public static object Get(string procedureName, object details, params SqlParameter[] parameters)
        {
            DataRow row = Execute.ExecuteProcedureDataRow(procedureName, parameters);
            if (row == null) 
                return details;
            return FillDetailsEntity(details, row);
        }

        /// <summary>
        /// Get a row
        /// </summary>
        /// <param name="procedureName">Name of stored procedure</param>
        /// <param name="details">An object which contains public fields, which are SQL fields</param>
        /// <param name="connectionString">Connection string</param>
        /// <param name="parameters">Stored procedure parameters</param>
        /// <returns>Details object. If row don't exists, then returns details unmodified</returns>
        public static object Get(string procedureName, object details, string connectionString, params SqlParameter[] parameters)
        {
            DataRow row = Execute.ExecuteProcedureDataRow(procedureName, connectionString, parameters);
            if (row == null)
                return details;
            return FillDetailsEntity(details, row);
        }

		private static string MakeGetQuery(string tableName, IDBType identifier, string identifierColumnName)
		{
			StringBuilder get = new StringBuilder();

			get.Append("select top 1 * from ");
			get.Append(tableName);
			get.Append(" where [");
			get.Append(identifierColumnName);
			get.Append("] = ");
			get.Append(identifier.SQLValue);

			return get.ToString();
		}

		private static string MakeGetQuery(string tableName, Hashtable identifierCollection)
		{
			StringBuilder get	= new StringBuilder();
			StringBuilder where = new StringBuilder();

			foreach (string key in identifierCollection.Keys)
			{
				if (where.Length > 0)
				{
					where.Append(" and ");
				}
				IDBType sqlType = (IDBType)identifierCollection[key];
				where.Append("[");
				where.Append(key);
				where.Append("] = ");
				where.Append(sqlType.SQLValue);
			}
			
			get.Append("select top 1 * from ");
			get.Append(tableName);
			get.Append(" where ");
			get.Append(where);
			
			return get.ToString();
		}
		
        private static object FillDetailsEntity(object details, DataRow row)
		{
			ArrayList detailFields = GetDetailsFieldsInfo(details);

			foreach (DetailsFieldInfo fieldInfo in detailFields)
			{
				if (row.Table.Columns.Contains(fieldInfo.ColumnName) && row[fieldInfo.ColumnName] != DBNull.Value)
				{
					FieldInfo detailsField				= details.GetType().GetField(fieldInfo.ColumnName);
					ConstructorInfo constructorInfo	= detailsField.FieldType.GetConstructor(new Type[] { typeof(object) });
					object sqlValue						= constructorInfo.Invoke(new object[] { row[fieldInfo.ColumnName] });

					if (sqlValue is IDBType)
						(sqlValue as IDBType).IsModified = false;

					detailsField.SetValue(details, sqlValue);
				}
			}
			return details;
		}
		#endregion

		#region Utils
        private struct DetailsFieldInfo
        {
	        public	string	ColumnName;
	        public	string	SQLValue;
	        public	string	SQLType;
	        public	bool	IsNull;
	        public	bool	IsModified;
        }
		
		private static ArrayList GetDetailsFieldsInfo(object details)
		{
			FieldInfo[]	fields			= details.GetType().GetFields();
			ArrayList	detailsFields	= new ArrayList();

			for (int i = 0; i < fields.Length; i++)
			{
				object field = GetField(details, fields[i].Name);
				if (field.GetType().Namespace == DataTypeNamespace)
				{
					DetailsFieldInfo detailsField;
					IDBType		sqlField		= (IDBType)field;

					detailsField.ColumnName		= fields[i].Name;
					detailsField.SQLValue		= sqlField.SQLValue;
					detailsField.SQLType		= sqlField.SQLType;
					detailsField.IsNull			= sqlField.IsNull;
					detailsField.IsModified		= sqlField.IsModified;
					detailsFields.Add(detailsField);
				}
			}
			return detailsFields;
		}

		/// <summary>
		/// Gets object's field value
		/// </summary>
		/// <param name="obj">Owner object</param>
		/// <param name="fieldName">Field name</param>
		/// <returns>Field's value</returns>
		private static object GetField(object obj, string fieldName)
		{
			return obj.GetType().InvokeMember(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField, null, obj, null);
		}

		/// <summary>
		/// Sets object's field value
		/// </summary>
		/// <param name="obj">Owner object</param>
		/// <param name="val">Field value to set</param>
		/// <param name="fieldName">Field name</param>
		private static void SetField(object obj, object val, string fieldName)
		{
			obj.GetType().InvokeMember(fieldName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.SetField, null, obj, new object[] { val });
		}
		#endregion

		#region Update Functions
		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		public static void Update(object details, string tableName, IDBType identifier)
		{
			Update(details, tableName, identifier, Configuration.IdentityColumnName);
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="transaction">Active transaction</param>
		public static void Update(object details, string tableName, IDBType identifier, SqlTransaction transaction)
		{
			Update(details, tableName, identifier, Configuration.IdentityColumnName, transaction);
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		public static void Update(object details, string tableName, IDBType identifier, string identifierColumnName)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifier, identifierColumnName));
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="transaction">Active transaction</param>
		public static void Update(object details, string tableName, IDBType identifier, string identifierColumnName, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifier, identifierColumnName), transaction);
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="connectionString">Connection string</param>
		public static void Update(object details, string tableName, IDBType identifier, string identifierColumnName, string connectionString)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifier, identifierColumnName), connectionString);
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		public static void Update(object details, string tableName, Hashtable identifierCollection)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifierCollection));
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="connectionString">Connection string</param>
		public static void Update(object details, string tableName, Hashtable identifierCollection, string connectionString)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifierCollection), connectionString);
		}

		/// <summary>
		/// Update exists row in SQL server table from details class's public fields
		/// </summary>
		/// <param name="details">An object which contains public fields, which are SQL fields. Also, they have to be inherited from IDBType interface. More info see <see cref="LansaZa.DB.DataType"/></param>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="transaction">Active transaction</param>
		public static void Update(object details, string tableName, Hashtable identifierCollection, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeUpdateQuery(details, tableName, identifierCollection), transaction);
		}

		private static string MakeUpdateQuery(object details, string tableName, IDBType identifier, string identifierColumnName)
		{
			StringBuilder update = new StringBuilder();

			update.Append("update ");
			update.Append(tableName);
			update.Append(" set ");

			ArrayList detailFields = GetDetailsFieldsInfo(details);
			
			bool isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string columnName = detailsField.ColumnName;
				bool canBeAdded = true;

				if (identifierColumnName.ToUpper().Equals(columnName.ToUpper()))
				{
					canBeAdded = false;
				}
				else
				{
					if (!detailsField.IsModified)
						canBeAdded = false;
				}

				// Add to queries
				if (canBeAdded)
				{
					if (isFirst)
					{
						update.Append(", ");
					}
					isFirst = true;

					update.Append("[");
					update.Append(columnName);
					update.Append("] = ");
					update.Append(detailsField.SQLValue);
				}
			}

			// Nothing modified: a statement that changes nothing.
			if (!isFirst)
				return "select 0";

			update.Append(" where [");
			update.Append(identifierColumnName);
			update.Append("] = ");
			update.Append(identifier.SQLValue);
			
			return update.ToString();
		}

		private static string MakeUpdateQuery(object details, string tableName, Hashtable identifierCollection)
		{
			StringBuilder update	= new StringBuilder();
			StringBuilder where	= Library.IdentifierCollectionToQueryWhere(identifierCollection);

			update.Append("update ");
			update.Append(tableName);
			update.Append(" set ");

			ArrayList detailFields = GetDetailsFieldsInfo(details);
			
			bool isFirst = false;
			foreach (DetailsFieldInfo detailsField in detailFields)
			{
				string columnName = detailsField.ColumnName;
				bool canBeAdded = true;

				foreach (string key in identifierCollection.Keys)
				{
					if (key.ToUpper().Equals(columnName.ToUpper()))
					{
						canBeAdded = false;
						break;
					}
				}

				if (canBeAdded && !detailsField.IsModified)
				{
					canBeAdded = false;
				}
				
				if (canBeAdded)
				{
					if (isFirst)
					{
						update.Append(", ");
					}
					isFirst = true;

					update.Append("[");
					update.Append(columnName);
					update.Append("] = ");
					update.Append(detailsField.SQLValue);
				}
			}
			
			if (!isFirst)
				return "select 0";

			update.Append(" where ");
			update.Append(where);
			
			return update.ToString();
		}
		#endregion
		
		#region Delete Functions
		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		public static void Delete(string tableName, IDBType identifier)
		{
			Delete(tableName, identifier, Configuration.IdentityColumnName);
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="transaction">Active transaction</param>
		public static void Delete(string tableName, IDBType identifier, SqlTransaction transaction)
		{
			Delete(tableName, identifier, Configuration.IdentityColumnName, transaction);
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		public static void Delete(string tableName, IDBType identifier, string identifierColumnName)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifier, identifierColumnName));
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="transaction">Active transaction</param>
		public static void Delete(string tableName, IDBType identifier, string identifierColumnName, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifier, identifierColumnName), transaction);
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifier">Identity object which has to be positioned at fixed field</param>
		/// <param name="identifierColumnName">Name of identity column</param>
		/// <param name="connectionString">Connection string</param>
		public static void Delete(string tableName, IDBType identifier, string identifierColumnName, string connectionString)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifier, identifierColumnName), connectionString);
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		public static void Delete(string tableName, Hashtable identifierCollection)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifierCollection));
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="transaction">Active transaction</param>
		public static void Delete(string tableName, Hashtable identifierCollection, SqlTransaction transaction)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifierCollection), transaction);
		}

		/// <summary>
		/// Deletes exists row in SQL server table
		/// </summary>
		/// <param name="tableName">Name of table</param>
		/// <param name="identifierCollection">Identity object collection</param>
		/// <param name="connectionString">Connection string</param>
		public static void Delete(string tableName, Hashtable identifierCollection, string connectionString)
		{
			Execute.ExecuteQueryVoid(MakeDeleteQuery(tableName, identifierCollection), connectionString);
		}

		private static string MakeDeleteQuery(string tableName, IDBType identifier, string identifierColumnName)
		{
			StringBuilder delete = new StringBuilder();

			delete.Append("delete from ");
			delete.Append(tableName);
			delete.Append(" where [");
			delete.Append(identifierColumnName);
			delete.Append("] = ");
			delete.Append(identifier.SQLValue);
			
			return delete.ToString();
		}

		private static string MakeDeleteQuery(string tableName, Hashtable identifierCollection)
		{
			StringBuilder delete	= new StringBuilder();
			StringBuilder where	= Library.IdentifierCollectionToQueryWhere(identifierCollection);

			delete.Append("delete from ");
			delete.Append(tableName);
			delete.Append(" where ");
			delete.Append(where);
			
			return delete.ToString();
		}
		#endregion
	}
}
