using System;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// Represents a "datetime" implementation of IDBType which uses the small date-time format
	/// </summary>
	[Serializable]
	public struct	DBSmallDateTime		: IDBType
	{
		private		bool		mIsNotNull;
		private		bool		mIsModified;
		private		DateTime		mValue;

		#region Properties
		/// <summary>
		/// Returns true if value doesn't exists
		/// </summary>
		public bool IsNull
		{
			get { return !mIsNotNull; }
		}

		/// <summary>
		/// Gets .NET native value
		/// </summary>
		public DateTime Value
		{
			get 
			{
				if (mIsNotNull)
					return mValue;
				throw new InvalidOperationException("Structure is null");
			}
		}

		/// <summary>
		/// Gets string which can be used in SQL queries as a value
		/// </summary>
		public string SQLValue
		{
			get 
			{															
				if (!mIsNotNull)
					return "null";
				return "'" + mValue.ToString(Configuration.SmallDateTimeFormat) + "'";
			}
		}

		/// <summary>
		/// Gets a SQL data-type of this structure
		/// </summary>
		public string SQLType
		{
			get { return "datetime"; }
		}

		/// <summary>
		/// Returns true if value was modified
		/// </summary>
		public bool IsModified
		{
			get				{ return mIsModified; }
			set				{ mIsModified = value; }
		}
		#endregion
		
		#region Constructor
		/// <summary>
		/// Data-type constructor
		/// </summary>
		/// <param name="val">Value</param>
		public DBSmallDateTime(object val)
		{
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val))
			{
				mValue		= DateTime.MinValue;
				mIsNotNull	= false;
			}
			else if (val is DateTime)
			{
				mValue		= (DateTime)val;
				mIsNotNull	= true;
			}
			else
				throw new InvalidCastException();
		}
		#endregion
		
		#region Implicit & Explicit
		/// <summary>
		/// Implicit convert .NET native value to DBSmallDateTime
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBSmallDateTime</returns>
		public static implicit operator DBSmallDateTime(DateTime val)
		{
			return new DBSmallDateTime(val);
		}

		/// <summary>
		/// Implicit convert DBSmallDateTime to .NET native value
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>Native value</returns>
		public static implicit operator DateTime(DBSmallDateTime val)
		{
			return val.Value;
		}
		
		/// <summary>
		/// Implicit convert <code><see cref="System.DBNull"/>.Value</code> to DBSmallDateTime
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBSmallDateTime</returns>
		public static implicit operator DBSmallDateTime(System.DBNull val)
		{
			return new DBSmallDateTime(null);
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Comparates objects
		/// </summary>
		/// <param name="obj">Object to comporate with</param>
		/// <returns>Boolean</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return !mIsNotNull;
			else if (obj is System.DBNull)
				return !mIsNotNull;
			else if (obj is DateTime)
				return (mIsNotNull && mValue.Equals((DateTime)obj));
			else if (obj is DBSmallDateTime)
				return ((DBSmallDateTime)obj).Equals(mIsNotNull ? (object)mValue : null);
			else
				return false;
		}

		/// <summary>
		/// Calculates hash-code
		/// </summary>
		/// <returns>Hash-code</returns>
		public override int GetHashCode()
		{
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}

		/// <summary>
		/// Returns string representation of object
		/// </summary>
		/// <returns>String value</returns>
		public override string ToString()
		{
			return Value.ToString();
		}

		/// <summary>
		/// Supports String.Format() function
		/// </summary>
		/// <param name="format">Format pattern</param>
		/// <returns>Formatted string</returns>
		public string ToString(string format)
		{
			return Value.ToString(format);
		}

		/// <summary>
		/// Supports String.Format() function
		/// </summary>
		/// <param name="provider">Format provider</param>
		/// <returns>Formatted string</returns>
		public string ToString(System.IFormatProvider provider)
		{
			return Value.ToString(provider);
		}

		/// <summary>
		/// Supports String.Format() function
		/// </summary>
		/// <param name="format">Format pattern</param>
		/// <param name="provider">Format provider</param>
		/// <returns>Formatted string</returns>
		public string ToString(string format, System.IFormatProvider provider)
		{
			return Value.ToString(format, provider);
		}
		#endregion
	}
}
