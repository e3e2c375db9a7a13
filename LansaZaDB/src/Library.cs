/*
 * Builds SQL text and parameters from IDBType wrappers and plain arrays. The condition builders
 * send column names through QuoteIdentifier and values through each wrapper's SQLValue, then join
 * the pairs with AND or write an IN list. The existence checks assemble SELECT COUNT(1) queries
 * from the same pieces, run them through Execute.ExecuteQueryScalar and report whether the count
 * is above zero. The GetListParams family packs an array into two SqlParameters: a fixed-width
 * text block and the item width. ParseCTSTypeToDBType picks the wrapper for a boxed CLR value by
 * its TypeCode.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using LansaZa.DB.DataType;

namespace LansaZa.DB
{
    /// <summary>
    /// Контейнер, содержащий статические методы для работы с базой данных. 
    /// </summary>
    public abstract class Library
    {
        /// <summary>
        /// Переводит коллекцию объектов IDBType в строку для блока where в sql запросе.
        /// </summary>
        /// <param name="identifierCollection">коллекцию объектов IDBType.</param>
        /// <returns>Возвращает строку содержащую where условия.</returns>
        public static StringBuilder IdentifierCollectionToQueryWhere(IDictionary identifierCollection)
        {
            // Defaults the comparison to equality, giving terms such as [Id] = 5.
            return IdentifierCollectionToQueryWhere(identifierCollection, "=");
        }

        /// <summary>
        /// compareOperation is written as given between column and value, with one space on each
        /// side; passing &lt;&gt; for the pair Id and 5 gives [Id] &lt;&gt; 5.
        /// </summary>
        public static StringBuilder IdentifierCollectionToQueryWhere(IDictionary identifierCollection, string compareOperation)
        {
            StringBuilder sbQuery = new StringBuilder();
            // Each key must be a string and each value an IDBType, or the casts throw
            // InvalidCastException. An empty dictionary returns an empty builder. Hashtable order
            // is unspecified, so the ANDed terms may come out in different orders without changing
            // the condition.
            foreach (string columnName in identifierCollection.Keys)
            {
                // Добавляем and если длинна запроса не равна нулю 
                if (sbQuery.Length > 0)
                {
                    sbQuery.Append(" AND ");
                }

                // Получаем значение 
                IDBType DBTypeValue = (IDBType)identifierCollection[columnName]; 
                sbQuery.Append(QuoteIdentifier(columnName));
                sbQuery.Append(" ");
                sbQuery.Append(compareOperation);
                sbQuery.Append(" ");
                // The value text comes from the wrapper, so a null wrapper writes the word null
                // and the term reads [Col] = null.
                sbQuery.Append(DBTypeValue.SQLValue);
            }

            return sbQuery;
        }

        /// <summary>
        /// Переводит коллекцию ключей в sql запрос в виде строки и одного Where
        /// </summary>
        /// <param name="identifierColumnName">Имя колонки идентификатора для сравнения.</param>
        /// <param name="arrKeys">Индификаторы.</param>
        /// <returns>Возвращает строку sql запроса.</returns>
        public static StringBuilder KeysCollectionToQueryWhere(string identifierColumnName,
                                                               IList arrKeys)
        {   
            // A null or empty list yields an empty builder rather than an IN () clause.
            StringBuilder sbQueryWhere = new StringBuilder();
            if ((arrKeys == null) || (arrKeys.Count == 0))
                return sbQueryWhere;

            sbQueryWhere.Append(QuoteIdentifier(identifierColumnName));
            sbQueryWhere.Append(" IN (");

            // Every element is wrapped by ParseCTSTypeToDBType, so elements must be of a mapped
            // type, and a null element throws there. The first value is written before the loop so
            // that commas fall only between values: [3, 7] under column Id gives [Id] IN (3,7).
            IDBType firstKey = ParseCTSTypeToDBType(arrKeys[0]);
            sbQueryWhere.Append(firstKey.SQLValue);
            for (int i = 1; i < arrKeys.Count; i++)
            {
                sbQueryWhere.Append(",");
                IDBType nextKey = ParseCTSTypeToDBType(arrKeys[i]);
                sbQueryWhere.Append(nextKey.SQLValue);
            }

            sbQueryWhere.Append(")");

            return sbQueryWhere;
        }

        /// <summary>
        /// Brackets the name and doubles each closing bracket inside it, so a]b becomes [a]]b] and
        /// stays one identifier. A null name yields [], and a dotted name such as dbo.T is kept
        /// whole as [dbo.T].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name == null ? "" : name.Replace("]", "]]")) + "]";
        }

        public static string SortParamToQuerySort(string sortField, bool isAscending)
        {
            // A null or empty field name yields an empty string, so no direction is written
            // without a column.
            if ((sortField == null) || (sortField == ""))
                return "";
                
            string strSortDirection = isAscending ? " ASC" : " DESC";
            // sortField is used as given, without QuoteIdentifier: Name with isAscending false
            // gives Name DESC.
            return sortField + strSortDirection;
        }
        
        public static void GetListParamsBigInt(long[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            // Takes both parameter names from Configuration and otherwise does exactly what the
            // five-argument overload does; each short GetListParams overload below follows this
            // pattern.
            GetListParamsBigInt(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsBigInt(long[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            // The first pass finds the longest decimal text, and the width is one more than that.
            // Every item is therefore preceded by at least one space, and PadLeft never truncates.
            // For [5, -120] the lengths are 1 and 4, the width is 5, and the text is '    5 -120'.
            // An empty array gives width 1 and an empty string.
            int maxStrLen = 0;
            foreach (long identifier in identifierCollection)
            {
                int strLen = identifier.ToString().Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;


            StringBuilder sb = new StringBuilder();
            foreach (long identifier in identifierCollection)
            {
                sb.Append(identifier.ToString().PadLeft(itemLen, ' '));
            }

            // Items go into a Text parameter and their width into an Int parameter, so the string
            // can be cut back into items every itemLen characters.
            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsBit(bool[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsBit(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsBit(bool[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            // Each flag is one digit after one space, so the width is fixed at 2 and needs no
            // measuring pass: [true, false, true] gives ' 1 0 1'.
            int itemLen = 2;

            StringBuilder sb = new StringBuilder();
            foreach (bool identifier in identifierCollection)
            {
                if (identifier)
                    sb.Append(" 1"); 
                else
                    sb.Append(" 0"); 
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsChar(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsChar(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsChar(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            // A null element throws NullReferenceException at Length. Lengths count UTF-16
            // characters: for ["ab", "xyz"] the width is 4 and the text is '  ab xyz'.
            int maxStrLen = 0;
            foreach (string identifier in identifierCollection)
            {
                int strLen = identifier.Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (string identifier in identifierCollection)
            {
                sb.Append(identifier.PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsDateTime(DateTime[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsDateTime(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsDateTime(DateTime[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (DateTime identifier in identifierCollection)
            {
                // Each date is formatted twice with Configuration.DateTimeFormat under the current
                // culture, once to measure it and once to pad it. If the format yields texts of
                // different lengths, every item is still padded to the longest length plus one.
                int strLen = identifier.ToString(Configuration.DateTimeFormat).Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (DateTime identifier in identifierCollection)
            {
                sb.Append(identifier.ToString(Configuration.DateTimeFormat).PadLeft(itemLen, ' '));
            }


            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsFloat(double[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsFloat(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsFloat(double[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (double identifier in identifierCollection)
            {
                // InvariantCulture fixes the decimal separator as a dot whatever the thread
                // culture: for [2.5, 10] the lengths are 3 and 2, the width is 4, and the text is
                // ' 2.5  10'.
                int strLen = identifier.ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (double identifier in identifierCollection)
            {
                sb.Append(identifier.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsInt(int[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsInt(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsInt(int[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (int identifier in identifierCollection)
            {
                // Measured in the current culture like the bigint variant; for [7, 42] the width
                // is 3 and the text is '  7 42'.
                int strLen = identifier.ToString().Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (int identifier in identifierCollection)
            {
                sb.Append(identifier.ToString().PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsMoney(decimal[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsMoney(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsMoney(decimal[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (decimal identifier in identifierCollection)
            {
                // A decimal keeps its scale in text, so 1.50m measures 4 characters and 2m
                // measures 1, giving width 5 and the text ' 1.50    2'.
                int strLen = identifier.ToString(System.Globalization.CultureInfo.InvariantCulture).Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (decimal identifier in identifierCollection)
            {
                sb.Append(identifier.ToString(System.Globalization.CultureInfo.InvariantCulture).PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsSmallDateTime(DateTime[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsSmallDateTime(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsSmallDateTime(DateTime[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (DateTime identifier in identifierCollection)
            {
                // Same scheme as the DateTime variant but formatted with
                // Configuration.SmallDateTimeFormat, so the two methods can pack the same dates at
                // different widths.
                int strLen = identifier.ToString(Configuration.SmallDateTimeFormat).Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (DateTime identifier in identifierCollection)
            {
                sb.Append(identifier.ToString(Configuration.SmallDateTimeFormat).PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsSmallInt(short[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsSmallInt(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsSmallInt(short[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (short identifier in identifierCollection)
            {
                // The widest short, -32768, is 6 characters, so the width never exceeds 7.
                int strLen = identifier.ToString().Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (short identifier in identifierCollection)
            {
                sb.Append(identifier.ToString().PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsText(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsText(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsText(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (string identifier in identifierCollection)
            {
                // Packs exactly like the char and varchar variants, and a null element again
                // throws at Length.
                int strLen = identifier.Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (string identifier in identifierCollection)
            {
                sb.Append(identifier.PadLeft(itemLen, ' '));
            }


            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsTinyInt(byte[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsTinyInt(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsTinyInt(byte[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (byte identifier in identifierCollection)
            {
                // A byte prints at most three digits, so a non-empty array gets a width from 2 to
                // 4: [7, 255] gives width 4 and '   7 255'.
                int strLen = identifier.ToString().Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;

            StringBuilder sb = new StringBuilder();
            foreach (byte identifier in identifierCollection)
            {
                sb.Append(identifier.ToString().PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        public static void GetListParamsVarChar(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam)
        {
            GetListParamsVarChar(identifierCollection, out strParam, out itemLenParam, Configuration.ListStrParamName, Configuration.ListItemLenParamName);
        }

        public static void GetListParamsVarChar(string[] identifierCollection, out SqlParameter strParam, out SqlParameter itemLenParam, string strParamName, string itemLenParamName)
        {
            int maxStrLen = 0;
            foreach (string identifier in identifierCollection)
            {
                // Measured and padded the same way as in GetListParamsChar; ["a"] gives width 2
                // and ' a'.
                int strLen = identifier.Length;
                if (strLen > maxStrLen)
                    maxStrLen = strLen;
            }
            int itemLen = maxStrLen + 1;


            StringBuilder sb = new StringBuilder();
            foreach (string identifier in identifierCollection)
            {
                sb.Append(identifier.PadLeft(itemLen, ' '));
            }

            strParam = new SqlParameter(strParamName, SqlDbType.Text);
            strParam.Value = sb.ToString();

            itemLenParam = new SqlParameter(itemLenParamName, SqlDbType.Int);
            itemLenParam.Value = itemLen;
        }

        /// <summary>
        /// Проверяет существует ли запись в базе данных как минимум по одному идентификатору
        /// </summary>
        /// <param name="tableName">Имя таблицы в которой нужно проверить запись.</param>
        /// <param name="columnName">Имя колонки содержащей идентификатор.</param>
        /// <param name="columnValue">Идентификатор по которому производится поиск.</param>
        /// <returns>Возвращает true, если запись существует, в противном случае false.</returns>
        public static bool CheckExistingRecord(string tableName,
                                               string columnName,
                                               IDBType columnValue)
        {
            // The value is inlined through SQLValue: a DBInt 5 for column Id in table Orders
            // builds SELECT COUNT(1) FROM [Orders] WHERE [Id] = 5.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(1) FROM ");
            sb.Append(QuoteIdentifier(tableName));
            sb.Append(" WHERE ");
            sb.Append(QuoteIdentifier(columnName));
            sb.Append(" = ");
            sb.Append(columnValue.SQLValue);
            
            // SQL Server's COUNT returns int, which arrives boxed as Int32, so the unboxing cast
            // matches; any positive count means at least one row matched.
            System.Int32 count = (System.Int32)Execute.ExecuteQueryScalar((sb.ToString()));
            return count > 0;
        }

        /// <summary>
        /// Проверяет существует ли запись в базе данных как минимум по одной паре идентификаторов
        /// </summary>
        /// <param name="tableName">Имя таблицы в которой нужно проверить запись.</param>
        /// <param name="recordidentifierCollection">Коллекция идентификаторов по которой производится поиск.</param>
        /// <returns>Возвращает true, если запись существует, в противном случае false.</returns>
        public static bool CheckExistingRecord(string tableName, Hashtable recordidentifierCollection)
        {
            // The Hashtable needs at least one entry so that WHERE is followed by a condition; a
            // row counts only when every pair in it matches.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(1) FROM ");
            sb.Append(QuoteIdentifier(tableName));
            sb.Append(" WHERE ");
            sb.Append(IdentifierCollectionToQueryWhere(recordidentifierCollection));

            Int32 count = (Int32)Execute.ExecuteQueryScalar((sb.ToString()));
            return count > 0;
        }
        /// <summary>
        /// Проверяет существует ли другая запись в базе данных как минимум по одному идентификатору. Метод используется для атомарности сохранения данных (условие отсутствия записей с одинаковыми значениями в таблице).
        /// Выполняет проверку при атомарном сохранении, при значениях анатомарных полей равных excludeColumnValue.
        /// </summary>
        /// <param name="tableName">Имя таблицы в которой нужно проверить запись.</param>
        /// <param name="anotherColumnName">Имя колонки содержащей идентификатор.</param>
        /// <param name="anotherColumnValue">Идентификатор по которому производится поиск.</param>
        /// <param name="excludeColumnName">Имя колонки содержащей исключаемый идентификатор.</param>
        /// <param name="excludeColumnValue">Значение идентификатора записи, которая игнорируется при атомарном сохранении.</param>
        /// <returns>Возвращает true, если другая запись существует, в противном случае false.</returns>
        public static bool CheckExistingAnotherRecord(string tableName,
                                                string anotherColumnName,
                                                IDBType anotherColumnValue,
                                                string excludeColumnName,
                                                IDBType excludeColumnValue)
        {
            // Counts rows where anotherColumnName equals the value and excludeColumnName differs
            // from excludeColumnValue, so rows holding the excluded value are left out. For Code
            // 10 and Id 5 this builds WHERE [Code] = 10 AND [Id] <> 5.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(1) FROM ");
            sb.Append(QuoteIdentifier(tableName));
            sb.Append(" WHERE ");
            sb.Append(QuoteIdentifier(anotherColumnName));
            sb.Append(" = ");
            sb.Append(anotherColumnValue.SQLValue);
            sb.Append(" AND ");
            sb.Append(QuoteIdentifier(excludeColumnName));
            sb.Append(" <> ");
            sb.Append(excludeColumnValue.SQLValue);

            Int32 count = (Int32)Execute.ExecuteQueryScalar((sb.ToString()));
            // Any count above zero means another row with the same value exists.
            return count > 0;            
        }

        /// <summary>
        /// Проверяет существует ли другая запись в базе данных как минимум по одному из идентификаторов.
        /// Выполняет проверку при атомарном сохранении, при значениях анатомарных полей равных excludeColumnValue.
        /// </summary>
        /// <param name="tableName">Имя таблицы в которой нужно проверить запись.</param>
        /// <param name="anotherRecordidentifierCollection">Коллекция идентификаторов по которой производится поиск </param>
        /// <param name="excludeRecordidentifierCollection">Коллекция идентификаторов игнорируемая при атомарном сохранении.</param>
        /// <returns>Возвращает true, если другая запись существует, в противном случае false.</returns>
        public static bool CheckExistingAnotherRecord(string tableName,
                                                      Hashtable anotherRecordidentifierCollection,
                                                      Hashtable excludeRecordidentifierCollection)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT COUNT(1) FROM ");
            sb.Append(QuoteIdentifier(tableName));
            sb.Append(" WHERE ");
            // Every pair in the first table must match for a row to count, because the pairs are
            // joined with AND.
            sb.Append(IdentifierCollectionToQueryWhere(anotherRecordidentifierCollection));
            // The excluded record is the one matching all of its identifiers at once.
            if (excludeRecordidentifierCollection.Count > 0)
            {
                // The parentheses are needed because NOT binds tighter than AND; without them only
                // the first excluded pair would be negated. With pairs Code 10 and exclude pairs
                // Id 5 and Ver 2 the condition is [Code] = 10 AND NOT ([Id] = 5 AND [Ver] = 2). An
                // empty exclude table leaves just [Code] = 10.
                sb.Append(" AND NOT (");
                sb.Append(IdentifierCollectionToQueryWhere(excludeRecordidentifierCollection));
                sb.Append(")");
            }

            Int32 count = (Int32)Execute.ExecuteQueryScalar((sb.ToString()));
            return count > 0;
        }

        /// <summary>
        /// Переводит простой тип в объект типа IDBType
        /// </summary>
        /// <param name="oVal">Простой тип значение которого нужно перевести в IDBType</param>
        /// <returns>IDBType</returns>
        public static IDBType ParseCTSTypeToDBType(object oVal)
        {
            // oVal.GetType() throws NullReferenceException for null. A DBNull value has
            // TypeCode.DBNull and falls to the default branch.
            TypeCode tc = Type.GetTypeCode(oVal.GetType());
            IDBType returnValue = null;
            // Each case passes the same boxed object to a wrapper chosen by TypeCode. Int32,
            // Decimal and Byte reach DBInt, DBDecimal and DBTinyInt, whose constructors accept
            // exactly that boxed type. Any TypeCode not listed, such as Char or UInt32, throws
            // InvalidCastException.
            switch(tc)
            {
                case TypeCode.Int32:
                    returnValue = new DBInt(oVal);
                    break;

                case TypeCode.String:
                    returnValue = new DBVarChar(oVal);
                    break;
                case TypeCode.Int64:
                    returnValue = new DBBigInt(oVal);
                    break;
                case TypeCode.Boolean:
                    returnValue = new DBBit(oVal);
                    break;
                case TypeCode.DateTime:
                    returnValue = new DBDateTime(oVal);
                    break;
                case TypeCode.Decimal:
                    returnValue = new DBDecimal(oVal);
                    break;
                case TypeCode.Double:
                    returnValue = new DBFloat(oVal);
                    break;
                case TypeCode.Single:
                    returnValue = new DBReal(oVal);
                    break;
                case TypeCode.Int16:
                    returnValue = new DBSmallInt(oVal);
                    break;
                case TypeCode.Byte:
                    returnValue = new DBTinyInt(oVal);
                    break;
                default:
                    throw new InvalidCastException();
            }
            // The wrapper struct is boxed into the IDBType reference, so later SQLValue calls read
            // the value captured here.
            return returnValue;
        }

    }
}
