// Stands in for the DbProviderServices of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): provider manifest and SQL commands for the command trees EF builds.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using MySql.Data.MySqlClient;

namespace QuadaVan.MySqlEf
{
    public sealed class MySqlEfProviderServices : DbProviderServices
    {
        public const string ManifestToken = "5.5";

        public static readonly MySqlEfProviderServices Instance = new MySqlEfProviderServices();

        private MySqlEfProviderServices()
        {
        }

        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return ManifestToken;
        }

        /// <summary>
        /// Fixed value: the token is always 5.5, the connection passed to
        /// GetDbProviderManifestToken is never read, and manifestToken is ignored here, so any
        /// ProviderManifestToken in the SSDL yields the same manifest.
        /// </summary>
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return MySqlEfProviderManifest.Instance;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            if (commandTree == null)
            {
                throw new ArgumentNullException("commandTree");
            }
            MySqlCommand command = new MySqlCommand();
            command.CommandType = CommandType.Text;

            // Values that the tree itself holds (DML constants) become @p0, @p1...
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            List<TypeUsage> valueTypes = new List<TypeUsage>();
            command.CommandText = SqlGenerator.Generate(commandTree, values, valueTypes);

            // Parameters of the tree (p__linq__0...): named as EF names them, without the '@' the SQL text puts in front.
            foreach (KeyValuePair<string, TypeUsage> parameter in commandTree.Parameters)
            {
                command.Parameters.Add(CreateParameter(parameter.Key, parameter.Value, null));
            }
            for (int i = 0; i < values.Count; i++)
            {
                command.Parameters.Add(CreateParameter(values[i].Key, valueTypes[i], values[i].Value));
            }
            // EF clones this prototype for each execution; its readers are read to the end at once (no MARS in MySQL).
            return CreateCommandDefinition(new MySqlEfCommand(command));
        }

        private static MySqlParameter CreateParameter(string name, TypeUsage type, object value)
        {
            MySqlParameter parameter = new MySqlParameter();
            parameter.ParameterName = name;
            parameter.Direction = ParameterDirection.Input;
            PrimitiveType primitive = type == null ? null : type.EdmType as PrimitiveType;
            if (primitive != null)
            {
                parameter.DbType = GetDbType(primitive.PrimitiveTypeKind);
            }
            Facet nullable;
            parameter.IsNullable = type == null || !type.Facets.TryGetValue("Nullable", false, out nullable) || nullable.Value == null || (bool)nullable.Value;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        private static DbType GetDbType(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.DateTimeOffset: return DbType.DateTimeOffset;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.SByte: return DbType.SByte;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.String: return DbType.String;
                case PrimitiveTypeKind.Time: return DbType.Time;
                default: throw new NotSupportedException("Parameters of type " + kind + " are not supported by " + MySqlEfProviderFactory.InvariantName + ".");
            }
        }
    }
}
