// Stands in for the SQL generator of a MySQL store provider for Entity Framework 4
// (System.Data.Entity): turns the query and insert/update/delete command trees into MySQL text.
using System;
using System.Collections.Generic;
using System.Data.Common.CommandTrees;
using System.Data.Metadata.Edm;
using System.Globalization;
using System.Linq;
using System.Text;

namespace QuadaVan.MySqlEf
{
    /// <summary>
    /// Translates a command tree into one MySQL statement.
    /// Relational expressions become <see cref="Select"/> statements that are merged while SQL allows it
    /// and wrapped into derived tables (each column with its own alias) when not. Every value is
    /// described by a <see cref="Shape"/>: a column expression, or a record of named shapes (entities,
    /// rows, join outputs), so that property access on variables resolves to the SQL of the column.
    /// </summary>
    internal sealed class SqlGenerator
    {
        private const string NoLimit = "18446744073709551615";

        private readonly Dictionary<string, Shape> variables = new Dictionary<string, Shape>(StringComparer.Ordinal);
        private readonly HashSet<string> aliases = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private readonly List<KeyValuePair<string, object>> values;
        private readonly List<TypeUsage> valueTypes;

        // DML trees carry the values as constants: they are sent as parameters @p0, @p1...
        private bool constantsAsParameters;

        private SqlGenerator(List<KeyValuePair<string, object>> values, List<TypeUsage> valueTypes)
        {
            this.values = values;
            this.valueTypes = valueTypes;
        }

