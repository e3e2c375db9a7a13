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
            Assert.Equal("'O''Brien'", new DBNVarChar("O'Brien").SQLValue);
            Assert.Equal("'O''Brien'", new DBVarChar("O'Brien").SQLValue);
            Assert.Equal("'12-31-2024 13:45:10.250'", new DBDateTime(new DateTime(2024, 12, 31, 13, 45, 10, 250)).SQLValue);
            Assert.Equal("1", new DBBit(true).SQLValue);
            Assert.Equal("0", new DBBit(false).SQLValue);
            Assert.Equal("3.25", new DBDecimal(3.25m).SQLValue);
            Assert.Equal("42", new DBInt(42).SQLValue);
            foreach (IDBType empty in new IDBType[] { new DBInt(null), new DBNVarChar(DBNull.Value), new DBDateTime(null), new DBBit(null), new DBDecimal(null), new DBFloat(null) })
            {
                Assert.True(empty.IsNull);
                Assert.Equal("null", empty.SQLValue);
            }
            Assert.Throws<InvalidOperationException>(() => new DBInt(null).Value);
        }

        [Fact]
        public void ParseCtsTypeToDbTypePicksTheWrapper()
        {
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
            Library.GetListParamsInt(new[] { 1, 22, 333 }, out str, out len);
            Assert.Equal("   1  22 333", str.Value);
            Assert.Equal(4, len.Value);
            Assert.Equal("@Str", str.ParameterName);
            Assert.Equal(SqlDbType.Text, str.SqlDbType);
            Library.GetListParamsVarChar(new[] { "ab", "c" }, out str, out len, "@Names", "@Len");
            Assert.Equal("@Names", str.ParameterName);
            Assert.Equal(" ab  c", str.Value);
            Assert.Equal(3, len.Value);
        }
    }
}
