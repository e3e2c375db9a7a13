/*
 * Wraps a nullable SQL nvarchar string as a value type implementing IDBType and INullable, with
 * the same null and modified flags as the other wrappers. SQLValue yields a Unicode SQL literal
 * that can be spliced into query text.
 */
using System;
using System.Data.SqlTypes;

namespace LansaZa.DB.DataType
{
	[Serializable]
	public struct DBNVarChar : IDBType, INullable
	{
		private bool mIsNotNull;
		public bool IsNull
		{
			get
			{
				return !mIsNotNull;
			}
		}

		private string mValue;
		public string Value
		{
			get
			{
				if (mIsNotNull)
				{
					return mValue;
				}
				else
				{
					throw new InvalidOperationException("Structure is null");
				}
			}
		}

		public string SQLValue
		{
			get
			{
				if (!mIsNotNull)
				{
					return "null";
				}
				else
				{
					// Each single quote is doubled, so O'Neil becomes N'O''Neil'.
					return "N'" + mValue.Replace("'", "''") + "'";
				}
			}
		}

		public string SQLType
		{
			get
			{
				return "nvarchar";
			}
		}

		private bool mIsModified;
		public bool IsModified
		{
			get
			{
				return mIsModified;
			}
			set
			{
				mIsModified = value;
			}
		}

		/// <summary>
		/// Null or DBNull stores an empty string but still reads as null; any non-string throws
		/// InvalidCastException.
		/// </summary>
		public DBNVarChar(object val)
		{
			mIsModified = true;
			if (val == null || System.Convert.IsDBNull(val))
			{
				mValue = string.Empty;
				mIsNotNull = false;
			}
			else if (val is string)
			{
				mValue = (string)val;
				mIsNotNull = true;
			}
			else
			{
				throw new InvalidCastException();
			}
		}
		
		/// <summary>
		/// A null string gives a null wrapper rather than throwing.
		/// </summary>
		public static implicit operator DBNVarChar(string val)
		{
			return new DBNVarChar(val);
		}
		public static implicit operator string(DBNVarChar val)
		{
			return val.Value;
		}
		public static implicit operator DBNVarChar(DBNull val)
		{
			return new DBNVarChar(null);
		}
		
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return !mIsNotNull;
			}
			else if (obj is DBNull)
			{
				return !mIsNotNull;
			}
			else if (obj is string)
			{
				// Ordinal and case-sensitive, so abc does not equal ABC.
				return mIsNotNull ? mValue.Equals((string)obj) : false;
			}
			else if (obj is DBNVarChar)
			{
				return ((DBNVarChar)obj).Equals(mIsNotNull ? (object)mValue : null);
			}
			return false;
		}
		public override int GetHashCode()
		{
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString()
		{
			return Value.ToString();
		}
		
		#region IFormattable Members

		/// <summary>
		/// Returns the same text whatever the provider, and throws on a null wrapper.
		/// </summary>
		public string ToString(IFormatProvider provider)
		{
			return Value.ToString(provider);
		}

		#endregion
	}
}
