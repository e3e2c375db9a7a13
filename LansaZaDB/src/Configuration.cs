/*
 * Static, process-wide settings for the database layer, each held in a static field with a
 * default. ListOperation reads them at call time. PagingMethod chooses how a page is fetched, and
 * ConnectionString, CommandTimeout and PagingStoredProcedureName configure the stored-procedure
 * paging calls. RecordCountStoredProcedureName is used when counting rows from a stored procedure.
 */
namespace LansaZa.DB
{
	public abstract class Configuration
	{
		#region Properties

		/// <summary>
		/// Null until assigned; GetListPagedProcedure passes it straight to a new SqlConnection, so
		/// set it before paging through stored procedures.
		/// </summary>
		private static string mConnectionString = null;
		/// <summary>
		/// Getter/setter ConnectionString value
		/// </summary>
		public static string ConnectionString
		{
			get
			{
				return Configuration.mConnectionString;
			}
			set
			{
				Configuration.mConnectionString = value;
			}
		}

		/// <summary>
		/// With the CustomQuery default, GetCustomListDetails builds nested TOP queries and throws
		/// for stored-procedure sources, so GetCustomListFromStoredProc needs StoredProcedure here.
		/// </summary>
		private static PagingMethodType mPagingMethod = PagingMethodType.CustomQuery;
		/// <summary>
		/// Getter/setter PagingMethod value
		/// </summary>
		public static PagingMethodType PagingMethod
		{
			get
			{
				return Configuration.mPagingMethod;
			}
			set
			{
				Configuration.mPagingMethod = value;
			}
		}

		private static string mPagingStoredProcedureName = "ZenriRix_CustomPaging";
		/// <summary>
		/// Getter/setter PagingStoredProcedureName value
		/// </summary>
		public static string PagingStoredProcedureName
		{
			get
			{
				return Configuration.mPagingStoredProcedureName;
			}
			set
			{
				Configuration.mPagingStoredProcedureName = value;
			}
		}

		private static string mRecordCountStoredProcedureName = "ZenriRix_GetRecordCountFromStoredProc";
		/// <summary>
		/// Getter/setter RecordCountStoredProcedureName value
		/// </summary>
		public static string RecordCountStoredProcedureName
		{
			get
			{
				return Configuration.mRecordCountStoredProcedureName;
			}
			set
			{
				Configuration.mRecordCountStoredProcedureName = value;
			}
		}

		private static string mDateTimeFormat = "MM-dd-yyyy HH:mm:ss.fff";
		/// <summary>
		/// Getter/setter DateTimeFormat value
		/// </summary>
		public static string DateTimeFormat
		{
			get
			{
				return Configuration.mDateTimeFormat;
			}
			set
			{
				Configuration.mDateTimeFormat = value;
			}
		}

		private static string mSmallDateTimeFormat = "MM-dd-yyyy HH:mm";
		/// <summary>
		/// Getter/setter SmallDateTimeFormat value
		/// </summary>
		public static string SmallDateTimeFormat
		{
			get
			{
				return Configuration.mSmallDateTimeFormat;
			}
			set
			{
				Configuration.mSmallDateTimeFormat = value;
			}
		}

		public enum PagingMethodType
		{
			CustomQuery = 1,
			StoredProcedure = 2
		}
		#endregion

		private static string mIdentityColumnName = "ID";
		public static string IdentityColumnName
		{
			get
			{
				return Configuration.mIdentityColumnName;
			}
			set
			{
				Configuration.mIdentityColumnName = value;
			}
		}

		#region SQLList Params

		private static string mListStrParamName = "@Str";
		public static string ListStrParamName
		{
			get
			{
				return Configuration.mListStrParamName;
			}
			set
			{
				Configuration.mListStrParamName = value;
			}
		}

		private static string mListItemLenParamName = "@ItemLen";
		public static string ListItemLenParamName
		{
			get
			{
				return Configuration.mListItemLenParamName;
			}
			set
			{
				Configuration.mListItemLenParamName = value;
			}
		}
		#endregion

		/// <summary>
		/// In seconds, applied to each SqlCommand built by GetListPagedProcedure.
		/// </summary>
		private static int mCommandTimeout = 30;
		public static int CommandTimeout
		{
			get
			{
				return Configuration.mCommandTimeout;
			}
			set
			{
				Configuration.mCommandTimeout = value;
			}
		}
	}
}
