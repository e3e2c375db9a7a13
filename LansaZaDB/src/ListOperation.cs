using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;

namespace LansaZa.DB
{
	public abstract class ListOperation
	{
		public class ListDetails
		{
			public DataTable DataSource;
			public ulong MaxRecords;

			public string DataKeyField;
			public int CurrentPageIndex;
		}

		public static ulong GetCountRecord(string tableName)
		{
			return GetCountRecord(tableName, "");
		}
		public static ulong GetCountRecord(string tableName, string where)
		{
			return GetCountRecord(tableName, where, false);
		}
		public static ulong GetCountRecord(string tableName, string where, bool tableNameIsSQL)
		{
			return GetCountRecord(tableName, where, (tableNameIsSQL ? DataSourceType.SQLQuery : DataSourceType.Table));
		}

		public enum DataSourceType
		{
			Table,
			View,
			StoredProcedure,	// StoredProcedures can't be used in GetCustomList
			Function,
			SQLQuery
		}
		public static ulong GetCountRecord(string dataSourceObjectName, string whereSQL, DataSourceType dataSourceType, params SqlParameter[] storedProcParams)
		{
			if (dataSourceType == DataSourceType.StoredProcedure)
			{
				SqlParameter storedProcName = new SqlParameter("@StoredProcName", dataSourceObjectName);
				SqlParameter rowsCount = new SqlParameter("@RowsCount", System.Data.SqlDbType.Int);
				rowsCount.Direction = System.Data.ParameterDirection.Output;

				string paramsString = "";
				foreach (SqlParameter paramInfo in storedProcParams)
				{
					string paramEntry;
					if (paramInfo.Value == null || System.Convert.IsDBNull(paramInfo.Value))
					{
						paramEntry = "NULL";
					}
					else
					{
						switch (paramInfo.SqlDbType)
						{
							case SqlDbType.Bit:
							case SqlDbType.Int:
							case SqlDbType.SmallInt:
							case SqlDbType.Decimal:
							case SqlDbType.Float:
							case SqlDbType.Money:
							case SqlDbType.SmallMoney:
							case SqlDbType.Real:
							case SqlDbType.BigInt:
							case SqlDbType.TinyInt:
							case SqlDbType.Udt:
							case SqlDbType.Variant:
							default:
								paramEntry = paramInfo.Value.ToString();
								break;
							case SqlDbType.NVarChar:
							case SqlDbType.NChar:
							case SqlDbType.UniqueIdentifier:
							case SqlDbType.Xml:
							case SqlDbType.Char:
							case SqlDbType.DateTime:
							case SqlDbType.NText:
							case SqlDbType.SmallDateTime:
							case SqlDbType.Text:
							case SqlDbType.Timestamp:
							case SqlDbType.VarChar:
								paramEntry = "'" + paramInfo.Value.ToString().Replace("'", "''") + "'";
								break;
						}
					}
					paramsString = paramsString + (paramsString != "" ? "," : "")
						+ paramInfo.ParameterName + "=" + paramEntry;

					if (paramInfo.Direction == ParameterDirection.Output)
					{
						paramsString += " OUTPUT ";
					}
				}
				SqlParameter storedProcParamsP = new SqlParameter("@StoredProcParams", paramsString);

				string storedProcedureName = Configuration.RecordCountStoredProcedureName;
				Execute.ExecuteProcedureScalar(storedProcedureName, rowsCount, storedProcName, storedProcParamsP);

				return System.Convert.ToUInt64(rowsCount.Value);
			}
			else
			{
				StringBuilder sql = new StringBuilder("SELECT COUNT(*) FROM ");
				if (dataSourceType == DataSourceType.SQLQuery)
				{
					sql.Append("(");
					sql.Append(dataSourceObjectName);
					sql.Append(") AS [IT]");
				}
				else if (dataSourceType == DataSourceType.Table ||
					dataSourceType == DataSourceType.View)
				{
					sql.Append("[");
					sql.Append(dataSourceObjectName);
					sql.Append("]");
				}
				else if (dataSourceType == DataSourceType.Function)
				{
					sql.Append(dataSourceObjectName);
				}

				if(whereSQL.Length > 0)
				{
					sql.Append(" WHERE ");
					sql.Append(whereSQL);
				}

				object scalar = Execute.ExecuteQueryScalar(sql.ToString());

				return System.Convert.ToUInt64(scalar);
			}
		}

		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sort">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page/param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="tableName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string sort, int pageSize, int currentPageIndex, bool allowPaging, string tableName)
		{
			return GetCustomList(identifierColumnName, sort, pageSize, currentPageIndex, allowPaging, tableName, "");
		}
		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sort">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page/param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="tableName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <param name="where">Complementary SQL`s WHERE part</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string sort, int pageSize, int currentPageIndex, bool allowPaging, string tableName, string where)
		{
			return GetCustomList(identifierColumnName, new string[] { sort }, pageSize, currentPageIndex, allowPaging, tableName, where, false);
		}
		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sort">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page/param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="tableName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <param name="where">Complementary SQL`s WHERE part</param>
		/// <param name="tableNameIsSQL">Is tableName sets true the list getting from SQL query instead of DB object.
		/// The query string should be setted into tableName variable in this case.
		/// Also field names will differ from real fields names in DB object.So, you need to set a proper
		/// field name or expression into sort and identifierColumnName parameters.</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string sort, int pageSize, int currentPageIndex, bool allowPaging, string tableName, string where, bool tableNameIsSQL)
		{
			return GetCustomList(identifierColumnName, new string[] { sort }, pageSize, currentPageIndex, allowPaging, tableName, where, (tableNameIsSQL ? DataSourceType.SQLQuery : DataSourceType.Table));
		}
		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sortField">Array of sort fields for paging grid. Use ASC and DESC suffices for sort
		/// direction modification.</param>
		/// <param name="pageSize">Size of one page</param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="tableName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <param name="where">Complementary SQL`s WHERE part</param>
		/// <param name="tableNameIsSQL">Is tableName sets true the list getting from SQL query instead of DB object.
		/// The query string should be setted into tableName variable in this case.
		/// Also field names will differ from real fields names in DB object.So, you need to set a proper
		/// field name or expression into sort and identifierColumnName parameters.</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, bool allowPaging, string tableName, string where, bool tableNameIsSQL)
		{
			return GetCustomList(identifierColumnName, sortCollection, pageSize, currentPageIndex, allowPaging, tableName, where, (tableNameIsSQL ? DataSourceType.SQLQuery : DataSourceType.Table));
		}
		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table/param>
		/// <param name="sortField">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page</param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="dataSourceObjectName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <param name="where">Complementary SQL`s WHERE part</param>
		/// <param name="dataSourceType">Type of datasource object</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string sort, int pageSize, int currentPageIndex, bool allowPaging, string dataSourceObjectName, string whereSQL, DataSourceType dataSourceType)
		{
			return GetCustomList(identifierColumnName, new string[] { sort }, pageSize, currentPageIndex, allowPaging, dataSourceObjectName, whereSQL, dataSourceType);
		}
		/// <summary>
		/// Return list of records from specified table in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sortField">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page</param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="dataSourceObjectName">Name of the datasource object (table, view, function, stored procedure)</param>
		/// <param name="where">Complementary SQL`s WHERE part</param>
		/// <param name="dataSourceType">Type of datasource object</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomList(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, bool allowPaging, string dataSourceObjectName, string whereSQL, DataSourceType dataSourceType)
		{
			if (dataSourceType == DataSourceType.StoredProcedure)
			{
				throw new Exception("Please use GetCustomListFromStoredProc for paging in stored procedures");
			}

			ulong maxRecords = GetCountRecord(dataSourceObjectName, whereSQL, dataSourceType);

			ListDetails customListDetails;
			if (maxRecords != 0)
			{
				customListDetails = GetCustomListDetails(maxRecords, identifierColumnName, sortCollection, pageSize, currentPageIndex, allowPaging, dataSourceObjectName, whereSQL, dataSourceType);
			}
			else
			{
				customListDetails = new ListDetails();
			}
			customListDetails.MaxRecords = maxRecords;

			return customListDetails;
		}

