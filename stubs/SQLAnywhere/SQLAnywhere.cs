// Stand-in for iAnywhere.Data.SQLAnywhere (SAP SQL Anywhere's ADO.NET provider: commercial, native dbcapi).
// Only the members DeskInfo's Repository calls. There is no SQL Anywhere server here, so opening a
// connection fails as it would with no server; the programs run in their PostgreSQL mode.
using System;
using System.Data;

namespace iAnywhere.Data.SQLAnywhere
{
    public class SAConnection : IDisposable
    {
        public SAConnection(string connectionString) { ConnectionString = connectionString; }
        public string ConnectionString { get; }
        public void Open() { throw new InvalidOperationException("SQL Anywhere 데이터베이스 서버를 찾을 수 없습니다."); }
        public void Close() { }
        public void Dispose() { }
    }

    public class SACommand
    {
        readonly SAConnection connection;
        public SACommand(string commandText, SAConnection connection) { CommandText = commandText; this.connection = connection; }
        public string CommandText { get; }
        public int ExecuteNonQuery() { connection.Open(); return 0; }
        public object ExecuteScalar() { connection.Open(); return null; }
    }

    public class SADataAdapter
    {
        readonly SACommand command;
        public SADataAdapter(SACommand command) { this.command = command; }
        public int Fill(DataSet dataSet) { command.ExecuteScalar(); return 0; }
    }
}