        /// <summary>The SQL text for a tree; constants that become parameters are added to values/valueTypes.</summary>
        internal static string Generate(DbCommandTree tree, List<KeyValuePair<string, object>> values, List<TypeUsage> valueTypes)
        {
            SqlGenerator generator = new SqlGenerator(values, valueTypes);
            DbQueryCommandTree query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return generator.GenerateQuery(query);
            }
            DbInsertCommandTree insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                return generator.GenerateInsert(insert);
            }
            DbUpdateCommandTree update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                return generator.GenerateUpdate(update);
            }
            DbDeleteCommandTree delete = tree as DbDeleteCommandTree;
            if (delete != null)
            {
                return generator.GenerateDelete(delete);
            }
            // EF4 sends function imports and stored-procedure mappings as DbFunctionCommandTree,
            // and this stub rejects that tree type here.
            throw new NotSupportedException("Command trees of type " + tree.GetType().Name + " are not supported by " + MySqlEfProviderFactory.InvariantName + ".");
        }

        #region Shapes and statements

        private abstract class Shape
        {
        }

        /// <summary>A scalar: the SQL of one column or expression.</summary>
        private sealed class Column : Shape
        {
            internal readonly string Sql;

            internal Column(string sql)
            {
                Sql = sql;
            }
        }

        /// <summary>A structured value: named fields in the order of the EDM type.</summary>
        private sealed class Record : Shape
        {
            internal readonly List<KeyValuePair<string, Shape>> Fields = new List<KeyValuePair<string, Shape>>();

            internal void Add(string name, Shape shape)
            {
                Fields.Add(new KeyValuePair<string, Shape>(name, shape));
            }

            internal Shape Get(string name)
            {
                foreach (KeyValuePair<string, Shape> field in Fields)
                {
                    if (field.Key == name)
                    {
                        return field.Value;
                    }
                }
                throw new InvalidOperationException("No member '" + name + "' in the translated row.");
            }
        }

        /// <summary>A SELECT under construction; Element is what one row of it is, in terms of its FROM clause.</summary>
        private sealed class Select
        {
            internal string From;
            internal bool FromIsJoin;
            internal readonly List<string> Where = new List<string>();
            internal List<string> GroupBy;
            internal List<string> OrderBy;
            internal string Limit;
            internal string Offset;
            internal bool Distinct;
            internal bool Projected;
            internal Shape Element;

            internal bool IsPlainSource
            {
                get
                {
                    return From != null && !Projected && Where.Count == 0 && GroupBy == null && OrderBy == null
                        && Limit == null && Offset == null && !Distinct;
                }
            }
        }

        #endregion

        #region Trees

        private string GenerateQuery(DbQueryCommandTree tree)
        {
            if (!(tree.Query.ResultType.EdmType is CollectionType))
            {
                return "SELECT " + Scalar(tree.Query) + " AS `C1`";
            }
            return Render(Relational(tree.Query, null));
        }

        private string GenerateInsert(DbInsertCommandTree tree)
        {
            constantsAsParameters = true;
            // EF sets Returning when the entity has store-generated columns such as identity or
            // computed ones. This stub throws instead of reading those values back, so saving such
            // an entity always fails.
            if (tree.Returning != null)
            {
                throw new NotSupportedException(MySqlEfProviderFactory.InvariantName + " does not return server-generated values: keys and columns must be set by the program.");
            }
            StringBuilder sql = new StringBuilder();
            sql.Append("INSERT INTO ").Append(TableSql(Target(tree.Target)));
            List<string> columns = new List<string>();
            List<string> inserted = new List<string>();
            BindTarget(tree.Target);
            foreach (DbSetClause clause in tree.SetClauses.Cast<DbSetClause>())
            {
                columns.Add(Quote(((DbPropertyExpression)clause.Property).Property.Name));
                inserted.Add(Scalar(clause.Value));
            }
            sql.Append(" (").Append(string.Join(", ", columns)).Append(") VALUES (").Append(string.Join(", ", inserted)).Append(")");
            return sql.ToString();
        }

        private string GenerateUpdate(DbUpdateCommandTree tree)
        {
            constantsAsParameters = true;
            // EF sets Returning for computed columns on update as well. Here an update of such an
            // entity always throws rather than refreshing those values.
            if (tree.Returning != null)
            {
                throw new NotSupportedException(MySqlEfProviderFactory.InvariantName + " does not return server-generated values: keys and columns must be set by the program.");
            }
            EntitySetBase set = Target(tree.Target);
            BindTarget(tree.Target);
            List<string> assignments = new List<string>();
            foreach (DbSetClause clause in tree.SetClauses.Cast<DbSetClause>())
            {
                assignments.Add(Quote(((DbPropertyExpression)clause.Property).Property.Name) + " = " + Scalar(clause.Value));
            }
            if (assignments.Count == 0)
            {
                // Nothing to change, but EF still wants the row count of the matching row.
                string key = Quote(set.ElementType.KeyMembers[0].Name);
                assignments.Add(key + " = " + key);
            }
            return "UPDATE " + TableSql(set) + " SET " + string.Join(", ", assignments) + " WHERE " + Scalar(tree.Predicate);
        }

        private string GenerateDelete(DbDeleteCommandTree tree)
        {
            constantsAsParameters = true;
            EntitySetBase set = Target(tree.Target);
            BindTarget(tree.Target);
            return "DELETE FROM " + TableSql(set) + " WHERE " + Scalar(tree.Predicate);
        }

        private static EntitySetBase Target(DbExpressionBinding target)
        {
            DbScanExpression scan = target.Expression as DbScanExpression;
            if (scan == null)
            {
                throw new NotSupportedException("The target of a modification must be a table.");
            }
            return scan.Target;
        }

        /// <summary>In INSERT/UPDATE/DELETE the columns of the target are named without an alias.</summary>
        private void BindTarget(DbExpressionBinding target)
        {
            Record row = new Record();
            foreach (EdmProperty property in Properties(Target(target).ElementType))
            {
                row.Add(property.Name, new Column(Quote(property.Name)));
            }
            variables[target.VariableName] = row;
        }

        #endregion

        #region Relational expressions

        private Select Relational(DbExpression e, string hint)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    return Scan((DbScanExpression)e, hint);
                case DbExpressionKind.Filter:
                    return Filter((DbFilterExpression)e);
                case DbExpressionKind.Project:
                    return Project((DbProjectExpression)e);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                case DbExpressionKind.FullOuterJoin:
                    return Join((DbJoinExpression)e);
                case DbExpressionKind.CrossJoin:
                    return CrossJoin((DbCrossJoinExpression)e);
                case DbExpressionKind.CrossApply:
                case DbExpressionKind.OuterApply:
                    return Apply((DbApplyExpression)e);
                case DbExpressionKind.Sort:
                    return Sort((DbSortExpression)e);
                case DbExpressionKind.Skip:
                    return Skip((DbSkipExpression)e);
                case DbExpressionKind.Limit:
                    return Limit((DbLimitExpression)e, hint);
                case DbExpressionKind.Distinct:
                    return Distinct((DbDistinctExpression)e, hint);
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.UnionAll:
                    return UnionAll((DbUnionAllExpression)e, hint);
                case DbExpressionKind.NewInstance:
                    return Rows((DbNewInstanceExpression)e, hint);
                default:
                    throw NotSupported(e);
            }
        }

        private Select Scan(DbScanExpression e, string hint)
        {
            string alias = NewAlias(hint ?? "Extent1");
            Select select = new Select();
            select.From = TableSql(e.Target) + " AS " + Quote(alias);
            Record row = new Record();
            foreach (EdmProperty property in Properties(e.Target.ElementType))
            {
                row.Add(property.Name, new Column(Quote(alias) + "." + Quote(property.Name)));
            }
            select.Element = row;
            return select;
        }

        private Select Filter(DbFilterExpression e)
        {
            // A projection is merged by substituting its expressions (they are per row), so that correlated
            // references to outer queries stay out of derived tables, which MySQL does not allow.
            Select select = Input(e.Input, s => s.GroupBy == null && s.Limit == null && s.Offset == null && !s.Distinct);
            Shape previous = Bind(e.Input.VariableName, select.Element);
            select.Where.Add(Scalar(e.Predicate));
            Unbind(e.Input.VariableName, previous);
            return select;
        }

        private Select Project(DbProjectExpression e)
        {
            Select select = Input(e.Input, s => !s.Distinct);
            Shape previous = Bind(e.Input.VariableName, select.Element);
            select.Element = Value(e.Projection);
            select.Projected = true;
            Unbind(e.Input.VariableName, previous);
            return select;
        }

        private Select Join(DbJoinExpression e)
        {
            if (e.ExpressionKind == DbExpressionKind.FullOuterJoin)
            {
                throw new NotSupportedException("MySQL has no FULL OUTER JOIN.");
            }
            Select left = JoinInput(e.Left);
            Select right = JoinInput(e.Right);
            Shape previousLeft = Bind(e.Left.VariableName, left.Element);
            Shape previousRight = Bind(e.Right.VariableName, right.Element);
            string condition = Scalar(e.JoinCondition);
            Unbind(e.Right.VariableName, previousRight);
            Unbind(e.Left.VariableName, previousLeft);

            Select select = new Select();
            select.From = left.From
                + (e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " LEFT OUTER JOIN ")
                + (right.FromIsJoin ? "(" + right.From + ")" : right.From)
                + " ON " + condition;
            select.FromIsJoin = true;
            Record row = new Record();
            row.Add(e.Left.VariableName, left.Element);
            row.Add(e.Right.VariableName, right.Element);
            select.Element = row;
            return select;
        }

        private Select CrossJoin(DbCrossJoinExpression e)
        {
            Select select = new Select();
            Record row = new Record();
            StringBuilder from = new StringBuilder();
            foreach (DbExpressionBinding input in e.Inputs)
            {
                Select source = JoinInput(input);
                if (from.Length > 0)
                {
                    from.Append(" CROSS JOIN ");
                    from.Append(source.FromIsJoin ? "(" + source.From + ")" : source.From);
                }
                else
                {
                    from.Append(source.From);
                }
                row.Add(input.VariableName, source.Element);
            }
            select.From = from.ToString();
            select.FromIsJoin = true;
            select.Element = row;
            return select;
        }

        /// <summary>
        /// MySQL has no APPLY/LATERAL: an APPLY whose right side yields at most one row (FirstOrDefault,
        /// aggregates of a navigation) becomes one correlated scalar subquery per column of that row.
        /// </summary>
        private Select Apply(DbApplyExpression e)
        {
            Select left = JoinInput(e.Input);
            Shape previous = Bind(e.Input.VariableName, left.Element);
            Select right = Relational(e.Apply.Expression, e.Apply.VariableName);
            Unbind(e.Input.VariableName, previous);
            if (!AtMostOneRow(right))
            {
                throw new NotSupportedException("MySQL has no APPLY: only an APPLY of at most one row (such as FirstOrDefault) can be translated by " + MySqlEfProviderFactory.InvariantName + ".");
            }
            Select select = new Select();
            select.From = left.From;
            select.FromIsJoin = left.FromIsJoin;
            if (e.ExpressionKind == DbExpressionKind.CrossApply)
            {
                select.Where.Add("EXISTS (" + Render(right) + ")");
            }
            Record row = new Record();
            row.Add(e.Input.VariableName, left.Element);
            row.Add(e.Apply.VariableName, Subqueries(right));
            select.Element = row;
            return select;
        }

        private static bool AtMostOneRow(Select select)
        {
            return select.Limit == "1" || select.From == null || (select.GroupBy != null && select.GroupBy.Count == 0);
        }

        private Select Sort(DbSortExpression e)
        {
            Select select = Input(e.Input, s => s.GroupBy == null && s.Limit == null && s.Offset == null && !s.Distinct);
            Shape previous = Bind(e.Input.VariableName, select.Element);
            select.OrderBy = SortKeys(e.SortOrder);
            Unbind(e.Input.VariableName, previous);
            return select;
        }

        private Select Skip(DbSkipExpression e)
        {
            Select select = Input(e.Input, s => s.GroupBy == null && s.Limit == null && s.Offset == null && !s.Distinct);
            Shape previous = Bind(e.Input.VariableName, select.Element);
            select.OrderBy = SortKeys(e.SortOrder);
            Unbind(e.Input.VariableName, previous);
            select.Offset = Scalar(e.Count);
            return select;
        }

        private List<string> SortKeys(IList<DbSortClause> clauses)
        {
            List<string> keys = new List<string>();
            foreach (DbSortClause clause in clauses)
            {
                // A constant (or parameter) key orders nothing, and MySQL would read a number as a column position.
                if (IsConstant(clause.Expression))
                {
                    continue;
                }
                string key = Scalar(clause.Expression);
                if (!string.IsNullOrEmpty(clause.Collation))
                {
                    key += " COLLATE " + clause.Collation;
                }
                keys.Add(key + (clause.Ascending ? " ASC" : " DESC"));
            }
            return keys.Count > 0 ? keys : null;
        }

        private Select Limit(DbLimitExpression e, string hint)
        {
            if (e.WithTies)
            {
                throw new NotSupportedException("MySQL has no LIMIT WITH TIES.");
            }
            Select select = Relational(e.Argument, hint);
            if (select.Limit != null)
            {
                select = Wrap(select, hint);
            }
            select.Limit = Scalar(e.Limit);
            return select;
        }

        private Select Distinct(DbDistinctExpression e, string hint)
        {
            Select select = Relational(e.Argument, hint);
            if (select.Limit != null || select.Offset != null)
            {
                select = Wrap(select, hint);
            }
            select.Distinct = true;
            select.OrderBy = null;
            return select;
        }

        private Select GroupBy(DbGroupByExpression e)
        {
            Select select = Relational(e.Input.Expression, e.Input.VariableName);
            if (select.GroupBy != null || select.Limit != null || select.Offset != null || select.Distinct)
            {
                select = Wrap(select, e.Input.VariableName);
            }
            select.OrderBy = null;
            RowType rowType = (RowType)((CollectionType)e.ResultType.EdmType).TypeUsage.EdmType;
            Record row = new Record();
            List<string> groupBy = new List<string>();
            int i = 0;

            Shape previous = Bind(e.Input.VariableName, select.Element);
            foreach (DbExpression key in e.Keys)
            {
                string sql = Scalar(key);
                // A bare number in GROUP BY would be read as a column position.
                groupBy.Add(IsConstant(key) ? "COALESCE(" + sql + ")" : sql);
                row.Add(rowType.Properties[i++].Name, new Column(sql));
            }
            Unbind(e.Input.VariableName, previous);

            previous = Bind(e.Input.GroupVariableName, select.Element);
            foreach (DbAggregate aggregate in e.Aggregates)
            {
                row.Add(rowType.Properties[i++].Name, new Column(Aggregate(aggregate)));
            }
            Unbind(e.Input.GroupVariableName, previous);

            select.GroupBy = groupBy;
            select.Element = row;
            select.Projected = true;
            return select;
        }

        private string Aggregate(DbAggregate aggregate)
        {
            DbFunctionAggregate function = aggregate as DbFunctionAggregate;
            if (function == null)
            {
                throw new NotSupportedException("Aggregates of type " + aggregate.GetType().Name + " are not supported by " + MySqlEfProviderFactory.InvariantName + ".");
            }
            string name;
            if (function.Function.NamespaceName == "Edm")
            {
                switch (function.Function.Name)
                {
                    case "Count":
                    case "BigCount": name = "COUNT"; break;
                    case "Min": name = "MIN"; break;
                    case "Max": name = "MAX"; break;
                    case "Sum": name = "SUM"; break;
                    case "Avg": name = "AVG"; break;
                    case "StDev": name = "STDDEV_SAMP"; break;
                    case "StDevP": name = "STDDEV_POP"; break;
                    case "Var": name = "VAR_SAMP"; break;
                    case "VarP": name = "VAR_POP"; break;
                    default:
                        throw new NotSupportedException("The aggregate Edm." + function.Function.Name + " is not supported by " + MySqlEfProviderFactory.InvariantName + ".");
                }
            }
            else
            {
                name = StoreFunctionName(function.Function);
            }
            return name + "(" + (function.Distinct ? "DISTINCT " : "") + string.Join(", ", function.Arguments.Select(Scalar)) + ")";
        }

        private Select UnionAll(DbUnionAllExpression e, string hint)
        {
            Select left = Relational(e.Left, null);
            Select right = Relational(e.Right, null);
            string alias = NewAlias(hint ?? "UnionAll1");
            List<string> names = new List<string>();
            List<string> leftColumns = new List<string>();
            Shape element = Flatten(left.Element, alias, leftColumns, names, new HashSet<string>(StringComparer.OrdinalIgnoreCase), "C1");
            List<string> rightColumns = new List<string>();
            Flatten(right.Element, null, rightColumns, null, null, "C1");
            if (rightColumns.Count != leftColumns.Count)
            {
                throw new InvalidOperationException("The two sides of UNION ALL have different columns.");
            }
            for (int i = 0; i < rightColumns.Count; i++)
            {
                rightColumns[i] += " AS " + Quote(names[i]);
            }
            Select select = new Select();
            select.From = "((" + Render(left, leftColumns) + ") UNION ALL (" + Render(right, rightColumns) + ")) AS " + Quote(alias);
            select.Element = element;
            return select;
        }

        /// <summary>A collection built from rows, such as the single-row table that DefaultIfEmpty joins to.</summary>
        private Select Rows(DbNewInstanceExpression e, string hint)
        {
            string alias = NewAlias(hint ?? "SingleRowTable1");
            List<string> rows = new List<string>();
            Shape element = null;
            foreach (DbExpression argument in e.Arguments)
            {
                List<string> columns = new List<string>();
                Shape shape = Flatten(Value(argument), alias, columns, null, new HashSet<string>(StringComparer.OrdinalIgnoreCase), "C1");
                element = element ?? shape;
                rows.Add("SELECT " + string.Join(", ", columns));
            }
            if (rows.Count == 0)
            {
                List<string> columns = new List<string>();
                TypeUsage elementType = ((CollectionType)e.ResultType.EdmType).TypeUsage;
                element = Flatten(NullOf(elementType), alias, columns, null, new HashSet<string>(StringComparer.OrdinalIgnoreCase), "C1");
                rows.Add("SELECT " + string.Join(", ", columns) + " FROM DUAL WHERE 1 = 0");
            }
            Select select = new Select();
            select.From = "(" + string.Join(" UNION ALL ", rows) + ") AS " + Quote(alias);
            select.Element = element;
            return select;
        }

        /// <summary>Translates a binding's input, wrapping it into a derived table when canMerge says the next clause cannot join it.</summary>
        private Select Input(DbExpressionBinding binding, Func<Select, bool> canMerge)
        {
            Select select = Relational(binding.Expression, binding.VariableName);
            if (!canMerge(select))
            {
                select = Wrap(select, binding.VariableName);
            }
            return select;
        }

        private Select JoinInput(DbExpressionBinding binding)
        {
            Select select = Relational(binding.Expression, binding.VariableName);
            if (!select.IsPlainSource)
            {
                select = Wrap(select, binding.VariableName);
            }
            return select;
        }

        /// <summary>SELECT ... FROM (inner) AS alias, with one uniquely named column per leaf of the inner row.</summary>
        private Select Wrap(Select inner, string hint)
        {
            string alias = NewAlias(hint ?? "Project1");
            List<string> columns = new List<string>();
            Shape element = Flatten(inner.Element, alias, columns, null, new HashSet<string>(StringComparer.OrdinalIgnoreCase), "C1");
            Select select = new Select();
            select.From = "(" + Render(inner, columns) + ") AS " + Quote(alias);
            select.Element = element;
            return select;
        }

        /// <summary>
        /// Lists the leaves of a shape as "sql AS `name`" (names unique, case-insensitively) and returns
        /// the same shape read back from alias.name; with a null usedNames, lists the bare SQL only.
        /// </summary>
        private static Shape Flatten(Shape shape, string alias, List<string> columns, List<string> names, HashSet<string> usedNames, string name)
        {
            Column column = shape as Column;
            if (column != null)
            {
                if (usedNames == null)
                {
                    columns.Add(column.Sql);
                    return null;
                }
                string unique = name;
                for (int i = 1; !usedNames.Add(unique); i++)
                {
                    unique = name + i.ToString(CultureInfo.InvariantCulture);
                }
                columns.Add(column.Sql + " AS " + Quote(unique));
                if (names != null)
                {
                    names.Add(unique);
                }
                return alias == null ? null : new Column(Quote(alias) + "." + Quote(unique));
            }
            Record record = (Record)shape;
            Record result = new Record();
            foreach (KeyValuePair<string, Shape> field in record.Fields)
            {
                result.Add(field.Key, Flatten(field.Value, alias, columns, names, usedNames, field.Key));
            }
            return result;
        }

        private static string Render(Select select)
        {
            List<string> columns = new List<string>();
            Flatten(select.Element, null, columns, null, new HashSet<string>(StringComparer.OrdinalIgnoreCase), "C1");
            return Render(select, columns);
        }

        private static string Render(Select select, IList<string> columns)
        {
            StringBuilder sql = new StringBuilder("SELECT ");
            if (select.Distinct)
            {
                sql.Append("DISTINCT ");
            }
            sql.Append(string.Join(", ", columns));
            if (select.From != null)
            {
                sql.Append(" FROM ").Append(select.From);
            }
            else if (select.Where.Count > 0)
            {
                sql.Append(" FROM DUAL");
            }
            if (select.Where.Count > 0)
            {
                sql.Append(" WHERE ").Append(string.Join(" AND ", select.Where.Select(w => select.Where.Count > 1 ? "(" + w + ")" : w)));
            }
            if (select.GroupBy != null && select.GroupBy.Count > 0)
            {
                sql.Append(" GROUP BY ").Append(string.Join(", ", select.GroupBy));
            }
            if (select.OrderBy != null)
            {
                sql.Append(" ORDER BY ").Append(string.Join(", ", select.OrderBy));
            }
            if (select.Limit != null || select.Offset != null)
            {
                sql.Append(" LIMIT ").Append(select.Limit ?? NoLimit);
            }
            if (select.Offset != null)
            {
                sql.Append(" OFFSET ").Append(select.Offset);
            }
            return sql.ToString();
        }

        /// <summary>Each leaf of the (at most one) row of a statement as a scalar subquery.</summary>
        private static Shape Subqueries(Select select)
        {
            List<string> leaves = new List<string>();
            Flatten(select.Element, null, leaves, null, null, null);
            if (leaves.Count > 1 && select.Limit == "1" && select.GroupBy == null)
            {
                // Every subquery must pick the same row: order ties by all the columns of the row.
                List<string> orderBy = select.OrderBy == null ? new List<string>() : new List<string>(select.OrderBy);
                orderBy.AddRange(leaves.Where(l => !l.All(char.IsDigit)).Select(l => l + " ASC"));
                select.OrderBy = orderBy;
            }
            return Subqueries(select, select.Element);
        }

        private static Shape Subqueries(Select select, Shape shape)
        {
            Column column = shape as Column;
            if (column != null)
            {
                return new Column("(" + Render(select, new[] { column.Sql }) + ")");
            }
            Record result = new Record();
            foreach (KeyValuePair<string, Shape> field in ((Record)shape).Fields)
            {
                result.Add(field.Key, Subqueries(select, field.Value));
            }
            return result;
        }

        #endregion

        #region Scalar expressions

        private string Scalar(DbExpression e)
        {
            Column column = Value(e) as Column;
            if (column == null)
            {
                throw new NotSupportedException("A structured value was found where MySQL needs a single value (" + e.ExpressionKind + ").");
            }
            return column.Sql;
        }

        private Shape Value(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return new Column(Constant((DbConstantExpression)e));
                case DbExpressionKind.Null:
                    return NullOf(e.ResultType);
                case DbExpressionKind.ParameterReference:
                    return new Column("@" + ((DbParameterReferenceExpression)e).ParameterName);
                case DbExpressionKind.VariableReference:
                    {
                        string name = ((DbVariableReferenceExpression)e).VariableName;
                        Shape shape;
                        if (!variables.TryGetValue(name, out shape))
                        {
                            throw new InvalidOperationException("The variable '" + name + "' is not in scope.");
                        }
                        return shape;
                    }
                case DbExpressionKind.Property:
                    {
                        DbPropertyExpression property = (DbPropertyExpression)e;
                        Record record = Value(property.Instance) as Record;
                        if (record == null)
                        {
                            throw NotSupported(e);
                        }
                        return record.Get(property.Property.Name);
                    }
                case DbExpressionKind.NewInstance:
                    {
                        DbNewInstanceExpression instance = (DbNewInstanceExpression)e;
                        if (instance.ResultType.EdmType is CollectionType)
                        {
                            throw NotSupported(e);
                        }
                        Record record = new Record();
                        int i = 0;
                        foreach (EdmProperty property in Properties(instance.ResultType.EdmType))
                        {
                            record.Add(property.Name, Value(instance.Arguments[i++]));
                        }
                        return record;
                    }
                case DbExpressionKind.Equals:
                    return Binary(e, " = ");
                case DbExpressionKind.NotEquals:
                    return Binary(e, " <> ");
                case DbExpressionKind.LessThan:
                    return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals:
                    return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan:
                    return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals:
                    return Binary(e, " >= ");
                case DbExpressionKind.And:
                    return Binary(e, " AND ");
                case DbExpressionKind.Or:
                    return Binary(e, " OR ");
                case DbExpressionKind.Not:
                    return new Column("(NOT " + Scalar(((DbNotExpression)e).Argument) + ")");
                case DbExpressionKind.Plus:
                    return Binary(e, " + ");
                case DbExpressionKind.Minus:
                    return Binary(e, " - ");
                case DbExpressionKind.Multiply:
                    return Binary(e, " * ");
                case DbExpressionKind.Divide:
                    return Binary(e, IsInteger(e.ResultType) ? " DIV " : " / ");
                case DbExpressionKind.Modulo:
                    return Binary(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return new Column("(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")");
                case DbExpressionKind.Like:
                    {
                        DbLikeExpression like = (DbLikeExpression)e;
                        string sql = "(" + Scalar(like.Argument) + " LIKE " + Scalar(like.Pattern);
                        if (like.Escape.ExpressionKind != DbExpressionKind.Null)
                        {
                            sql += " ESCAPE " + Scalar(like.Escape);
                        }
                        return new Column(sql + ")");
                    }
                case DbExpressionKind.IsNull:
                    {
                        Shape argument = Value(((DbIsNullExpression)e).Argument);
                        List<string> leaves = new List<string>();
                        Flatten(argument, null, leaves, null, null, null);
                        return new Column("(" + string.Join(" AND ", leaves.Select(l => l + " IS NULL")) + ")");
                    }
                case DbExpressionKind.IsEmpty:
                    return new Column("(NOT EXISTS (" + Render(Relational(((DbIsEmptyExpression)e).Argument, null)) + "))");
                case DbExpressionKind.Element:
                    {
                        Shape element = Subqueries(Relational(((DbElementExpression)e).Argument, null));
                        Record record = element as Record;
                        if (record != null && e.ResultType.EdmType is PrimitiveType && record.Fields.Count == 1)
                        {
                            // The element of a collection of one-column rows is that column.
                            return record.Fields[0].Value;
                        }
                        return element;
                    }
                case DbExpressionKind.Case:
                    {
                        DbCaseExpression c = (DbCaseExpression)e;
                        List<string> conditions = c.When.Select(Scalar).ToList();
                        return Case(conditions, c.Then.Select(Value).ToList(), Value(c.Else));
                    }
                case DbExpressionKind.Cast:
                    return new Column(Cast((DbCastExpression)e));
                case DbExpressionKind.Function:
                    return new Column(Function((DbFunctionExpression)e));
                default:
                    throw NotSupported(e);
            }
        }

        private Column Binary(DbExpression e, string op)
        {
            DbBinaryExpression binary = e as DbBinaryExpression;
            if (binary != null)
            {
                return new Column("(" + Scalar(binary.Left) + op + Scalar(binary.Right) + ")");
            }
            DbArithmeticExpression arithmetic = (DbArithmeticExpression)e;
            return new Column("(" + Scalar(arithmetic.Arguments[0]) + op + Scalar(arithmetic.Arguments[1]) + ")");
        }

        private static Shape Case(List<string> conditions, List<Shape> results, Shape otherwise)
        {
            if (otherwise is Column && results.All(r => r is Column))
            {
                StringBuilder sql = new StringBuilder("CASE");
                for (int i = 0; i < conditions.Count; i++)
                {
                    sql.Append(" WHEN ").Append(conditions[i]).Append(" THEN ").Append(((Column)results[i]).Sql);
                }
                sql.Append(" ELSE ").Append(((Column)otherwise).Sql).Append(" END");
                return new Column(sql.ToString());
            }
            // A structured CASE (e.g. a row or null) becomes one CASE per column.
            Record record = new Record();
            foreach (KeyValuePair<string, Shape> field in ((Record)otherwise).Fields)
            {
                record.Add(field.Key, Case(conditions, results.Select(r => ((Record)r).Get(field.Key)).ToList(), field.Value));
            }
            return record;
        }

        private static Shape NullOf(TypeUsage type)
        {
            if (type.EdmType is PrimitiveType)
            {
                return new Column("NULL");
            }
            Record record = new Record();
            foreach (EdmProperty property in Properties(type.EdmType))
            {
                record.Add(property.Name, NullOf(property.TypeUsage));
            }
            return record;
        }

        private string Cast(DbCastExpression e)
        {
            string argument = Scalar(e.Argument);
            PrimitiveType target = e.ResultType.EdmType as PrimitiveType;
            PrimitiveType source = e.Argument.ResultType.EdmType as PrimitiveType;
            if (target == null)
            {
                throw NotSupported(e);
            }
            if (source != null && IsIntegerKind(source.PrimitiveTypeKind) && IsIntegerKind(target.PrimitiveTypeKind))
            {
                // Widening or narrowing between integers: MySQL computes on 64 bits and the reader converts.
                return argument;
            }
            switch (target.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                    return "(" + argument + " <> 0)";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return "CAST(" + argument + " AS SIGNED)";
                case PrimitiveTypeKind.Decimal:
                    {
                        Facet precision;
                        Facet scale;
                        if (e.ResultType.Facets.TryGetValue("Precision", false, out precision) && precision.Value != null
                            && e.ResultType.Facets.TryGetValue("Scale", false, out scale) && scale.Value != null)
                        {
                            return "CAST(" + argument + " AS DECIMAL(" + precision.Value + ", " + scale.Value + "))";
                        }
                        return "CAST(" + argument + " AS DECIMAL(65, 30))";
                    }
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                    return "(" + argument + " + 0E0)";
                case PrimitiveTypeKind.String:
                    return "CAST(" + argument + " AS CHAR)";
                case PrimitiveTypeKind.DateTime:
                    return "CAST(" + argument + " AS DATETIME(6))";
                case PrimitiveTypeKind.Time:
                    return "CAST(" + argument + " AS TIME(6))";
                case PrimitiveTypeKind.Guid:
                    return "CAST(" + argument + " AS CHAR(36))";
                case PrimitiveTypeKind.Binary:
                    return "CAST(" + argument + " AS BINARY)";
                default:
                    throw new NotSupportedException("Casts to " + target.PrimitiveTypeKind + " are not supported by " + MySqlEfProviderFactory.InvariantName + ".");
            }
        }

        private string Constant(DbConstantExpression e)
        {
            if (constantsAsParameters)
            {
                string name = "p" + values.Count.ToString(CultureInfo.InvariantCulture);
                values.Add(new KeyValuePair<string, object>(name, e.Value));
                valueTypes.Add(e.ResultType);
                return "@" + name;
            }
            object value = e.Value;
            PrimitiveType type = (PrimitiveType)e.ResultType.EdmType;
            switch (type.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                    return (bool)value ? "1" : "0";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case PrimitiveTypeKind.Decimal:
                    return ((decimal)value).ToString(CultureInfo.InvariantCulture);
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                    {
                        double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                        if (double.IsNaN(d) || double.IsInfinity(d))
                        {
                            throw new NotSupportedException("MySQL has no literal for " + d.ToString(CultureInfo.InvariantCulture) + ".");
                        }
                        string text = value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture);
                        return text.IndexOfAny(new[] { 'E', 'e' }) >= 0 ? text : text + "E0";
                    }
                case PrimitiveTypeKind.String:
                    return StringLiteral((string)value);
                case PrimitiveTypeKind.Guid:
                    return StringLiteral(((Guid)value).ToString("D"));
                case PrimitiveTypeKind.DateTime:
                    {
                        DateTime dateTime = (DateTime)value;
                        string format = dateTime.Ticks % TimeSpan.TicksPerSecond == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.ffffff";
                        return "TIMESTAMP '" + dateTime.ToString(format, CultureInfo.InvariantCulture) + "'";
                    }
                case PrimitiveTypeKind.Time:
                    {
                        TimeSpan time = (TimeSpan)value;
                        return "TIME '" + (time < TimeSpan.Zero ? "-" : "") + ((long)Math.Abs(time.TotalHours)).ToString(CultureInfo.InvariantCulture)
                            + time.ToString(@"\:mm\:ss\.ffffff", CultureInfo.InvariantCulture) + "'";
                    }
                case PrimitiveTypeKind.Binary:
                    {
                        byte[] bytes = (byte[])value;
                        StringBuilder hex = new StringBuilder("X'");
                        foreach (byte b in bytes)
                        {
                            hex.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                        }
                        return hex.Append("'").ToString();
                    }
                default:
                    throw new NotSupportedException("Constants of type " + type.PrimitiveTypeKind + " are not supported by " + MySqlEfProviderFactory.InvariantName + ".");
            }
        }

        private static string StringLiteral(string value)
        {
            return "'" + value.Replace("\\", "\\\\").Replace("'", "''") + "'";
        }

        private string Function(DbFunctionExpression e)
        {
            EdmFunction function = e.Function;
            List<string> a = e.Arguments.Select(Scalar).ToList();
            if (function.NamespaceName != "Edm")
            {
                MetadataProperty niladic;
                if (function.MetadataProperties.TryGetValue("NiladicFunctionAttribute", false, out niladic) && niladic.Value is bool && (bool)niladic.Value)
                {
                    return StoreFunctionName(function);
                }
                return StoreFunctionName(function) + "(" + string.Join(", ", a) + ")";
            }
            switch (function.Name)
            {
                // Strings
                case "Concat": return "CONCAT(" + a[0] + ", " + a[1] + ")";
                case "Contains": return "(LOCATE(" + a[1] + ", " + a[0] + ") > 0)";
                case "StartsWith": return "(LEFT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "EndsWith": return "(RIGHT(" + a[0] + ", CHAR_LENGTH(" + a[1] + ")) = " + a[1] + ")";
                case "IndexOf": return "LOCATE(" + a[0] + ", " + a[1] + ")";
                case "Left": return "LEFT(" + a[0] + ", " + a[1] + ")";
                case "Right": return "RIGHT(" + a[0] + ", " + a[1] + ")";
                case "Length": return "CHAR_LENGTH(" + a[0] + ")";
                case "LTrim": return "LTRIM(" + a[0] + ")";
                case "RTrim": return "RTRIM(" + a[0] + ")";
                case "Trim": return "TRIM(" + a[0] + ")";
                case "Replace": return "REPLACE(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "Reverse": return "REVERSE(" + a[0] + ")";
                case "Substring": return "SUBSTRING(" + a[0] + ", " + a[1] + ", " + a[2] + ")";
                case "ToLower": return "LOWER(" + a[0] + ")";
                case "ToUpper": return "UPPER(" + a[0] + ")";

                // Dates and times
                case "Year": return "YEAR(" + a[0] + ")";
                case "Month": return "MONTH(" + a[0] + ")";
                case "Day": return "DAYOFMONTH(" + a[0] + ")";
                case "DayOfYear": return "DAYOFYEAR(" + a[0] + ")";
                case "Hour": return "HOUR(" + a[0] + ")";
                case "Minute": return "MINUTE(" + a[0] + ")";
                case "Second": return "SECOND(" + a[0] + ")";
                case "Millisecond": return "(MICROSECOND(" + a[0] + ") DIV 1000)";
                case "CurrentDateTime": return "NOW(6)";
                case "CurrentUtcDateTime": return "UTC_TIMESTAMP(6)";
                case "TruncateTime": return "CAST(DATE(" + a[0] + ") AS DATETIME)";
                case "CreateDateTime":
                    return "CAST(CONCAT(" + a[0] + ", '-', " + a[1] + ", '-', " + a[2] + ", ' ', " + a[3] + ", ':', " + a[4] + ", ':', " + a[5] + ") AS DATETIME(6))";
                case "AddYears": return DateAdd(a, "YEAR");
                case "AddMonths": return DateAdd(a, "MONTH");
                case "AddDays": return DateAdd(a, "DAY");
                case "AddHours": return DateAdd(a, "HOUR");
                case "AddMinutes": return DateAdd(a, "MINUTE");
                case "AddSeconds": return DateAdd(a, "SECOND");
                case "AddMilliseconds": return "DATE_ADD(" + a[0] + ", INTERVAL ((" + a[1] + ") * 1000) MICROSECOND)";
                case "AddMicroseconds": return DateAdd(a, "MICROSECOND");
                // The Diff functions count the unit boundaries crossed, not whole units.
                case "DiffYears": return "(YEAR(" + a[1] + ") - YEAR(" + a[0] + "))";
                case "DiffMonths": return "((YEAR(" + a[1] + ") * 12 + MONTH(" + a[1] + ")) - (YEAR(" + a[0] + ") * 12 + MONTH(" + a[0] + ")))";
                case "DiffDays": return "DATEDIFF(" + a[1] + ", " + a[0] + ")";
                case "DiffHours": return DateDiff(a, "HOUR", "%Y-%m-%d %H:00:00");
                case "DiffMinutes": return DateDiff(a, "MINUTE", "%Y-%m-%d %H:%i:00");
                case "DiffSeconds": return DateDiff(a, "SECOND", "%Y-%m-%d %H:%i:%s");
                case "DiffMilliseconds": return "(TIMESTAMPDIFF(MICROSECOND, " + a[0] + ", " + a[1] + ") DIV 1000)";
                case "DiffMicroseconds": return "TIMESTAMPDIFF(MICROSECOND, " + a[0] + ", " + a[1] + ")";

                // Numbers
                case "Abs": return "ABS(" + a[0] + ")";
                case "Ceiling": return "CEILING(" + a[0] + ")";
                case "Floor": return "FLOOR(" + a[0] + ")";
                case "Round": return "ROUND(" + string.Join(", ", a) + ")";
                case "Truncate": return "TRUNCATE(" + a[0] + ", " + (a.Count > 1 ? a[1] : "0") + ")";
                case "Power": return "POW(" + a[0] + ", " + a[1] + ")";
                case "BitwiseAnd": return "CAST((" + a[0] + " & " + a[1] + ") AS SIGNED)";
                case "BitwiseOr": return "CAST((" + a[0] + " | " + a[1] + ") AS SIGNED)";
                case "BitwiseXor": return "CAST((" + a[0] + " ^ " + a[1] + ") AS SIGNED)";
                case "BitwiseNot": return "CAST(~" + a[0] + " AS SIGNED)";

                case "NewGuid": return "UUID()";
                default:
                    throw new NotSupportedException("The function Edm." + function.Name + " is not supported by " + MySqlEfProviderFactory.InvariantName + ".");
            }
        }

        private static string DateAdd(List<string> a, string unit)
        {
            return "DATE_ADD(" + a[0] + ", INTERVAL " + a[1] + " " + unit + ")";
        }

        private static string DateDiff(List<string> a, string unit, string truncation)
        {
            return "TIMESTAMPDIFF(" + unit + ", DATE_FORMAT(" + a[0] + ", '" + truncation + "'), DATE_FORMAT(" + a[1] + ", '" + truncation + "'))";
        }

        private static string StoreFunctionName(EdmFunction function)
        {
            MetadataProperty property;
            string name = function.MetadataProperties.TryGetValue("StoreFunctionNameAttribute", false, out property) && property.Value is string
                ? (string)property.Value
                : function.Name;
            MetadataProperty builtIn;
            if (function.MetadataProperties.TryGetValue("BuiltInAttribute", false, out builtIn) && builtIn.Value is bool && (bool)builtIn.Value)
            {
                return name.ToUpperInvariant();
            }
            return Quote(name);
        }

        #endregion

        #region Helpers

        private Shape Bind(string name, Shape shape)
        {
            Shape previous;
            variables.TryGetValue(name, out previous);
            variables[name] = shape;
            return previous;
        }

        private void Unbind(string name, Shape previous)
        {
            if (previous == null)
            {
                variables.Remove(name);
            }
            else
            {
                variables[name] = previous;
            }
        }

        private string NewAlias(string hint)
        {
            string alias = hint;
            for (int i = 1; !aliases.Add(alias); i++)
            {
                alias = hint + "_" + i.ToString(CultureInfo.InvariantCulture);
            }
            return alias;
        }

        private static string TableSql(EntitySetBase set)
        {
            MetadataProperty definingQuery;
            if (set.MetadataProperties.TryGetValue("DefiningQuery", false, out definingQuery) && definingQuery.Value is string
                && !string.IsNullOrEmpty((string)definingQuery.Value))
            {
                return "(" + definingQuery.Value + ")";
            }
            // The SSDL Schema attribute is ignored: the database is the one of the connection string.
            MetadataProperty table;
            string name = set.MetadataProperties.TryGetValue("Table", false, out table) && table.Value is string && !string.IsNullOrEmpty((string)table.Value)
                ? (string)table.Value
                : set.Name;
            return Quote(name);
        }

        private static IEnumerable<EdmProperty> Properties(EdmType type)
        {
            RowType row = type as RowType;
            if (row != null)
            {
                return row.Properties;
            }
            StructuralType structural = type as StructuralType;
            if (structural == null)
            {
                throw new NotSupportedException("The type " + type.Name + " has no columns.");
            }
            return structural.Members.OfType<EdmProperty>();
        }

        private static bool IsConstant(DbExpression e)
        {
            return e.ExpressionKind == DbExpressionKind.Constant || e.ExpressionKind == DbExpressionKind.ParameterReference || e.ExpressionKind == DbExpressionKind.Null;
        }

        private static bool IsInteger(TypeUsage type)
        {
            PrimitiveType primitive = type.EdmType as PrimitiveType;
            return primitive != null && IsIntegerKind(primitive.PrimitiveTypeKind);
        }

        private static bool IsIntegerKind(PrimitiveTypeKind kind)
        {
            return kind == PrimitiveTypeKind.Byte || kind == PrimitiveTypeKind.SByte || kind == PrimitiveTypeKind.Int16
                || kind == PrimitiveTypeKind.Int32 || kind == PrimitiveTypeKind.Int64;
        }

        internal static string Quote(string identifier)
        {
            return "`" + identifier.Replace("`", "``") + "`";
        }

        private static NotSupportedException NotSupported(DbExpression e)
        {
            return new NotSupportedException("The expression kind " + e.ExpressionKind + " is not supported by " + MySqlEfProviderFactory.InvariantName + ".");
        }

        #endregion
    }
}
