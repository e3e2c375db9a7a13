/*
 * Wraps a nullable decimal for SQL use with a not-null flag, a modified flag and the value. Every
 * way in sets the modified flag: the object constructor and the implicit conversions from decimal
 * and DBNull. SQLValue renders the value as a literal or the word null. Value and every ToString
 * overload throw InvalidOperationException while null, and Equals treats null, DBNull and a null
 * DBDecimal as equal to a null instance.
 */
using System;

namespace LansaZa.DB.DataType
{
    [Serializable]
    public struct DBDecimal: IDBType
    {
        /// <summary>
        /// Stored inverted so that default(DBDecimal), whose fields are all false or zero, reads as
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

                // ToString follows the current culture, so under a culture with a comma separator
                // the value prints as 12,5 and Replace turns it into 12.5; with a dot separator
                // nothing changes.
                return mValue.ToString().Replace(",", ".");
            }
        }

        public string SQLType
        {
            get
            {
                return "decimal";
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

        public DBDecimal(object val)
        {
            mIsModified = true;
            if((val == null)||(Convert.IsDBNull(val)))
            {
                mValue = 0;
                mIsNotNull = false;
                return;
            }

            // Only a boxed decimal passes; a boxed int or double such as 5 throws
            // InvalidCastException instead of being converted.
            if(val is decimal)
            {
                mValue = (decimal)val;
                mIsNotNull = true;
                return;
            }

            throw new InvalidCastException();
        }

        public static implicit operator DBDecimal(decimal val)
        {
            return new DBDecimal(val);
        }

        public static implicit operator decimal(DBDecimal val)
        {
            return val.Value;
        }

        public static implicit operator DBDecimal(System.DBNull val)
        {
            return new DBDecimal(null);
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
            if(obj is DBDecimal)
            {
                // Hands the comparison to the other instance, passing this value boxed or null, so
                // two null instances are equal and two non-null ones compare by value.
                return ((DBDecimal)obj).Equals(mIsNotNull ? (object)mValue : null);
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
