using System;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// Represents a "real" implementation of IDBType
	/// </summary>
	[Serializable]
	public struct	DBReal		: IDBType
	{
		private		bool		mIsNotNull;
		private		bool		mIsModified;
		private		float	mValue;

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
		public float Value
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
				return mValue.ToString().Replace(",", ".");
			}
		}

		/// <summary>
		/// Gets a SQL data-type of this structure
		/// </summary>
		public string SQLType
		{
			get { return "real"; }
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
		public DBReal(object val)
		{
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val))
			{
				mValue		= 0;
				mIsNotNull	= false;
			}
			else if (val is float)
			{
				mValue		= (float)val;
				mIsNotNull	= true;
			}
			else
				throw new InvalidCastException();
		}
		#endregion

		#region Implicit & Explicit
		/// <summary>
		/// Implicit convert .NET native value to DBReal
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBReal</returns>
		public static implicit operator DBReal(float val)
		{
			return new DBReal(val);
		}

		/// <summary>
		/// Implicit convert DBReal to .NET native value
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>Native value</returns>
		public static implicit operator float(DBReal val)
		{
			return val.Value;
		}
		
		/// <summary>
		/// Implicit convert <code><see cref="System.DBNull"/>.Value</code> to DBReal
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBReal</returns>
		public static implicit operator DBReal(System.DBNull val)
		{
			return new DBReal(null);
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
			else if (obj is float)
				return (mIsNotNull && mValue.Equals((float)obj));
			else if (obj is DBReal)
				return ((DBReal)obj).Equals(mIsNotNull ? (object)mValue : null);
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
