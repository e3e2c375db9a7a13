using System;
using System.Data.SqlTypes;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// internal type used to map text type
	/// </summary>
	[Serializable]
	public struct DBText : IDBType, INullable
	{
		private bool mIsNotNull;
      private bool mIsModified;
		private string mValue;

		/// <summary>
		/// Gets a value indicating whether there is no value contained in this object.
		/// </summary>
		public bool IsNull
		{
			get
			{
				return !mIsNotNull;
			}
		}

		/// <summary>
		/// Gets the value of this object.
		/// </summary>
      public string Value
      {
         get
         {
            if (mIsNotNull)
               return mValue;
            throw new InvalidOperationException("Structure is null");
         }
      }

		/// <summary>
		/// Gets the value of this DBText object in SQL form.
		/// </summary>
		public string SQLValue
		{
			get
			{
				if ( !mIsNotNull )
					return "null";
				else
					return "'"+mValue.Replace("'","''")+"'";
			}
		}

		/// <summary>
		/// Gets SQL server type name
		/// </summary>
      public string SQLType
      {
         get
         {
            return "text";
         }
      }

      /// <summary>
      /// Gets / sets whether the contents of this object has been modified
      /// </summary>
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
		/// Constructs a DBValue object initialized to the specified value.
		/// </summary>
		/// <param name="val">The value for the new DBValue object.</param>
		public DBText(object val)
		{
         mIsModified = true;
			if ((val == null) || System.Convert.IsDBNull(val))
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
            throw new InvalidCastException();
		}

		/// <summary>
		/// Creates an DBText object from a string.
		/// </summary>
		/// <param name="val">The string to convert to an DBText object.</param>
		/// <returns>An DBText object.</returns>
		public static implicit operator DBText(string val)
		{
			return new DBText(val);
		}

		/// <summary>
		/// Converts a DBText object to a string.
		/// </summary>
		/// <param name="val">The DBText object to convert to a string.</param>
		/// <returns>A string.</returns>
		public static implicit operator string(DBText val)
		{
			return val.Value;
		}

		/// <summary>
		/// Creates an DBText object from a DBNull object.
		/// </summary>
		/// <param name="val">The DBNull object to convert to an DBText object.</param>
		/// <returns>An DBText object.</returns>
      public static implicit operator DBText(System.DBNull val)
		{
			return new DBText(null);
		}

		/// <summary>
		/// Returns a value indicating whether the value of this DBValue
		/// object is equal to a specified object.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns></returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return !mIsNotNull;

			if (obj is System.DBNull)
				return !mIsNotNull;

			if (obj is string)
				return mIsNotNull && (mValue.Equals((string)obj));

			if (obj is DBText)
				return ((DBText)obj).Equals(mIsNotNull ? (object)mValue : null);

			return false;
		}

		/// <summary>
		/// Returns the hash code for this DBValue.
		/// </summary>
		/// <returns>An integer value that specifies a hash value for this DBValue.</returns>
		public override int GetHashCode()
		{
			return mIsNotNull ? mValue.GetHashCode() : 0;
		}

		/// <summary>
		/// Converts the value of this DBValue to its equivalent string representation.
		/// </summary>
		/// <returns>A string that contains the unformatted value of this DBValue.</returns>
		public override string ToString()
		{
			return this.Value.ToString();
		}

		/// <summary>
		/// Converts the value of this DBValue to its equivalent string representation using specified culture-specific format information.
		/// </summary>
		/// <param name="provider"> An IFormatProvider that supplies culture-specific formatting information. </param>
		/// <returns>A string that contains the value of this DBValue as specified by provider.</returns>
		public string ToString(IFormatProvider provider)
		{
			return this.Value.ToString(provider);
		}
   }
}