		/// <summary>
		/// Return list of records from specified stored procedure in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sortField">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page</param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="dataSourceProcedureName">Name of the datasource stored procedure</param>
		/// <param name="pagingInterfaceProcedureName">Name of the procedure that should be stored and called to return paged list</param>
		/// <param name="storedProcParams">Parameters passed in dataSourceProcedureName</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomListFromStoredProc(string identifierColumnName, string sortField, int pageSize, int currentPageIndex, bool allowPaging, string dataSourceProcedureName, string pagingInterfaceProcedureName, params SqlParameter[] storedProcParams)
		{
			return GetCustomListFromStoredProc(identifierColumnName, new string[] { sortField }, pageSize, currentPageIndex, allowPaging, dataSourceProcedureName, pagingInterfaceProcedureName, storedProcParams);
		}
		/// <summary>
		/// Return list of records from specified stored procedure in DataSet object
		/// </summary>
		/// <param name="identifierColumnName">Name of primary identifying column in the datasource table</param>
		/// <param name="sortField">Sort field for paging grid</param>
		/// <param name="pageSize">Size of one page</param>
		/// <param name="currentPageIndex">Requested page index</param>
		/// <param name="allowPaging">Use paging or not</param>
		/// <param name="dataSourceProcedureName">Name of the datasource stored procedure</param>
		/// <param name="pagingInterfaceProcedureName">Name of the procedure that should be stored and called to return paged list</param>
		/// <param name="storedProcParams">Parameters passed in dataSourceProcedureName</param>
		/// <returns>ListDetails object contain List, totalRecords, totalPageCount and DataKeyField properties</returns>
		public static ListDetails GetCustomListFromStoredProc(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, bool allowPaging, string dataSourceProcedureName, string pagingInterfaceProcedureName, params SqlParameter[] storedProcParams)
		{
			ulong maxRecords = GetCountRecord(dataSourceProcedureName, "", DataSourceType.StoredProcedure, storedProcParams);

			ListDetails customListDetails;
			if (maxRecords != 0)
			{
				customListDetails = GetCustomListDetails(maxRecords, identifierColumnName, sortCollection, pageSize, currentPageIndex, allowPaging, pagingInterfaceProcedureName, "", DataSourceType.StoredProcedure, storedProcParams);
			}
			else
			{
				customListDetails = new ListDetails();
			}
			customListDetails.MaxRecords = maxRecords;

			return customListDetails;
		}

