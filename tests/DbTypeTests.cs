/*
 * Checks the LansaZa.DB.DataType wrappers and the Library helpers without touching a database. It
 * covers how each wrapper writes itself as a SQL literal and handles null, how wrappers compare
 * and hash, which wrapper Library picks for a CLR value, and how lists are packed into fixed-width
 * string parameters. The list test switches CurrentCulture and restores it in finally, so other
 * code keeps the culture it started with.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;
using LansaZa.DB.DataType;
using Xunit;

namespace Back.Tests
{
    public class DbTypeTests
    {
        [Fact]
        public void SqlValuesQuoteFormatAndNull()
        {
            // Unicode text types get the N prefix and double each apostrophe inside the quotes.
            Assert.Equal("N'O''Brien'", new DBNVarChar("O'Brien").SQLValue);
            Assert.Equal("N'Ж'", new DBNText("Ж").SQLValue);
            Assert.Equal("N'Ж'", new DBNChar("Ж").SQLValue);
            Guid guid = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");
            // Guids are written as quoted strings, whether DBUniqueIdentifier holds them or
            // DBVariant does; DBVariant picks the format from the runtime type of its value.
            Assert.Equal("'0f8fad5b-d9cb-469f-a165-70867728950e'", new DBUniqueIdentifier(guid).SQLValue);
            Assert.Equal("'0f8fad5b-d9cb-469f-a165-70867728950e'", new DBVariant(guid).SQLValue);
            // Dates are written month-day-year with the time to three-digit milliseconds, and
            // DBVariant and DBDateTime write them the same way.
            Assert.Equal("'12-31-2024 13:45:10.250'", new DBVariant(new DateTime(2024, 12, 31, 13, 45, 10, 250)).SQLValue);
            // Byte arrays become an unquoted 0x hexadecimal literal with two digits per byte.
            Assert.Equal("0x0A0B", new DBVariant(new byte[] { 10, 11 }).SQLValue);
            // Non-Unicode text still doubles the apostrophe but drops the N prefix.
            Assert.Equal("'O''Brien'", new DBVarChar("O'Brien").SQLValue);
            Assert.Equal("'12-31-2024 13:45:10.250'", new DBDateTime(new DateTime(2024, 12, 31, 13, 45, 10, 250)).SQLValue);
            // Bits render as 1 and 0, decimals with a period, and integers as plain digits.
            Assert.Equal("1", new DBBit(true).SQLValue);
            Assert.Equal("0", new DBBit(false).SQLValue);
            Assert.Equal("3.25", new DBDecimal(3.25m).SQLValue);
            Assert.Equal("42", new DBInt(42).SQLValue);
            // A C# null and DBNull.Value both make a null wrapper, whose IsNull is true and whose
            // SQLValue is the unquoted word null.
            foreach (IDBType empty in new IDBType[] { new DBInt(null), new DBNVarChar(DBNull.Value), new DBDateTime(null), new DBBit(null), new DBDecimal(null), new DBFloat(null), new DBReal(DBNull.Value) })
            {
                Assert.True(empty.IsNull);
                Assert.Equal("null", empty.SQLValue);
            }
            // Reading Value of a null wrapper throws InvalidOperationException, as
            // Nullable<T>.Value does, so callers must test IsNull first.
            Assert.Throws<InvalidOperationException>(() => new DBInt(null).Value);
        }

        [Fact]
        public void WrappersEqualByValueAndNullness()
        {
            // Each row holds a value, a null wrapper and an equal value built separately. The
            // values are each type's zero, empty string, Guid.Empty or MinValue, so a null can't
            // pass for the default value. The byte arrays are distinct instances, so equality has
            // to compare their contents.
            object[][] cases = {
                new object[] { new DBBigInt(0L), new DBBigInt(null), new DBBigInt(0L) },
                new object[] { new DBDecimal(0m), new DBDecimal(null), new DBDecimal(0m) },
                new object[] { new DBTinyInt((byte)0), new DBTinyInt(null), new DBTinyInt((byte)0) },
                new object[] { new DBReal(0f), new DBReal(null), new DBReal(0f) },
                new object[] { new DBInt(0), new DBInt(null), new DBInt(0) },
                new object[] { new DBMoney(0m), new DBMoney(null), new DBMoney(0m) },
                new object[] { new DBNText(""), new DBNText(null), new DBNText("") },
                new object[] { new DBNVarChar(""), new DBNVarChar(null), new DBNVarChar("") },
                new object[] { new DBText(""), new DBText(null), new DBText("") },
                new object[] { new DBSmallDateTime(DateTime.MinValue), new DBSmallDateTime(null), new DBSmallDateTime(DateTime.MinValue) },
                new object[] { new DBImage(new byte[] { 1 }), new DBImage(null), new DBImage(new byte[] { 1 }) },
                new object[] { new DBTimestamp(new byte[] { 1 }), new DBTimestamp(null), new DBTimestamp(new byte[] { 1 }) },
                new object[] { new DBVarBinary(new byte[] { 1 }), new DBVarBinary(null), new DBVarBinary(new byte[] { 1 }) },
                new object[] { new DBVariant(0), new DBVariant(null), new DBVariant(0) },
                new object[] { new DBVarChar(""), new DBVarChar(null), new DBVarChar("") },
                new object[] { new DBUniqueIdentifier(Guid.Empty), new DBUniqueIdentifier(null), new DBUniqueIdentifier(Guid.Empty) },
                new object[] { new DBBit(false), new DBBit(null), new DBBit(false) },
                new object[] { new DBSmallInt((short)0), new DBSmallInt(null), new DBSmallInt((short)0) },
                new object[] { new DBSmallMoney(0m), new DBSmallMoney(null), new DBSmallMoney(0m) },
                new object[] { new DBNChar(""), new DBNChar(null), new DBNChar("") },
                new object[] { new DBFloat(0.0), new DBFloat(null), new DBFloat(0.0) },
                new object[] { new DBChar(""), new DBChar(null), new DBChar("") },
                new object[] { new DBDateTime(DateTime.MinValue), new DBDateTime(null), new DBDateTime(DateTime.MinValue) },
                new object[] { new DBBinary(new byte[] { 1 }), new DBBinary(null), new DBBinary(new byte[] { 1 }) },
            };
            foreach (object[] c in cases)
            {
                string type = c[0].GetType().Name;
                // Equal values must also hash alike, because hashed collections such as Hashtable
                // depend on it.
                Assert.True(c[0].Equals(c[2]), type);
                Assert.Equal(c[0].GetHashCode(), c[2].GetHashCode());
                // Checked from both sides, because each side's Equals runs its own code.
                Assert.False(c[0].Equals(c[1]), type);
                Assert.False(c[1].Equals(c[0]), type);
                // A parameterless construction must equal the null wrapper, so default
                // construction yields null, and every null hashes to 0.
                Assert.True(c[1].Equals(Activator.CreateInstance(c[1].GetType())), type);
                Assert.Equal(0, c[1].GetHashCode());
            }
        }

        [Fact]
        public void ParseCtsTypeToDbTypePicksTheWrapper()
        {
            // Each CLR type maps to one wrapper: string goes to DBVarChar rather than a Unicode
            // type, double to DBFloat and float to DBReal. A char has no mapping and throws
            // InvalidCastException.
            Assert.IsType<DBInt>(Library.ParseCTSTypeToDBType(1));
            Assert.IsType<DBVarChar>(Library.ParseCTSTypeToDBType("a"));
            Assert.IsType<DBBigInt>(Library.ParseCTSTypeToDBType(1L));
            Assert.IsType<DBBit>(Library.ParseCTSTypeToDBType(true));
            Assert.IsType<DBDateTime>(Library.ParseCTSTypeToDBType(DateTime.Now));
            Assert.IsType<DBDecimal>(Library.ParseCTSTypeToDBType(1m));
            Assert.IsType<DBFloat>(Library.ParseCTSTypeToDBType(1.0));
            Assert.IsType<DBReal>(Library.ParseCTSTypeToDBType(1f));
            Assert.IsType<DBSmallInt>(Library.ParseCTSTypeToDBType((short)1));
            Assert.IsType<DBTinyInt>(Library.ParseCTSTypeToDBType((byte)1));
            Assert.Throws<InvalidCastException>(() => Library.ParseCTSTypeToDBType('c'));
        }

        [Fact]
        public void ListParamsPadEachItemToOneWidth()
        {
            SqlParameter str, len;
            // Each item is right-aligned in a field one wider than the longest item. 333 has 3
            // characters, so the width is 4, giving "   1  22 333" and len 4.
            Library.GetListParamsInt(new[] { 1, 22, 333 }, out str, out len);
            Assert.Equal("   1  22 333", str.Value);
            Assert.Equal(4, len.Value);
            // The default parameter names apply unless the overload that takes names is used, and
            // the packed string is sent as Text.
            Assert.Equal("@Str", str.ParameterName);
            Assert.Equal(SqlDbType.Text, str.SqlDbType);
            Library.GetListParamsVarChar(new[] { "ab", "c" }, out str, out len, "@Names", "@Len");
            Assert.Equal("@Names", str.ParameterName);
            // The longest item, ab, has 2 characters, so every item is padded to width 3.
            Assert.Equal(" ab  c", str.Value);
            Assert.Equal(3, len.Value);
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            // German culture would print a decimal with a comma, yet the packed value reads 1.5,
            // so money items are formatted independently of culture and padded to width 4.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Library.GetListParamsMoney(new[] { 1.5m }, out str, out len);
                Assert.Equal(" 1.5", str.Value);
            }
            finally
            {
                System.Globalization.CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
