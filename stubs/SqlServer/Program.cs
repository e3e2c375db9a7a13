// Stand-in for SQL Server, which can't be had here: a small TDS server on 127.0.0.1 that
// System.Data.SqlClient connects to (prelogin without encryption, login, SQL batches, RPC calls with
// output parameters, transaction requests) and that hands every batch and procedure call on to
// MariaDB through MySqlConnector, in sql_mode MSSQL. TSql.cs rewrites the few T-SQL forms that the
// project's code writes and MariaDB lacks.
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    class Program
    {
        static void Main()
        {
            int port = Convert.ToInt32(ConfigurationManager.AppSettings["Port"]);
            string mariaDB = ConfigurationManager.AppSettings["MariaDB"];
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                Thread thread = new Thread(delegate () { new TdsSession(client, mariaDB).Run(); });
                thread.IsBackground = true;
                thread.Start();
            }
        }
    }
}
