/*
 * Wraps a nullable SQL varbinary value held as an Array, with the same null and modified flags as
 * the other wrappers. SQLValue writes the bytes as a hexadecimal literal. Equals and GetHashCode
 * compare contents rather than references, so copies with the same bytes match.
 */
using System;
using System.Text;

namespace LansaZa.DB.DataType
{
	[Serializable]
	public struct DBVarBinary : IDBType
	{
		private bool mIsNotNull;
		public bool IsNull
		{
			get
			{
				return !mIsNotNull;
			}
		}
		
		private Array mValue;
		public Array Value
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
				string sql = "null";
				if (mIsNotNull)
				{
					StringBuilder statBuilder = new StringBuilder("0x");
					// foreach casts each element to byte, so a non-byte element throws
					// InvalidCastException; {0x0A, 0xFF} gives 0x0AFF and an empty array gives 0x.
					foreach (byte mByte in mValue)
					{
						statBuilder.Append(mByte.ToString("X2"));
					}
					sql = statBuilder.ToString();
				}
				return sql;
			}
		}
		
		public string SQLType
		{
			get
			{
				return "varbinary";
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
		/// Any Array is accepted, not only byte[], and it is kept by reference, so later changes to
		/// the caller's array show through.
		/// </summary>
		public DBVarBinary(object val)
		{
			mIsModified = true;
			if (val == null || System.Convert.IsDBNull(val))
			{
				mValue = null;
				mIsNotNull = false;
			}
			else if (val is Array)
			{
				mValue = (Array)val;
				mIsNotNull = true;
			}
			else
			{
				throw new InvalidCastException();
			}
		}

		public static implicit operator DBVarBinary(Array val)
		{
			return new DBVarBinary(val);
		}

		public static implicit operator Array(DBVarBinary val)
		{
			return val.Value;
		}

		public static implicit operator DBVarBinary(DBNull val)
		{
			return new DBVarBinary(null);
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
			else if (obj is Array)
			{
				// StructuralEqualityComparer compares element by element, so two distinct arrays
				// with equal bytes are equal.
				return mIsNotNull ? System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(mValue, obj) : false;
			}
			else if (obj is DBVarBinary)
			{
				return ((DBVarBinary)obj).Equals(mIsNotNull ? (object)mValue : null);
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Hashes the contents so the result stays consistent with the structural Equals.
			return mIsNotNull ? System.Collections.StructuralComparisons.StructuralEqualityComparer.GetHashCode(mValue) : 0;
		}
		/// <summary>
		/// Gives the array's type name, such as System.Byte[], not its bytes, and throws on a null
		/// wrapper.
		/// </summary>
		public override string ToString()
		{
			return Value.ToString();
		}
	}
}
