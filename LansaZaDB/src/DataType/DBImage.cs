using System;
using System.Data;
using System.Data.SqlTypes;
using System.Text;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// Represents a "image" implementation of IDBType
	/// </summary>
	[Serializable]
	public struct	DBImage		: IDBType
	{
		private		bool		mIsNotNull;
		private		bool		mIsModified;
		private		Array		mValue;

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
		public Array Value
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
				string		val = "null";
				if (mIsNotNull)
				{
					StringBuilder sb = new StringBuilder("0x");
					foreach (byte chr in mValue)
					{
						sb.Append(chr.ToString("X2"));
					}
					val = sb.ToString();
				}
				return val;
			}
		}

		/// <summary>
		/// Gets a SQL data-type of this structure
		/// </summary>
		public string SQLType
		{
			get { return "image"; }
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
		public DBImage(object val)
		{
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val))
			{
				mValue		= null;
				mIsNotNull	= false;
			}
			else if (val is Array)
			{
				mValue		= (Array)val;
				mIsNotNull	= true;
			}
			else
				throw new InvalidCastException();
		}
		#endregion

		#region Implicit & Explicit
		/// <summary>
		/// Implicit convert .NET native value to DBImage
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBImage</returns>
		public static implicit operator DBImage(Array val)
		{
			return new DBImage(val);
		}

		/// <summary>
		/// Implicit convert DBImage to .NET native value
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>Native value</returns>
		public static implicit operator Array(DBImage val)
		{
			return val.Value;
		}
		
		/// <summary>
		/// Implicit convert <code><see cref="System.DBNull"/>.Value</code> to DBImage
		/// </summary>
		/// <param name="val">Value</param>
		/// <returns>DBImage</returns>
		public static implicit operator DBImage(System.DBNull val)
		{
			return new DBImage(null);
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
			else if (obj is Array)
				return (mIsNotNull && System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(mValue, obj));
			else if (obj is DBImage)
				return ((DBImage)obj).Equals(mIsNotNull ? (object)mValue : null);
			else
				return false;
		}

		/// <summary>
		/// Calculates hash-code
		/// </summary>
		/// <returns>Hash-code</returns>
		public override int GetHashCode()
		{
			return mIsNotNull ? System.Collections.StructuralComparisons.StructuralEqualityComparer.GetHashCode(mValue) : 0;
		}

		/// <summary>
		/// Returns string representation of object
		/// </summary>
		/// <returns>String value</returns>
		public override string ToString()
		{
			return Value.ToString();
		}
		#endregion

	}
}
