// Part of the OLE DB replacement (see OleDbConnection.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    /// <summary>
    /// Sends Jet SQL, rewritten by JetSql, to the connection's SQLite file with the parameters
    /// bound in list order as unnamed SQLite values, or hands the text to the connection's Excel
    /// workbook. Every execution first checks that the connection is open.
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        OleDbConnection m_Connection;
        readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

        public OleDbCommand() { CommandText = ""; }
        public OleDbCommand(string cmdText) { CommandText = cmdText; }
        public OleDbCommand(string cmdText, OleDbConnection connection) { CommandText = cmdText; m_Connection = connection; }

        public override string CommandText { get; set; }
        /// <summary>
        /// CommandTimeout is kept but never applied, and it starts at 0, where System.Data.OleDb
        /// starts at 30 seconds.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public new OleDbConnection Connection { get { return m_Connection; } set { m_Connection = value; } }
        protected override DbConnection DbConnection { get { return m_Connection; } set { m_Connection = (OleDbConnection)value; } }
        public new OleDbParameterCollection Parameters { get { return m_Parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return m_Parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Cancel and Prepare do nothing in this stub, unlike System.Data.OleDb, whose provider can
        /// stop a running command or prepare it.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new OleDbParameter(); }

        OleDbConnection OpenConnection()
        {
            if (m_Connection == null || m_Connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The connection is not open.");
            return m_Connection;
        }

        SqliteCommand SqliteCommand()
        {
            SqliteCommand c = new SqliteCommand(JetSql.ToSqlite(CommandText), m_Connection.Sqlite, DbTransaction as SqliteTransaction);
            foreach (OleDbParameter p in m_Parameters) c.Parameters.Add(new SqliteParameter { Value = JetSql.ToStore(p.Value) });
            return c;
        }

        public override int ExecuteNonQuery()
        {
            if (OpenConnection().Excel != null) return m_Connection.Excel.Execute(CommandText, m_Parameters);
            using (SqliteCommand c = SqliteCommand()) return c.ExecuteNonQuery();
        }

        public new OleDbDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            if (OpenConnection().Excel != null)
                return new OleDbDataReader(m_Connection.Excel.Select(CommandText).CreateDataReader(), null);
            SqliteCommand c = SqliteCommand();
            return new OleDbDataReader(c.ExecuteReader(behavior), c);
        }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return ExecuteReader(behavior); }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader())
                return r.Read() && r.FieldCount > 0 ? r.GetValue(0) : null;
        }
    }

    public sealed class OleDbParameter : DbParameter
    {
        public OleDbParameter() { SourceVersion = DataRowVersion.Current; ParameterName = ""; SourceColumn = ""; }
        public OleDbParameter(string name, object value) : this() { ParameterName = name; Value = value; }

        public override DbType DbType { get; set; }
        /// <summary>
        /// Direction starts at 0, which is not a ParameterDirection member, where System.Data.OleDb
        /// starts at Input.
        /// </summary>
        public override ParameterDirection Direction { get; set; }
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; }
        public override object Value { get; set; }
        public override void ResetDbType() { DbType = DbType.Object; }
    }

    /// <summary>Parameters bound in order to the '?' marks of the command.</summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        readonly List<OleDbParameter> m_List = new List<OleDbParameter>();

        public OleDbParameter Add(OleDbParameter p) { m_List.Add(p); return p; }
        public OleDbParameter AddWithValue(string name, object value) { return Add(new OleDbParameter(name, value)); }
        public new OleDbParameter this[int index] { get { return m_List[index]; } set { m_List[index] = value; } }

        public override int Count { get { return m_List.Count; } }
        public override object SyncRoot { get { return m_List; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override int Add(object value) { m_List.Add((OleDbParameter)value); return m_List.Count - 1; }
        public override void AddRange(Array values) { foreach (object o in values) Add(o); }
        public override void Clear() { m_List.Clear(); }
        public override bool Contains(object value) { return m_List.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)m_List).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return m_List.GetEnumerator(); }
        public override int IndexOf(object value) { return m_List.IndexOf(value as OleDbParameter); }
        public override int IndexOf(string name) { return m_List.FindIndex(p => p.ParameterName == name); }
        public override void Insert(int index, object value) { m_List.Insert(index, (OleDbParameter)value); }
        public override void Remove(object value) { m_List.Remove(value as OleDbParameter); }
        public override void RemoveAt(int index) { m_List.RemoveAt(index); }
        public override void RemoveAt(string name) { m_List.RemoveAt(IndexOf(name)); }
        protected override DbParameter GetParameter(int index) { return m_List[index]; }
        protected override DbParameter GetParameter(string name) { return m_List[IndexOf(name)]; }
        protected override void SetParameter(int index, DbParameter value) { m_List[index] = (OleDbParameter)value; }
        protected override void SetParameter(string name, DbParameter value) { m_List[IndexOf(name)] = (OleDbParameter)value; }
    }
}
