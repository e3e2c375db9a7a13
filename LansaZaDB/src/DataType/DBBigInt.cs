/*
 * Wraps a nullable SQL bigint as a value type. Value throws when no value is present, and SQLValue
 * renders the number or the literal null for SQL text. Implicit conversions from long and DBNull
 * allow plain assignment, and each constructor call marks the wrapper as modified.
 */
using System;

namespace LansaZa.DB.DataType
{
	[Serializable]
	public struct DBBigInt : IDBType
	{
		/// <summary>
		/// Stored inverted so that default(DBBigInt), with all fields false, reads as null and
		/// unmodified.
		/// </summary>
		private bool mIsNotNull;
		public bool IsNull
		{
			get
			{
				return !mIsNotNull;
			}
		}

		private long mValue;
		public long Value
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
					return mValue.ToString();
				}
			}
		}
		
		public string SQLType
		{
			get
			{
				return "bigint";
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
		/// Only a boxed long is accepted: new DBBigInt(5) boxes an int and throws
		/// InvalidCastException, while new DBBigInt(5L) succeeds.
		/// </summary>
		public DBBigInt(object val)
		{
			mIsModified = true;
			if (val == null || System.Convert.IsDBNull(val))
			{
				mValue = 0;
				mIsNotNull = false;
			}
			else if (val is long)
			{
				mValue = (long)val;
				mIsNotNull = true;
			}
			else
			{
				throw new InvalidCastException();
			}
		}

		public static implicit operator DBBigInt(long val)
		{
			return new DBBigInt(val);
		}

		public static implicit operator long(DBBigInt val)
		{
			return val.Value;
		}

		public static implicit operator DBBigInt(DBNull val)
		{
			return new DBBigInt(null);
		}

		/// <summary>
		/// Null and DBNull match only a null wrapper. For another DBBigInt, this value or null is
		/// passed to its Equals, so two null wrappers are equal.
		/// </summary>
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
			else if (obj is long)
			{
				return mIsNotNull ? mValue.Equals((long)obj) : false;
			}
			else if (obj is DBBigInt)
			{
				return ((DBBigInt)obj).Equals(mIsNotNull ? (object)mValue : null);
			}
			return false;
		}
		/// <summary>
		/// Null wrappers all hash to 0, consistent with their being equal.
		/// </summary>
		public override int GetHashCode()
		{
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		/// <summary>
		/// Goes through Value, so it throws on a null wrapper.
		/// </summary>
		public override string ToString()
		{
			return Value.ToString();
		}

		#region IFormattable Members

		public string ToString(string format)
		{
			return Value.ToString(format);
		}

		public string ToString(IFormatProvider provider)
		{
			return Value.ToString(provider);
		}

		public string ToString(string format, IFormatProvider provider)
		{
			return Value.ToString(format, provider);
		}
		#endregion
	}
}