		private static ListDetails GetCustomListDetails(ulong maxRecords, string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, bool allowPaging, string dataSourceObjectName, string whereSQL, DataSourceType dataSourceType, params SqlParameter[] storedProcParams)
		{
			ListDetails customListDetails = new ListDetails();

			if (allowPaging)
			{
				if (currentPageIndex == int.MaxValue || maxRecords <= (ulong)(currentPageIndex * pageSize))
				{
					currentPageIndex = (int)Math.Ceiling((double)maxRecords / pageSize) - 1;
				}
			}
			else
			{
				// Without paging the whole list is one page.
				currentPageIndex = 0;
				pageSize = (int)maxRecords;
			}

			DataTable pagedList = null;
			if (Configuration.PagingMethod == Configuration.PagingMethodType.StoredProcedure)
			{
				pagedList = GetListPagedProcedure(identifierColumnName, sortCollection,
					pageSize, currentPageIndex, dataSourceObjectName, whereSQL, dataSourceType, storedProcParams);
			}
			else if (Configuration.PagingMethod == Configuration.PagingMethodType.CustomQuery)
			{
				if (dataSourceType == DataSourceType.StoredProcedure)
				{
					throw new Exception("Please use PagingMethodType.StoredProcedure for LansaZa.DB.Configuration.PagingMethod if you need to get custom paged list from stored procedures.Usually this property sets in Global.asax file in the Application_Start section.");
				}
				pagedList = GetListPagedQuery(identifierColumnName, sortCollection,
					pageSize, currentPageIndex + 1, maxRecords, dataSourceObjectName, whereSQL, dataSourceType);
			}
			customListDetails.DataSource = pagedList;

			customListDetails.CurrentPageIndex = currentPageIndex;
			customListDetails.DataKeyField = identifierColumnName;

			return customListDetails;
		}

		private static DataTable GetListPagedQuery(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, ulong maxRecords, string tableName, string where, bool tableNameIsSQL)
		{
			return GetListPagedQuery(identifierColumnName, sortCollection, pageSize, currentPageIndex, maxRecords, tableName, where, (tableNameIsSQL ? DataSourceType.SQLQuery : DataSourceType.Table));
		}

