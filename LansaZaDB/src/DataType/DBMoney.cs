/*
 * Holds a nullable decimal for a money column with the same not-null and modified flags as the
 * other wrappers, and reports SQLType money. Building it from decimal, DBNull or an object sets
 * the modified flag. SQLValue yields a dot-separated literal or null, and reading Value or any
 * ToString while null throws InvalidOperationException.
 */
using System;

namespace LansaZa.DB.DataType
{
    [Serializable]
    public struct DBMoney: IDBType
    {
        /// <summary>
        /// Named inversely so that a default-initialised DBMoney, with this field false, counts as
        /// null and unmodified.
        /// </summary>
        private bool mIsNotNull;
        private bool mIsModified;
        private decimal mValue;

        public bool IsNull
        {
            get
            {
                return !mIsNotNull;
            }
        }

        public decimal Value
        {
            get
            {
                if(mIsNotNull)
                {
                    return mValue;
                }
                
                throw new InvalidOperationException("Structure is null");
            }
        }

        public string SQLValue
        {
            get
            {
                if(!mIsNotNull)
                {
                    return "null";
                }

                // Replace maps a culture's comma separator to a dot, so 1234,50 printed under such
                // a culture becomes 1234.50; under a dot culture the text is unchanged.
                return mValue.ToString().Replace(",", ".");
            }
        }

        public string SQLType
        {
            get
            {
                return "money";
            }
        }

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

        public DBMoney(object val)
        {
            mIsModified = true;
            if((val == null)||(Convert.IsDBNull(val)))
            {
                mValue = 0;
                mIsNotNull = false;
                return;
            }

            // Requires an exact boxed decimal; a boxed double such as 1.5 is rejected with
            // InvalidCastException instead of being converted.
            if(val is decimal)
            {
                mValue = (decimal)val;
                mIsNotNull = true;
                return;
            }

            throw new InvalidCastException();
        }

        public static implicit operator DBMoney(decimal val)
        {
            return new DBMoney(val);
        }

        public static implicit operator decimal(DBMoney val)
        {
            return val.Value;
        }

        public static implicit operator DBMoney(System.DBNull val)
        {
            return new DBMoney(null);
        }

        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return !mIsNotNull;
            } else
            {
            if(obj is System.DBNull)
            {
                return !mIsNotNull;
            } else
            if(obj is decimal)
            {
                return (mIsNotNull) && (mValue.Equals((decimal)obj));
            } else
            if(obj is DBMoney)
            {
                // Compares through the other instance's Equals, passing this side's value or null,
                // so two DBMoney values are equal only when both are null or both hold equal
                // amounts.
                return ((DBMoney)obj).Equals(mIsNotNull ? (object)mValue : null);
            }else
            return false;
            }
        }

        public override int GetHashCode()
        {
            return mIsNotNull ? mValue.GetHashCode() : 0;
        }


        public override string ToString()
        {
            return this.Value.ToString();
        }

        public string ToString(string format)
        {
            return this.Value.ToString(format);
        }

        public string ToString(IFormatProvider provider)
        {
            return this.Value.ToString(provider);
        }

        public string ToString(string format, IFormatProvider provider)
        {
            return this.Value.ToString(format, provider);
        }

    }
}
