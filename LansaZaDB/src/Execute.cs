using System;
using System.Data;
using System.Data.SqlClient;

namespace LansaZa.DB
{
   /// <summary>
   /// Provides static methods for executing doing database stuffs.
   /// </summary>
   public abstract class Execute
   {
      //////////////////////////////////////////////////////////////////
      // PROCEDURES


      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteProcedureDataTable(string procedureName, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         return dt;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteProcedureDataTable(string procedureName, string connectionString, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         return dt;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteProcedureDataTable(string procedureName, SqlTransaction transaction, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlCommand cmd = new SqlCommand(procedureName);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         SqlDataAdapter da = new SqlDataAdapter(cmd);
         da.Fill(dt);

         return dt;
      }



      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteProcedureDataRow(string procedureName, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteProcedureDataRow(string procedureName, string connectionString, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteProcedureDataRow(string procedureName, SqlTransaction transaction, params SqlParameter[] parameters)
      {
         DataTable dt = new DataTable();
         SqlCommand cmd = new SqlCommand(procedureName);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         SqlDataAdapter da = new SqlDataAdapter(cmd);
         da.Fill(dt);

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }



      /// <summary>
      /// Execute the specified stored procedure and returns the resulted scalar value.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteProcedureScalar(string procedureName, params SqlParameter[] parameters)
      {
         object result = null;
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            result = cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }

         return result;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted scalar value.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteProcedureScalar(string procedureName, string connectionString, params SqlParameter[] parameters)
      {
         object result = null;
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            result = cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }

         return result;
      }

      /// <summary>
      /// Execute the specified stored procedure and returns the resulted scalar value.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteProcedureScalar(string procedureName, SqlTransaction transaction, params SqlParameter[] parameters)
      {
         SqlCommand cmd = new SqlCommand(procedureName);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         return cmd.ExecuteScalar();
      }



      /// <summary>
      /// Execute the specified stored procedure.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      public static void ExecuteProcedureVoid(string procedureName, params SqlParameter[] parameters)
      {
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            cmd.ExecuteNonQuery();
         }
         finally
         {
            conn.Close();
         }
      }

      /// <summary>
      /// Execute the specified stored procedure.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      public static void ExecuteProcedureVoid(string procedureName, string connectionString, params SqlParameter[] parameters)
      {
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(procedureName, conn);

         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         try
         {
            conn.Open();
            cmd.ExecuteNonQuery();
         }
         finally
         {
            conn.Close();
         }
      }

      /// <summary>
      /// Execute the specified stored procedure.
      /// </summary>
      /// <param name="procedureName">Name of the procedure to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <param name="parameters">Array of <see cref="SqlParameter"/> representing procedure parameters.</param>
      public static void ExecuteProcedureVoid(string procedureName, SqlTransaction transaction, params SqlParameter[] parameters)
      {
         SqlCommand cmd = new SqlCommand(procedureName);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.StoredProcedure;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         foreach (SqlParameter p in parameters)
            cmd.Parameters.Add(p);

         cmd.ExecuteNonQuery();
      }


      //////////////////////////////////////////////////////////////////
      // QUERIES


      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteQueryDataTable(string query)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         return dt;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteQueryDataTable(string query, string connectionString)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         return dt;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataTable"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <returns>Resulted <see cref="DataTable"/>.</returns>
      public static DataTable ExecuteQueryDataTable(string query, SqlTransaction transaction)
      {
         DataTable dt = new DataTable();
         SqlCommand cmd = new SqlCommand(query);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         SqlDataAdapter da = new SqlDataAdapter(cmd);
         da.Fill(dt);

         return dt;
      }


      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteQueryDataRow(string query)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteQueryDataRow(string query, string connectionString)
      {
         DataTable dt = new DataTable();
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            SqlDataAdapter da = new SqlDataAdapter(cmd);
            da.Fill(dt);
         }
         finally
         {
            conn.Close();
         }

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted <see cref="DataRow"/>.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <returns>Resulted <see cref="DataRow"/>.</returns>
      public static DataRow ExecuteQueryDataRow(string query, SqlTransaction transaction)
      {
         DataTable dt = new DataTable();
         SqlCommand cmd = new SqlCommand(query);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandType = CommandType.Text;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         SqlDataAdapter da = new SqlDataAdapter(cmd);
         da.Fill(dt);

         if (dt.Rows.Count > 0)
            return dt.Rows[0];
         return null;
      }



      /// <summary>
      /// Execute the specified query and returns the resulted scalar value.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteQueryScalar(string query)
      {
         object result = null;
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            result = cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }

         return result;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted scalar value.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteQueryScalar(string query, string connectionString)
      {
         object result = null;
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            result = cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }

         return result;
      }

      /// <summary>
      /// Execute the specified query and returns the resulted scalar value.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      /// <returns>Resulted scalar value.</returns>
      public static object ExecuteQueryScalar(string query, SqlTransaction transaction)
      {
         SqlCommand cmd = new SqlCommand(query);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         return cmd.ExecuteScalar();
      }



      /// <summary>
      /// Execute the specified query.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      public static void ExecuteQueryVoid(string query)
      {
         SqlConnection conn = new SqlConnection(Configuration.ConnectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }
      }

      /// <summary>
      /// Execute the specified query.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="connectionString">Connection string to be used.</param>
      public static void ExecuteQueryVoid(string query, string connectionString)
      {
         SqlConnection conn = new SqlConnection(connectionString);
         SqlCommand cmd = new SqlCommand(query, conn);

         cmd.CommandTimeout = Configuration.CommandTimeout;

         try
         {
            conn.Open();
            cmd.ExecuteScalar();
         }
         finally
         {
            conn.Close();
         }
      }

      /// <summary>
      /// Execute the specified query.
      /// </summary>
      /// <param name="query">Query to be executed.</param>
      /// <param name="transaction"><see cref="SqlTransaction"/> to be used.</param>
      public static void ExecuteQueryVoid(string query, SqlTransaction transaction)
      {
         SqlCommand cmd = new SqlCommand(query);

         cmd.Transaction = transaction;
         cmd.Connection = transaction.Connection;
         cmd.CommandTimeout = Configuration.CommandTimeout;

         cmd.ExecuteNonQuery();
      }
   }
}
