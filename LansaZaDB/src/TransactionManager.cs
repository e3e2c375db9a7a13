using System.Data;
using System.Data.SqlClient;
using LansaZa.DB;

namespace LansaZa.DB
{
    /// <summary>
    /// Контейнер, содержащий статические методы, для работы с транзакциями.
    /// </summary>
    public abstract class TransactionManager
    {
        // The connection of each transaction begun here: a completed transaction no longer reports it.
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<SqlTransaction, SqlConnection> connections = new System.Runtime.CompilerServices.ConditionalWeakTable<SqlTransaction, SqlConnection>();

        private static SqlTransaction Track(SqlTransaction transaction)
        {
            connections.Add(transaction, transaction.Connection);
            return transaction;
        }

        /// <summary>
        /// Инициируем транзакцию и возвращаем объект класса соединения
        /// </summary>
        /// <returns>Объект транзакции.</returns>
        public static SqlTransaction BeginTransaction()
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return Track(connection.BeginTransaction());
        }

        /// <summary>
        /// Инициируем транзакцию с определенными параметрами и возвращаем объект класса соединения.
        /// </summary>
        /// <returns>Объект транзакции.</returns>
        public static SqlTransaction BeginTransaction(IsolationLevel iso)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return Track(connection.BeginTransaction(iso));
        }

        public static SqlTransaction BeginTransaction(string transactionName)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return Track(connection.BeginTransaction(transactionName));
        }

        public static SqlTransaction BeginTransaction(IsolationLevel iso, string transactionName)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return Track(connection.BeginTransaction(iso, transactionName));
        }
        /// <summary>
        /// Закрываем выполненную транзакцию.
        /// </summary>
        /// <param name="transaction">Ссылка на объект транзакции.</param>
        public static void CloseTransaction(SqlTransaction transaction)
        {
            SqlConnection connection = null;
            if ((transaction != null) && !connections.TryGetValue(transaction, out connection))
                connection = transaction.Connection;
            if ((connection != null) && (!(connection.State == ConnectionState.Closed)))
                connection.Close();
        }
    }
}
