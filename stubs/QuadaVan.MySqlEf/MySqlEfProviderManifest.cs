// Stands in for the provider manifest of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): maps MySQL store types to EDM types and back.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.Text;
using System.Xml;

namespace QuadaVan.MySqlEf
{
    public sealed class MySqlEfProviderManifest : DbXmlEnabledProviderManifest
    {
        internal const char LikeEscapeChar = '~';

        private const int VarcharMaxLength = 65535;
        private const int CharMaxLength = 255;

        public static readonly MySqlEfProviderManifest Instance = new MySqlEfProviderManifest();

        private readonly Dictionary<string, PrimitiveType> storeTypes = new Dictionary<string, PrimitiveType>(StringComparer.OrdinalIgnoreCase);

        private MySqlEfProviderManifest()
            : base(ReadManifest())
        {
            foreach (PrimitiveType type in GetStoreTypes())
            {
                storeTypes[type.Name] = type;
            }
        }

        private static XmlReader ReadManifest()
        {
            return XmlReader.Create(typeof(MySqlEfProviderManifest).Assembly.GetManifestResourceStream("QuadaVan.MySqlEf.MySqlEfProviderManifest.xml"));
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            // Store schema definition and mapping are only read by design-time tools (model generation from a database).
            throw new ProviderIncompatibleException(MySqlEfProviderFactory.InvariantName + " does not provide " + informationType + ".");
        }

        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            if (storeType == null)
            {
                throw new ArgumentNullException("storeType");
            }
            PrimitiveType storePrimitive = storeType.EdmType as PrimitiveType;
            if (storePrimitive == null || !storeTypes.ContainsKey(storePrimitive.Name))
            {
                throw new ArgumentException("The store type '" + storeType.EdmType.Name + "' is not a type of " + MySqlEfProviderFactory.InvariantName + ".");
            }
            PrimitiveType edmPrimitive = PrimitiveType.GetEdmPrimitiveType(storePrimitive.PrimitiveTypeKind);
            string name = storePrimitive.Name.ToLowerInvariant();
            switch (storePrimitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.String:
                    {
                        bool fixedLength = name == "char";
                        int maxLength;
                        if (TryGetIntFacet(storeType, "MaxLength", out maxLength))
                        {
                            return TypeUsage.CreateStringTypeUsage(edmPrimitive, true, fixedLength, maxLength);
                        }
                        return TypeUsage.CreateStringTypeUsage(edmPrimitive, true, fixedLength);
                    }
                case PrimitiveTypeKind.Binary:
                    {
                        bool fixedLength = name == "binary";
                        int maxLength;
                        if (TryGetIntFacet(storeType, "MaxLength", out maxLength))
                        {
                            return TypeUsage.CreateBinaryTypeUsage(edmPrimitive, fixedLength, maxLength);
                        }
                        return TypeUsage.CreateBinaryTypeUsage(edmPrimitive, fixedLength);
                    }
                case PrimitiveTypeKind.Decimal:
                    {
                        int precision;
                        int scale;
                        if (TryGetIntFacet(storeType, "Precision", out precision) && TryGetIntFacet(storeType, "Scale", out scale))
                        {
                            return TypeUsage.CreateDecimalTypeUsage(edmPrimitive, (byte)precision, (byte)scale);
                        }
                        return TypeUsage.CreateDecimalTypeUsage(edmPrimitive);
                    }
                case PrimitiveTypeKind.DateTime:
                    {
                        int precision;
                        return TypeUsage.CreateDateTimeTypeUsage(edmPrimitive, TryGetIntFacet(storeType, "Precision", out precision) ? (byte?)precision : null);
                    }
                case PrimitiveTypeKind.Time:
                    {
                        int precision;
                        return TypeUsage.CreateTimeTypeUsage(edmPrimitive, TryGetIntFacet(storeType, "Precision", out precision) ? (byte?)precision : null);
                    }
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edmPrimitive);
            }
        }

        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            if (edmType == null)
            {
                throw new ArgumentNullException("edmType");
            }
            PrimitiveType edmPrimitive = edmType.EdmType as PrimitiveType;
            if (edmPrimitive == null)
            {
                throw new ArgumentException("The EDM type '" + edmType.EdmType.Name + "' has no MySQL store type.");
            }
            switch (edmPrimitive.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return TypeUsage.CreateDefaultTypeUsage(storeTypes["bool"]);
                case PrimitiveTypeKind.Byte: return TypeUsage.CreateDefaultTypeUsage(storeTypes["utinyint"]);
                case PrimitiveTypeKind.Int16: return TypeUsage.CreateDefaultTypeUsage(storeTypes["smallint"]);
                case PrimitiveTypeKind.Int32: return TypeUsage.CreateDefaultTypeUsage(storeTypes["int"]);
                case PrimitiveTypeKind.Int64: return TypeUsage.CreateDefaultTypeUsage(storeTypes["bigint"]);
                case PrimitiveTypeKind.Single: return TypeUsage.CreateDefaultTypeUsage(storeTypes["float"]);
                case PrimitiveTypeKind.Double: return TypeUsage.CreateDefaultTypeUsage(storeTypes["double"]);
                case PrimitiveTypeKind.Guid: return TypeUsage.CreateDefaultTypeUsage(storeTypes["guid"]);
                case PrimitiveTypeKind.Decimal:
                    {
                        int precision;
                        int scale;
                        if (TryGetIntFacet(edmType, "Precision", out precision) && TryGetIntFacet(edmType, "Scale", out scale))
                        {
                            return TypeUsage.CreateDecimalTypeUsage(storeTypes["decimal"], (byte)precision, (byte)scale);
                        }
                        return TypeUsage.CreateDecimalTypeUsage(storeTypes["decimal"], 18, 0);
                    }
                case PrimitiveTypeKind.String:
                    {
                        int maxLength;
                        bool bounded = TryGetIntFacet(edmType, "MaxLength", out maxLength);
                        bool fixedLength = GetBoolFacet(edmType, "FixedLength");
                        if (bounded && fixedLength && maxLength <= CharMaxLength)
                        {
                            return TypeUsage.CreateStringTypeUsage(storeTypes["char"], true, true, maxLength);
                        }
                        if (bounded && maxLength <= VarcharMaxLength)
                        {
                            return TypeUsage.CreateStringTypeUsage(storeTypes["varchar"], true, false, maxLength);
                        }
                        return TypeUsage.CreateStringTypeUsage(storeTypes["longtext"], true, false);
                    }
                case PrimitiveTypeKind.Binary:
                    {
                        int maxLength;
                        bool bounded = TryGetIntFacet(edmType, "MaxLength", out maxLength);
                        bool fixedLength = GetBoolFacet(edmType, "FixedLength");
                        if (bounded && fixedLength && maxLength <= CharMaxLength)
                        {
                            return TypeUsage.CreateBinaryTypeUsage(storeTypes["binary"], true, maxLength);
                        }
                        if (bounded && maxLength <= VarcharMaxLength)
                        {
                            return TypeUsage.CreateBinaryTypeUsage(storeTypes["varbinary"], false, maxLength);
                        }
                        return TypeUsage.CreateBinaryTypeUsage(storeTypes["longblob"], false);
                    }
                case PrimitiveTypeKind.DateTime:
                    {
                        int precision;
                        return TypeUsage.CreateDateTimeTypeUsage(storeTypes["datetime"], TryGetIntFacet(edmType, "Precision", out precision) ? (byte?)precision : null);
                    }
                case PrimitiveTypeKind.Time:
                    {
                        int precision;
                        return TypeUsage.CreateTimeTypeUsage(storeTypes["time"], TryGetIntFacet(edmType, "Precision", out precision) ? (byte?)precision : null);
                    }
                default:
                    throw new NotSupportedException("The EDM type '" + edmPrimitive.Name + "' has no MySQL store type in " + MySqlEfProviderFactory.InvariantName + ".");
            }
        }

        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = LikeEscapeChar;
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            if (argument == null)
            {
                throw new ArgumentNullException("argument");
            }
            StringBuilder escaped = new StringBuilder(argument.Length);
            foreach (char c in argument)
            {
                if (c == LikeEscapeChar || c == '%' || c == '_')
                {
                    escaped.Append(LikeEscapeChar);
                }
                escaped.Append(c);
            }
            return escaped.ToString();
        }

        private static bool TryGetIntFacet(TypeUsage type, string facetName, out int value)
        {
            Facet facet;
            value = 0;
            if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded)
            {
                value = Convert.ToInt32(facet.Value);
                return true;
            }
            return false;
        }

        private static bool GetBoolFacet(TypeUsage type, string facetName)
        {
            Facet facet;
            return type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && (bool)facet.Value;
        }
    }
}
