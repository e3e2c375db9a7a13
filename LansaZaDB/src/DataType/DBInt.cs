/*
 * Wraps a nullable int for SQL use with a not-null flag, a modified flag and the value, and
 * building it through the object constructor or either implicit conversion marks it modified.
 * SQLValue gives the digits or the word null. Value, the implicit conversion to int and every
 * ToString overload throw InvalidOperationException on a null instance.
 */
using System;

namespace LansaZa.DB.DataType
{
    [Serializable]
    public struct DBInt: IDBType
    {
        /// <summary>
        /// Inverted so that default(DBInt), with every field false or zero, is null and unmodified.
        /// </summary>
        private bool mIsNotNull;
        private bool mIsModified;
        private int mValue;
        
        public bool IsNull
        {
            get
            {
                return !mIsNotNull;
            }
        }

        public int Value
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

                return mValue.ToString();
            }
        }

        /// <summary>
        /// Это свойство только для чтения. Ни в коем случае нельзя его менять!
        /// 
        /// </summary>
        public string SQLType
        {
            get
            {
                return "int";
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

        /// <summary>
        /// Any argument, null included, leaves the struct marked modified; the flag is cleared only
        /// through the IsModified setter.
        /// </summary>
        public DBInt(object val)
        {
            mIsModified = true;
            if ((val == null) || (Convert.IsDBNull(val)))
            {
                mValue = 0;
                mIsNotNull = false;
                return;
            }

            // Only a boxed int is accepted: a boxed long or short, for example 5L, throws
            // InvalidCastException even when the number fits.
            if (val is int)
            {
                mValue = (int)val;
                mIsNotNull = true;
                return;
            }

            throw new InvalidCastException();
        }

        public static implicit operator DBInt(int val)
        {
            return new DBInt(val);
        }

        public static implicit operator int(DBInt val)
        {
            return val.Value;
        }

        public static implicit operator DBInt(System.DBNull val)
        {
            return new DBInt(null);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return !mIsNotNull;
            }
            else
            {
                if (obj is System.DBNull)
                {
                    return !mIsNotNull;
                }
                else
                    if (obj is int)
                    {
                        return (mIsNotNull) && (mValue.Equals((int)obj));
                    }
                    else
                        if (obj is DBInt)
                        {
                            // Delegates to the other instance with this value boxed or null, so
                            // equality holds both ways: a null equals a null, and 5 equals 5.
                            return ((DBInt)obj).Equals(mIsNotNull ? (object)mValue : null);
                        }
                        else
                            return false;
            }
        }

        public override int GetHashCode()
        {
            // A null instance and a held 0 both hash to 0, yet Equals still tells them apart.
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
