namespace LansaZa.DB.DataType
{
	/// <summary>
	/// Defines members that must be implemented by any database value wrapper.
	/// </summary>
	public interface IDBType
	{
		/// <summary>
		/// Checks existing of underlying value
		/// </summary>
		bool IsNull
		{
			get;
		}
		/// <summary>
		/// Returns underlying data to SQL format
		/// </summary>
		string SQLValue
		{
			get;
		}
		/// <summary>
		/// Returns type of underlying data to SQL format
		/// </summary>
		string SQLType
		{
			get;
		}
		/// <summary>
		/// Shows whether underlying value was modified
		/// </summary>
		bool IsModified
		{
			// Unlike the other members, this has a setter, so callers can raise or clear the flag.
			get;
			set;
		}
	}
}