		private static DataTable GetListPagedQuery(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, ulong maxRecords, string dataSourceObjectName, string whereSQL, DataSourceType dataSourceType)
		{
			StringBuilder sql = new StringBuilder();
			StringBuilder sortStr = new StringBuilder();
			StringBuilder sortReverseStr = new StringBuilder();
			ulong startIndex = (ulong)(currentPageIndex * pageSize);
			bool identifierColumnNamePresent = false;

			for (int i = 0; i < sortCollection.Length; i++)
			{
				if (sortCollection[i].Length > 0)
				{
					if (sortStr.Length > 0)
					{
						sortStr.Append(", ");
					}
					sortStr.Append(RemoveDirectionModificator(sortCollection[i]));
					sortStr.Append(" ");
					sortStr.Append(GetOrderFieldDirectionString(sortCollection[i], false));

					if (sortReverseStr.Length > 0)
					{
						sortReverseStr.Append(", ");
					}
					sortReverseStr.Append(RemoveDirectionModificator(sortCollection[i]));
					sortReverseStr.Append(" ");
					sortReverseStr.Append(GetOrderFieldDirectionString(sortCollection[i], true));
					if (RemoveDirectionModificator(sortCollection[i]) == identifierColumnName)
					{
						identifierColumnNamePresent = true;
					}
				}
			}
			if (!identifierColumnNamePresent)
			{
				if (sortStr.Length > 0)
				{
					sortStr.Append(", ");
				}
				sortStr.Append(RemoveDirectionModificator(identifierColumnName));
				sortStr.Append(" ");
				sortStr.Append(GetOrderFieldDirectionString(identifierColumnName, false));

				if (sortReverseStr.Length > 0)
				{
					sortReverseStr.Append(", ");
				}
				sortReverseStr.Append(RemoveDirectionModificator(identifierColumnName));
				sortReverseStr.Append(" ");
				sortReverseStr.Append(GetOrderFieldDirectionString(identifierColumnName, true));
			}

			if (maxRecords >> 1 > startIndex)
			{
				sql.Append("select * from (select top ");
				sql.Append(pageSize.ToString());
				sql.Append(" * from (select top ");
				sql.Append(startIndex.ToString());
				sql.Append(" * from ");
				if (dataSourceType == DataSourceType.SQLQuery)
				{
					sql.Append("(");
					sql.Append(dataSourceObjectName);
					sql.Append(") as [it]");
				}
				else if (dataSourceType == DataSourceType.Function)
				{
					sql.Append(dataSourceObjectName);
				}
				else
				{
					sql.Append("[");
					sql.Append(dataSourceObjectName);
					sql.Append("]");
				}
				if (whereSQL.Length > 0)
				{
					sql.Append(" where ");
					sql.Append(whereSQL);
				}
				sql.Append(" order by ");
				sql.Append(sortStr.ToString());
				sql.Append(") as [im] order by ");
				sql.Append(sortReverseStr.ToString());
				sql.Append(") as [re] order by ");
				sql.Append(sortStr.ToString());
			}
			else
			{
				sql.Append("select * from (select top ");
				sql.Append(pageSize.ToString());
				sql.Append(" * from (select top ");
				sql.Append((maxRecords - startIndex + (ulong)pageSize).ToString());
				sql.Append(" * from ");
				if (dataSourceType == DataSourceType.SQLQuery)
				{
					sql.Append("(");
					sql.Append(dataSourceObjectName);
					sql.Append(") as [it]");
				}
				else if (dataSourceType == DataSourceType.Function)
				{
					sql.Append(dataSourceObjectName);
				}
				else
				{
					sql.Append("[");
					sql.Append(dataSourceObjectName);
					sql.Append("]");
				}
				if (whereSQL.Length > 0)
				{
					sql.Append(" where ");
					sql.Append(whereSQL);
				}
				sql.Append(" order by ");
				sql.Append(sortReverseStr.ToString());
				sql.Append(") as [im] order by ");
				sql.Append(sortStr.ToString());
				sql.Append(") as [re] order by ");
				sql.Append(sortStr.ToString());
			}

			return Execute.ExecuteQueryDataTable(sql.ToString());
		}

