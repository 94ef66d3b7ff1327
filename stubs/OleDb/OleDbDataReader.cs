// Part of the OLE DB replacement (see OleDbConnection.cs): rows with Jet's types.
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Stubs.OleDb
{
    /// <summary>
    /// Wraps a reader. For SQLite results it converts each value with JetSql.ToJet toward the Jet
    /// type of the column's declared type, or by the value alone for an expression column, which
    /// reports SQLite long as int. Excel rows pass through unchanged, and Close also disposes the
    /// SQLite command.
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        readonly DbDataReader m_Inner;
        readonly SqliteCommand m_Command;   // null: rows already typed (Excel sheet)
        readonly Type[] m_Types;
        readonly bool[] m_Declared;   // false: an expression, converted by its value

        internal OleDbDataReader(DbDataReader inner, SqliteCommand command)
        {
            m_Inner = inner;
            m_Command = command;
            if (command == null) return;
            m_Types = new Type[inner.FieldCount];
            m_Declared = new bool[inner.FieldCount];
            for (int i = 0; i < m_Types.Length; i++)
            {
                m_Types[i] = JetSql.TypeOf(inner.GetDataTypeName(i));
                m_Declared[i] = m_Types[i] != null;
                if (m_Types[i] == null)
                {
                    Type t = inner.GetFieldType(i);
                    m_Types[i] = t == typeof(long) ? typeof(int) : t == typeof(object) ? null : t;
                }
            }
        }

        public override object GetValue(int i)
        {
            if (m_Command == null) return m_Inner.GetValue(i);
            if (m_Inner.IsDBNull(i)) return DBNull.Value;
            object raw;
            if (m_Types[i] == typeof(DateTime))
            {
                try { raw = m_Inner.GetString(i); }
                catch (Exception) { raw = Raw(i); }
            }
            else raw = Raw(i);
            return JetSql.ToJet(raw, m_Declared[i] ? m_Types[i] : null);
        }

        object Raw(int i)
        {
            try { return m_Inner.GetValue(i); }
            catch (Exception)
            {
                try { return m_Inner.GetString(i); }
                catch (Exception) { return DBNull.Value; }
            }
        }

        public override Type GetFieldType(int i) { return m_Command == null ? m_Inner.GetFieldType(i) : m_Types[i] ?? typeof(object); }

        public override DataTable GetSchemaTable()
        {
            DataTable t = m_Inner.GetSchemaTable();
            if (t == null || m_Command == null) return t;
            t.Columns["DataType"].ReadOnly = false;
            foreach (DataRow row in t.Rows) row["DataType"] = GetFieldType(Convert.ToInt32(row["ColumnOrdinal"]));
            return t;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++) values[i] = GetValue(i);
            return n;
        }

        public override void Close()
        {
            m_Inner.Close();
            if (m_Command != null) m_Command.Dispose();
        }

        public override object this[int i] { get { return GetValue(i); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }
        public override int Depth { get { return m_Inner.Depth; } }
        public override int FieldCount { get { return m_Inner.FieldCount; } }
        public override bool HasRows { get { return m_Inner.HasRows; } }
        public override bool IsClosed { get { return m_Inner.IsClosed; } }
        public override int RecordsAffected { get { return m_Inner.RecordsAffected; } }
        public override bool Read() { return m_Inner.Read(); }
        public override bool NextResult() { return m_Inner.NextResult(); }
        public override string GetName(int i) { return m_Inner.GetName(i); }
        public override int GetOrdinal(string name) { return m_Inner.GetOrdinal(name); }
        public override string GetDataTypeName(int i) { return m_Inner.GetDataTypeName(i); }
        public override bool IsDBNull(int i) { return GetValue(i) is DBNull; }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        /// <summary>
        /// The typed getters convert any value with Convert, where System.Data.OleDb throws
        /// InvalidCastException when the column is not of that type.
        /// </summary>
        public override bool GetBoolean(int i) { return Convert.ToBoolean(GetValue(i)); }
        public override byte GetByte(int i) { return Convert.ToByte(GetValue(i)); }
        public override char GetChar(int i) { return Convert.ToChar(GetValue(i)); }
        public override DateTime GetDateTime(int i) { return Convert.ToDateTime(GetValue(i)); }
        public override decimal GetDecimal(int i) { return Convert.ToDecimal(GetValue(i)); }
        public override double GetDouble(int i) { return Convert.ToDouble(GetValue(i)); }
        public override float GetFloat(int i) { return Convert.ToSingle(GetValue(i)); }
        public override Guid GetGuid(int i) { return new Guid(GetString(i)); }
        public override short GetInt16(int i) { return Convert.ToInt16(GetValue(i)); }
        public override int GetInt32(int i) { return Convert.ToInt32(GetValue(i)); }
        public override long GetInt64(int i) { return Convert.ToInt64(GetValue(i)); }
        public override string GetString(int i) { return Convert.ToString(GetValue(i)); }
        public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return m_Inner.GetBytes(i, offset, buffer, bufferOffset, length); }
        public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return m_Inner.GetChars(i, offset, buffer, bufferOffset, length); }
    }
}
