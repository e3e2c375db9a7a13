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
        /// <summary>
        /// Инициируем транзакцию и возвращаем объект класса соединения
        /// </summary>
        /// <returns>Объект транзакции.</returns>
        public static SqlTransaction BeginTransaction()
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return connection.BeginTransaction();
        }

        /// <summary>
        /// Инициируем транзакцию с определенными параметрами и возвращаем объект класса соединения.
        /// </summary>
        /// <returns>Объект транзакции.</returns>
        public static SqlTransaction BeginTransaction(IsolationLevel iso)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return connection.BeginTransaction(iso);
        }

        public static SqlTransaction BeginTransaction(string transactionName)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return connection.BeginTransaction(transactionName);
        }

        public static SqlTransaction BeginTransaction(IsolationLevel iso, string transactionName)
        {
            SqlConnection connection = new SqlConnection(Configuration.ConnectionString);
            connection.Open();
            return connection.BeginTransaction(iso, transactionName);
        }
        /// <summary>
        /// Закрываем выполненную транзакцию.
        /// </summary>
        /// <param name="transaction">Ссылка на объект транзакции.</param>
        public static void CloseTransaction(SqlTransaction transaction)
        {
            if ((transaction != null) && (transaction.Connection != null) && (!(transaction.Connection.State == ConnectionState.Closed)))
                transaction.Connection.Close();
        }
    }
}
