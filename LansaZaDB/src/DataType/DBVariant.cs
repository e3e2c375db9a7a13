using System;
using System.Data.SqlTypes ;

namespace LansaZa.DB.DataType
{
	/// <summary>
	/// internal type used to map sql_variant type
	/// </summary>
	[Serializable]
   public struct DBVariant : IDBType
	{
		private bool mIsNotNull;
      private bool mIsModified;
		private object mValue;

		/// <summary>
		/// Gets a value indicating whether there is no value contained in this DBValue object.
		/// </summary>
		public bool IsNull
		{
			get
			{
				return !mIsNotNull;
			}
		}

		/// <summary>
		/// Gets the value of this DBValue object.
		/// </summary>
		public object Value
		{
			get
			{
				if ( mIsNotNull )
					return mValue;
				throw new InvalidOperationException("Structure is null");
			}
		}

		/// <summary>
		/// Gets the value of this DBValue object in SQL form.
		/// </summary>
		public string SQLValue
		{
			get
			{
				if ( !mIsNotNull )
					return "null";
				else if ( mValue is string || mValue is char || mValue is SqlString || mValue is Guid )
					return "'"+mValue.ToString().Replace("'","''")+"'";
				else if ( mValue is DateTime )
					return new DBDateTime(mValue).SQLValue;
				else if ( mValue is byte[] )
					return new DBVarBinary(mValue).SQLValue;
				else
					return mValue.ToString();
			}
		}

		/// <summary>
		/// Gets SQL server type name
		/// </summary>
      public string SQLType
      {
         get
         {
            return "sql_variant";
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
		public DBVariant(object val)
		{
         mIsModified = true;
         if ((val == null) || System.Convert.IsDBNull(val))
			{
            mValue = null;
            mIsNotNull = false;
			}
			else
			{
				mValue = val ;
				mIsNotNull = true;
			}
		}

		/// <summary>
		/// Creates an DBValue object from a DBNull object.
		/// </summary>
		/// <param name="val">The DBNull object to convert to an DBValue object.</param>
		/// <returns>An DBValue object.</returns>
		public static implicit operator DBVariant(System.DBNull val)
		{
			return new DBVariant(null);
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

			if (obj is DBNull)
				return !mIsNotNull;

			if (obj is DBVariant)
				return ((DBVariant)obj).Equals(mIsNotNull ? mValue : null);

         return (mIsNotNull && (mValue.Equals(obj)));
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
   }
}
