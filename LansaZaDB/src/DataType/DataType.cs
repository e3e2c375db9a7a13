/*
 * Wrapper structs pair a value with a null flag and a modified flag, and expose it as a SQL
 * literal (SQLValue) plus a SQL column type name (SQLType). Every constructor accepts only null,
 * DBNull or a boxed value of the exact matching type, and throws InvalidCastException for anything
 * else. The implicit conversions from the raw type and from DBNull go through that constructor.
 * Reading Value, or any ToString overload, on a null wrapper throws InvalidOperationException. A
 * null wrapper equals null, DBNull and any other null wrapper of its type.
 */
using System;
using System.Data;
using System.Configuration;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// Wraps a string as a SQL varchar value. default(DBVarChar) has both flags false, so it reads
	/// as null and unmodified, while any constructed value starts modified.
	/// </summary>
	[Serializable]
	public struct DBVarChar : IDBType, System.Data.SqlTypes.INullable
	{
		/// <summary>
		/// The flag is stored inverted so that a zero-initialised struct reports null instead of a
		/// non-null empty value.
		/// </summary>
		public bool IsNull { get { return ! mIsNotNull; } }
		public string Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// A null wrapper gives the unquoted keyword null. Otherwise embedded single quotes are
		/// doubled inside the quotes, so O'Brien becomes 'O''Brien'.
		/// </summary>
		public string SQLValue { get { if (!mIsNotNull) return "null";
			return "'"+mValue.Replace("'","''")+"'"; } }
		public string SQLType { get { return "varchar"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		/// <summary>
		/// Every constructor sets this to true, even for null input. Nothing in these structs reads
		/// it; the setter lets callers reset it.
		/// </summary>
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private string	mValue;

		/// <summary>
		/// Only a string passes the type check; a boxed int throws here and is not converted. Null
		/// input stores String.Empty, so mValue is not null once constructed.
		/// </summary>
		public DBVarChar(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = String.Empty;
				mIsNotNull = false;
			} else if (val is string) {
				mValue = (string) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		/// <summary>
		/// A null string reference takes the null branch of the constructor and gives a null
		/// wrapper, not an empty string.
		/// </summary>
		public static implicit operator DBVarChar(string val) {
			return new DBVarChar(val);
		}
		/// <summary>
		/// Goes through Value, so converting a null wrapper throws instead of yielding a null
		/// string.
		/// </summary>
		public static implicit operator string(DBVarChar val) {
			return val.Value;
		}
		public static implicit operator DBVarChar(System.DBNull val) {
			return new DBVarChar(null);
		}

		public override bool Equals(object obj) {
			// A null wrapper counts as equal to null, DBNull and another null wrapper.
			if (obj == null)				return ! mIsNotNull;
			if (obj is System.DBNull)		return ! mIsNotNull;
			// String.Equals(string) is ordinal and case-sensitive, so "abc" does not equal "ABC".
			if (obj is String)				return   mIsNotNull && mValue.Equals((string) obj);
			if (! (obj is DBVarChar))		return false;

			// Passes this wrapper's raw value, or null, to the other wrapper's Equals, which
			// reuses the branches above. Two null wrappers meet at the obj == null case.
			return ((DBVarChar)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		/// <summary>
		/// Null wrappers all hash to 0, which matches Equals treating them all as equal.
		/// </summary>
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		/// <summary>
		/// Throws for a null wrapper because it reads Value.
		/// </summary>
		public override string ToString() {
			return Value.ToString();
		}

		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
	}

	/// <summary>
	/// Same null, modified and equality rules as DBVarChar, for a Guid stored as uniqueidentifier.
	/// </summary>
	[Serializable]
	public struct DBUniqueIdentifier : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public System.Guid Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// Guid.ToString() gives the hyphenated 36-character form, and it is placed inside single
		/// quotes. Its hex digits and hyphens need no escaping.
		/// </summary>
		public string SQLValue { get { if (!mIsNotNull) return "null"; return "'" + mValue.ToString() + "'"; } }
		public string SQLType { get { return "uniqueidentifier"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private System.Guid mValue;
		public DBUniqueIdentifier(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val))
			{	mValue			= System.Guid.Empty;
				mIsNotNull		= false;
			} else if (val is System.Guid)
			{	mValue			= (System.Guid) val;
				mIsNotNull		= true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBUniqueIdentifier(System.Guid val) {
			return new DBUniqueIdentifier(val);
		}
		public static implicit operator System.Guid(DBUniqueIdentifier val) {
			return val.Value;
		}
		public static implicit operator DBUniqueIdentifier(System.DBNull val) {
			return new DBUniqueIdentifier(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			// A boxed Guid is compared by value; a Guid string such as its text form is not a Guid
			// and falls through to return false.
			if (obj is System.Guid)				return   mIsNotNull && mValue.Equals((System.Guid) obj);
			if (! (obj is DBUniqueIdentifier))	return false;

			// Wrapper-to-wrapper comparison is done by handing this one's Guid, or null, to the
			// other's Equals.
			return ((DBUniqueIdentifier)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}
		public string ToString(string format) {
			return Value.ToString(format);
		}
		public string ToString(string format, IFormatProvider provider) {
			return Value.ToString(format, provider);
		}
	}

	/// <summary>
	/// Wraps a bool as a SQL bit.
	/// </summary>
	[Serializable]
	public struct DBBit : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public bool Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// Emits the digits 1 and 0 rather than true or false. A null wrapper gives the keyword
		/// null.
		/// </summary>
		public string SQLValue { get { if (!mIsNotNull) return "null";
			if (!mValue) return "0";
			return "1"; } }
		public string SQLType { get { return "bit"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private bool	mValue;

		/// <summary>
		/// Only a boxed bool is accepted, so an int 1 read from a reader column throws
		/// InvalidCastException.
		/// </summary>
		public DBBit(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = false;
				mIsNotNull = false;
			} else if (val is bool) {
				mValue = (bool) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBBit(bool val) {
			return new DBBit(val);
		}
		public static implicit operator bool(DBBit val) {
			return val.Value;
		}
		public static implicit operator DBBit(System.DBNull val) {
			return new DBBit(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)			return ! mIsNotNull;
			if (obj is System.DBNull)	return ! mIsNotNull;
			if (obj is Boolean)			return   mIsNotNull && mValue.Equals((bool) obj);
			if (! (obj is DBBit))		return false;

			return ((DBBit)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}

		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
	}
	
	/// <summary>
	/// Wraps a 16-bit integer as a SQL smallint.
	/// </summary>
	[Serializable]
	public struct DBSmallInt : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public Int16 Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		public string SQLValue { get { if (!mIsNotNull) return "null";
			return mValue.ToString(); } }
		public string SQLType { get { return "smallint"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private Int16	mValue;

		/// <summary>
		/// The type check is exact: new DBSmallInt(5) boxes an int and throws, even though 5 fits.
		/// The implicit operator below boxes an Int16, so assigning a short value works.
		/// </summary>
		public DBSmallInt(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = 0;
				mIsNotNull = false;
			} else if (val is Int16) {
				mValue = (Int16) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBSmallInt(Int16 val) {
			return new DBSmallInt(val);
		}
		public static implicit operator Int16(DBSmallInt val) {
			return val.Value;
		}
		public static implicit operator DBSmallInt(System.DBNull val) {
			return new DBSmallInt(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			if (obj is Int16)					return   mIsNotNull && mValue.Equals((Int16) obj);
			if (! (obj is DBSmallInt))	return false;

			return ((DBSmallInt)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}
		public string ToString(string format) {
			return Value.ToString(format);
		}
		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
		public string ToString(string format,IFormatProvider provider) {
			return Value.ToString(format, provider);
		}
	}
	
	[Serializable]
	public struct DBSmallMoney : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public decimal Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// decimal.ToString() follows the current culture. Under a comma-decimal culture 12.5m
		/// renders as 12,5, and the Replace turns it into 12.5 for the SQL text.
		/// </summary>
		public string SQLValue { get { if (!mIsNotNull) return "null";
			return mValue.ToString().Replace(",",".");
		} }
		public string SQLType { get { return "smallmoney"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private decimal	mValue;

		/// <summary>
		/// Only a boxed decimal is accepted; a double such as 12.5 throws instead of being
		/// converted.
		/// </summary>
		public DBSmallMoney(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = 0;
				mIsNotNull = false;
			} else if (val is decimal) {
				mValue = (decimal) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBSmallMoney(decimal val) {
			return new DBSmallMoney(val);
		}
		public static implicit operator decimal(DBSmallMoney val) {
			return val.Value;
		}
		public static implicit operator DBSmallMoney(System.DBNull val) {
			return new DBSmallMoney(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			// decimal equality is numeric, so 1.0m equals 1.00m even though their SQLValue texts
			// differ.
			if (obj is decimal)					return   mIsNotNull && mValue.Equals((decimal) obj);
			if (! (obj is DBSmallMoney))		return false;

			return ((DBSmallMoney)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}
		public string ToString(string format) {
			return Value.ToString(format);
		}
		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
		public string ToString(string format,IFormatProvider provider) {
			return Value.ToString(format, provider);
		}
	}
	
	/// <summary>
	/// Same rules as DBVarChar, under the nchar type name; the literal carries the N prefix.
	/// </summary>
	[Serializable]
	public struct DBNChar : IDBType, System.Data.SqlTypes.INullable
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public string Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		public string SQLValue { get { if (!mIsNotNull) return "null";
			// Quotes are doubled as in DBVarChar, and the N prefix marks the literal as Unicode,
			// so It's becomes N'It''s'.
			return "N'"+mValue.Replace("'","''")+"'"; } }
		public string SQLType { get { return "nchar"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private string	mValue;

		/// <summary>
		/// Null input stores String.Empty; only a string passes the type check.
		/// </summary>
		public DBNChar(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = String.Empty;
				mIsNotNull = false;
			} else if (val is string) {
				mValue = (string) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBNChar(string val) {
			return new DBNChar(val);
		}
		public static implicit operator string(DBNChar val) {
			return val.Value;
		}
		public static implicit operator DBNChar(System.DBNull val) {
			return new DBNChar(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			// Ordinal, case-sensitive comparison of the held string against a plain string.
			if (obj is String)					return   mIsNotNull && mValue.Equals((string) obj);
			if (! (obj is DBNChar))		return false;

			return ((DBNChar)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}

		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
	}
	
	/// <summary>
	/// Wraps a double as a SQL float.
	/// </summary>
	[Serializable]
	public struct DBFloat : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public double Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// As with DBSmallMoney, the culture-dependent decimal comma is rewritten as a dot, so 3.25
		/// renders as 3.25 under any culture.
		/// </summary>
		public string SQLValue { get { if (!mIsNotNull) return "null";
			return mValue.ToString().Replace(",","."); } }
		public string SQLType { get { return "float"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private double	mValue;

		/// <summary>
		/// Only a boxed double is accepted; a float (Single) or a decimal throws
		/// InvalidCastException.
		/// </summary>
		public DBFloat(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = 0;
				mIsNotNull = false;
			} else if (val is double) {
				mValue = (double) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBFloat(double val) {
			return new DBFloat(val);
		}
		public static implicit operator double(DBFloat val) {
			return val.Value;
		}
		public static implicit operator DBFloat(System.DBNull val) {
			return new DBFloat(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			// double.Equals treats NaN as equal to NaN, unlike the == operator.
			if (obj is double)					return   mIsNotNull && mValue.Equals((double) obj);
			if (! (obj is DBFloat))			return false;

			return ((DBFloat)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}
		public string ToString(string format) {
			return Value.ToString(format);
		}
		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
		public string ToString(string format,IFormatProvider provider) {
			return Value.ToString(format, provider);
		}
	}

	/// <summary>
	/// Same quoting and null rules as DBVarChar, under the char type name and without an N prefix.
	/// </summary>
	[Serializable]
	public struct DBChar : IDBType, System.Data.SqlTypes.INullable
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public string Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		public string SQLValue { get { if (!mIsNotNull) return "null";
			// A quote inside the value is doubled, so a'b becomes 'a''b'.
			return "'"+mValue.Replace("'","''")+"'"; } }
		public string SQLType { get { return "char"; } }
		private bool	mIsNotNull;
		private bool	mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private string	mValue;

		/// <summary>
		/// Only a string passes; a System.Char value throws InvalidCastException.
		/// </summary>
		public DBChar(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = String.Empty;
				mIsNotNull = false;
			} else if (val is string) {
				mValue = (string) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBChar(string val) {
			return new DBChar(val);
		}
		public static implicit operator string(DBChar val) {
			return val.Value;
		}
		public static implicit operator DBChar(System.DBNull val) {
			return new DBChar(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)			return ! mIsNotNull;
			if (obj is System.DBNull)	return ! mIsNotNull;
			if (obj is String)			return   mIsNotNull && mValue.Equals((string) obj);
			if (! (obj is DBChar))		return false;

			return ((DBChar)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}

		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
	}
	
	/// <summary>
	/// Wraps a DateTime as a SQL datetime.
	/// </summary>
	[Serializable]
	public struct DBDateTime : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public DateTime Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		public string SQLValue { get { if (!mIsNotNull) return "null";
			// The text layout comes wholly from Configuration.DateTimeFormat; this property only
			// adds the surrounding single quotes.
			return "'"+mValue.ToString(Configuration.DateTimeFormat)+"'"; } }
		public string SQLType { get { return "datetime"; } }
		private bool			mIsNotNull;
		private bool			mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private DateTime		mValue;

		public DBDateTime(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				// DateTime.MinValue stands in for null internally and is never returned, because
				// Value throws first.
				mValue = DateTime.MinValue;
				mIsNotNull = false;
			} else if (val is DateTime) {
				mValue = (DateTime) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBDateTime(DateTime val) {
			return new DBDateTime(val);
		}
		public static implicit operator DateTime(DBDateTime val) {
			return val.Value;
		}
		public static implicit operator DBDateTime(System.DBNull val) {
			return new DBDateTime(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)					return ! mIsNotNull;
			if (obj is System.DBNull)			return ! mIsNotNull;
			// DateTime.Equals compares ticks only, so values that differ only in Kind compare
			// equal.
			if (obj is DateTime)				return   mIsNotNull && mValue.Equals((DateTime) obj);
			if (! (obj is DBDateTime))	return false;

			return ((DBDateTime)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}
		public override string ToString() {
			return Value.ToString();
		}
		public string ToString(string format) {
			return Value.ToString(format);
		}
		public string ToString(IFormatProvider provider) {
			return Value.ToString(provider);
		}
		public string ToString(string format,IFormatProvider provider) {
			return Value.ToString(format, provider);
		}
	}

	/// <summary>
	/// Wraps an array as a SQL binary value rendered as a hexadecimal literal.
	/// </summary>
	[System.Serializable]
	public struct DBBinary : IDBType
	{
		public bool IsNull { get { return ! mIsNotNull; } }
		public System.Array Value { get { if (mIsNotNull) return mValue; else throw new InvalidOperationException("Structure is null"); } }
		/// <summary>
		/// Each element is unboxed as a byte and written as two uppercase hex digits after 0x, so
		/// {0x0A, 0xFF} gives 0x0AFF and an empty array gives 0x. An array whose elements are not
		/// bytes, such as int[], throws InvalidCastException here rather than in the constructor.
		/// </summary>
		public string SQLValue { get { string ls_Result = "null";
			if (mIsNotNull) {
				System.Text.StringBuilder lo_StrBuilder = new System.Text.StringBuilder("0x");
				System.Collections.IEnumerator lo_Enumerator = mValue.GetEnumerator();
				// The loop also ends at the first null element; elements of a byte[] are never
				// null.
				while (lo_Enumerator.MoveNext() && lo_Enumerator.Current != null) 
					lo_StrBuilder.Append(((byte) lo_Enumerator.Current).ToString("X2"));
				ls_Result = lo_StrBuilder.ToString();
			} 
			return ls_Result; } }
		public string SQLType { get { return "binary"; } }
		private bool		mIsNotNull;
		private bool		mIsModified;
		public bool IsModified { get { return mIsModified; } set { mIsModified = value; } }
		private System.Array mValue;

		public DBBinary(object val) {
			mIsModified = true;
			if (val == null || Convert.IsDBNull(val)) {
				mValue = null;
				mIsNotNull = false;
			} else if (val is System.Array) {
				// The caller's array reference is kept, not copied, so later changes to that array
				// show up in SQLValue and Equals.
				mValue = (System.Array) val;
				mIsNotNull = true;
			} else		throw new InvalidCastException();
		}

		public static implicit operator DBBinary(System.Array val) {
			return new DBBinary(val);
		}
		public static implicit operator System.Array(DBBinary val) {
			return val.Value;
		}
		public static implicit operator DBBinary(System.DBNull val) {
			return new DBBinary(null);
		}

		public override bool Equals(object obj) {
			if (obj == null)				return ! mIsNotNull;
			if (obj is System.DBNull)		return ! mIsNotNull;
			// Arrays are equal when they hold the same bytes.
			if (obj is System.Array)		return   mIsNotNull && System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(mValue, obj);
			if (! (obj is DBBinary))		return false;

			// Hands this wrapper's array, or null, to the other wrapper's Equals, which applies
			// the same structural comparison.
			return ((DBBinary)obj).Equals(mIsNotNull ? (object)mValue : null);
		}
		public override int GetHashCode() {
			// The hash is built from the array's contents so it stays consistent with the
			// structural Equals above.
			return mIsNotNull ? System.Collections.StructuralComparisons.StructuralEqualityComparer.GetHashCode(mValue) : 0;
		}
		public override string ToString() {
			// Array does not override ToString, so this returns the type name, such as
			// System.Byte[], not the bytes. SQLValue gives the contents.
			return Value.ToString();
		}
	}
}