		private static DataTable GetListPagedProcedure(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, string tableName, string where, bool tableNameIsSQL)
		{
			return GetListPagedProcedure(identifierColumnName, sortCollection, pageSize, currentPageIndex, tableName, where, (tableNameIsSQL ? DataSourceType.SQLQuery : DataSourceType.Table));
		}
		private static DataTable GetListPagedProcedure(string identifierColumnName, string[] sortCollection, int pageSize, int currentPageIndex, string dataSourceObjectName, string where, DataSourceType dataSourceType, params SqlParameter[] storedProcParams)
		{
			StringBuilder sql = new StringBuilder();
			StringBuilder sortStr = new StringBuilder();

			bool identifierColumnNamePresent = false;
			for (int i = 0; i < sortCollection.Length; i++)
			{
				if (sortCollection[i].Length > 0)
				{
					if (sortStr.Length > 0)
					{
						sortStr.Append(", ");
					}
					sortStr.Append(RemoveDirectionModificator(sortCollection[i]));
					sortStr.Append(" ");
					sortStr.Append(GetOrderFieldDirectionString(sortCollection[i], false));
					if (RemoveDirectionModificator(sortCollection[i]) == identifierColumnName)
					{
						identifierColumnNamePresent = true;
					}
				}
			}
			if (!identifierColumnNamePresent)
			{
				if (sortStr.Length > 0)
				{
					sortStr.Append(", ");
				}
				sortStr.Append(RemoveDirectionModificator(identifierColumnName));
				sortStr.Append(" ");
				sortStr.Append(GetOrderFieldDirectionString(identifierColumnName, false));
			}

			if (dataSourceType == DataSourceType.StoredProcedure)
			{
				SqlConnection connection = new SqlConnection(LansaZa.DB.Configuration.ConnectionString);
				SqlCommand command = new SqlCommand(dataSourceObjectName, connection);
				command.CommandType = CommandType.StoredProcedure;
				command.CommandTimeout = LansaZa.DB.Configuration.CommandTimeout;

				command.Parameters.Add(new SqlParameter("@Sort", sortStr.ToString()));
				command.Parameters.Add(new SqlParameter("@Where", where));
				command.Parameters.Add(new SqlParameter("@StartRecord", currentPageIndex * pageSize + 1));
				command.Parameters.Add(new SqlParameter("@PageSize", pageSize));
				foreach (SqlParameter param in storedProcParams)
				{
					command.Parameters.Add(param);
				}

				DataSet resultDS = new DataSet();

				try
				{
					connection.Open();
					SqlDataAdapter adapter = new SqlDataAdapter(command);
					adapter.Fill(resultDS);
				}
				finally
				{
					connection.Close();
				}

				return resultDS.Tables[1];
			}
			else
			{
				sql.Append("SELECT * FROM ");
				if (dataSourceType == DataSourceType.SQLQuery)
				{
					sql.Append("(");
					sql.Append(dataSourceObjectName);
					sql.Append(") AS [IT]");
				}
				else if (dataSourceType == DataSourceType.Table ||
					dataSourceType == DataSourceType.View)
				{
					sql.Append("[");
					sql.Append(dataSourceObjectName);
					sql.Append("]");
				}
				else if (dataSourceType == DataSourceType.Function)
				{
					sql.Append(dataSourceObjectName);
				}
				if (where.Length > 0)
				{
					sql.Append(" WHERE ");
					sql.Append(where);
				}
				sql.Append(" ORDER BY ");
				sql.Append(sortStr.ToString());

				SqlConnection connection = new SqlConnection(LansaZa.DB.Configuration.ConnectionString);
				SqlCommand command = new SqlCommand(LansaZa.DB.Configuration.PagingStoredProcedureName, connection);
				command.CommandType = CommandType.StoredProcedure;
				command.CommandTimeout = LansaZa.DB.Configuration.CommandTimeout;

				command.Parameters.Add(new SqlParameter("@Query", sql.ToString()));
				command.Parameters.Add(new SqlParameter("@StartRecord", currentPageIndex * pageSize + 1));
				command.Parameters.Add(new SqlParameter("@PageSize", pageSize));

				DataSet resultDS = new DataSet();

				try
				{
					connection.Open();
					SqlDataAdapter adapter = new SqlDataAdapter(command);
					adapter.Fill(resultDS);
				}
				finally
				{
					connection.Close();
				}

				return resultDS.Tables[1];
			}
		}

		/// <summary>
		/// Inverts or retunr as is orderField parameter`s order direction modificator
		/// </summary>
		/// <param name="orderField">Field name which can contain order direction in the end
		/// (ASC or DESC).If it does not contain any order direction then default values are used
		/// which are defined by getAsInverted parameter (getAsInverted = true simular DESC modificator
		/// used and vice versa)</param>
		/// <param name="getAsInverted">orderField`s returned value will be inverted if true</param>
		/// <returns>Field name with direction modificator</returns>
		private static string GetOrderFieldDirectionString(string orderField, bool getAsInverted)
		{
			orderField = orderField.TrimEnd(null);
			string[] fieldNameParts = orderField.Split(' ');
			string lastFieldNamePart = fieldNameParts[fieldNameParts.Length - 1].ToLower();
			switch (lastFieldNamePart)
			{
				case "desc":
					if (!getAsInverted)
					{
						return "desc";
					}
					else
					{
						return "asc";
					}
				case "asc":
					if (getAsInverted)
					{
						return "desc";
					}
					else
					{
						return "asc";
					}
			}

			if (!getAsInverted)
			{
				return "asc";
			}
			else
			{
				return "desc";
			}
		}
		private static string RemoveDirectionModificator(string orderField)
		{
			orderField = orderField.TrimEnd(null);
			string[] fieldNameParts = orderField.Split(' ');
			string lastFieldNamePart = fieldNameParts[fieldNameParts.Length - 1].ToLower();
			switch (lastFieldNamePart)
			{
				case "desc":
					return orderField = orderField.Substring(0, orderField.Length - 4).TrimEnd(null);
				case "asc":
					return orderField.Substring(0, orderField.Length - 3).TrimEnd(null);
			}

			return orderField;
		}
	}
}
