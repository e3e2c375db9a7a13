/*
 * Wraps a nullable byte for a tinyint column and tracks whether it holds a value and whether it
 * has been modified. Values enter through the object constructor or the implicit conversions from
 * byte and DBNull, and each marks the struct modified. SQLValue emits a number from 0 to 255 or
 * null. Value, the conversion to byte and the ToString overloads throw while null.
 */
using System;

namespace LansaZa.DB.DataType
{
    [Serializable]
    public struct DBTinyInt: IDBType
    {
        /// <summary>
        /// False in default(DBTinyInt), so an unassigned field of this type is null and unmodified.
        /// </summary>
        private bool mIsNotNull;
        private bool mIsModified;
        private byte mValue;

        public bool IsNull
        {
            get
            {
                return !mIsNotNull;
            }
        }

        public byte Value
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

        public string SQLType
        {
            get
            {
                return "tinyint";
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

        public DBTinyInt(object val)
        {
            mIsModified = true;
            if((val == null)||(Convert.IsDBNull(val)))
            {
                mValue = 0;
                mIsNotNull = false;
                return;
            }

            // Only a boxed byte passes: new DBTinyInt(5) with an int literal boxes an int and
            // throws InvalidCastException, whereas new DBTinyInt((byte)5) succeeds.
            if(val is byte)
            {
                mValue = (byte)val;
                mIsNotNull = true;
                return;
            }

            throw new InvalidCastException();
        }

        public static implicit operator DBTinyInt(byte val)
        {
            return new DBTinyInt(val);
        }

        public static implicit operator byte(DBTinyInt val)
        {
            return val.Value;
        }

        public static implicit operator DBTinyInt(System.DBNull val)
        {
            return new DBTinyInt(null);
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
            if(obj is byte)
            {
                return (mIsNotNull) && (mValue.Equals((byte)obj));
            } else
            if(obj is DBTinyInt)
            {
                // Passes this value boxed as byte, or null, to the other instance's Equals, which
                // then takes its byte branch or its null branch.
                return ((DBTinyInt)obj).Equals(mIsNotNull ? (object)mValue : null);
            }else
            return false;
            }
        }

        public override int GetHashCode()
        {
            // A null instance hashes to 0, the same as a held 0; Equals still separates the two.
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
