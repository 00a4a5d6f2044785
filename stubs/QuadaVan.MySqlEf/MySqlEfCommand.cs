// Stands in for the store command of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): MySQL has no MARS, so the readers it returns are read to the end first.
using System;
using System.Data;
using System.Data.Common;
using MySql.Data.MySqlClient;

namespace QuadaVan.MySqlEf
{
    /// <summary>
    /// Prototype of the commands EF clones from its command definitions: forwards everything to a
    /// MySqlCommand, but ExecuteReader reads every result set into a <see cref="MySqlEfDataReader"/>
    /// and closes the MySqlDataReader, so that the connection can run another query while EF is
    /// still enumerating the first one (lazy loading, queries inside loops over queries).
    /// </summary>
    public sealed class MySqlEfCommand : DbCommand, ICloneable
    {
        private readonly MySqlCommand command;

        public MySqlEfCommand(MySqlCommand command)
        {
            this.command = command;
        }

        public override string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return command.CommandTimeout; }
            set { command.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return command.CommandType; }
            set { command.CommandType = value; }
        }

        public override bool DesignTimeVisible
        {
            get { return command.DesignTimeVisible; }
            set { command.DesignTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return command.UpdatedRowSource; }
            set { command.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return command.Connection; }
            set { command.Connection = (MySqlConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return command.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return command.Transaction; }
            set { command.Transaction = (MySqlTransaction)value; }
        }

        public override void Cancel()
        {
            command.Cancel();
        }

        public override void Prepare()
        {
            command.Prepare();
        }

        protected override DbParameter CreateDbParameter()
        {
            return command.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            return command.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            using (MySqlDataReader reader = command.ExecuteReader(behavior))
            {
                return new MySqlEfDataReader(reader);
            }
        }

        public object Clone()
        {
            return new MySqlEfCommand((MySqlCommand)command.Clone());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                command.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
