/*
 * Assembles SQL statements for a query engine from clause strings that are already built.
 * GenerateSqlSentence joins the select, from, where, group, sort and limit clauses. For databases
 * with MS-style limits, the limit text is moved to just after SELECT. When the filter generator
 * reports unions, the method either builds a union statement with a sort generated in union mode,
 * or swaps the where clause for the filter's converted union expression. Parameters are created
 * through the engine's database.
 */
using System;
using System.Data.Common;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Generador de SQL para consultas
    /// </summary>
    public class QuerySqlGenerator : QuerySqlGeneratorCore
    {
        public QuerySqlGenerator(QueryEngineCore engine)
            : base(engine)
        {

        }

        protected override DbParameter GetSqlParameter(string parameterName, object parameterValue)
        {
            return Engine.Environment.Database.GetDbParameter(parameterName, parameterValue);
        }

        protected override string GenerateSort(TemplateField item, QuerySortType sortType)
        {
            var srt = "ASC";

            if (sortType == QuerySortType.Descending) srt = "DESC";

            if (isUnionMode)
                return GetBgRegex().Replace(item.ResultFieldName, item.Prefix) + " " + srt;

            // Text matched by GetBgRegex in the result field name is replaced with the field's
            // Prefix, then " ASC" or " DESC" is appended.
            return GetBgRegex().Replace(item.ResultFieldName, item.Prefix) + " " + srt;
        }

        public override string GenerateSqlSentence(
            string selectString,
            string fromString,
            string whereString,
            string groupString,
            string sortString = "",
            string limitString = "",
            bool createUnions = false,
            bool ignoreUnions = false,
            bool ignoreSorts = false)
        {
            Clear();

            // The select text is kept before the limit is moved in, because the union branch
            // passes this unlimited form as a separate argument.
            string tmp = selectString;

            if (Engine.Environment.Database.IsMsStyleLimit)
            {
                // Example: select "SELECT a, b " with limit "TOP 10 " becomes "SELECT TOP 10 a, b
                // ", and the limit clause at the end is then dropped.
                selectString = IncorporateLimitIntoSelect(selectString, limitString);
                limitString = "";
            }

            // Plain concatenation is used when the filter has no unions or the caller ignores
            // them. Nothing is inserted between clauses, so each clause must carry its own
            // keywords and spacing.
            if (!FilterSqlGenerator.HasUnions | ignoreUnions)
            {
                return selectString + fromString + whereString + groupString + sortString + limitString;
            }
            else
            {
                string result;

                if (createUnions)
                {
                    string sortStr = "";

                    if (!ignoreSorts)
                    {
                        // isUnionMode is true only while this union sort is generated, and is
                        // reset straight after.
                        isUnionMode = true;
                        sortStr = Generate(Engine.DefaultSort, Engine.Groups, Engine.Sort);
                        isUnionMode = false;
                    }

                    // The sort string is appended after the whole union text, not inside any
                    // single branch.
                    result = FilterSqlGenerator.GenerateUnionString(
                        tmp + fromString, groupString, ignoreSorts, selectString + fromString) + sortStr;
                }
                else
                {
                    // Without createUnions, the caller's where clause is discarded and replaced by
                    // the filter's converted union expression.
                    whereString = FilterSqlGenerator.GenerateConvertedUnionExpression();
                    result = selectString + fromString + whereString + groupString + sortString + limitString;
                }

                return result;
            }
        }
        
        private string IncorporateLimitIntoSelect(string selectString, string limitString)
        {
            var result = "SELECT " + limitString;

            // The prefix is stripped only when the text starts with exactly "SELECT "
            // (case-sensitive). Otherwise the whole text follows the inserted "SELECT " and limit.
            if ("SELECT ".Length > 0 && selectString.StartsWith("SELECT "))
                selectString = selectString.Substring("SELECT ".Length);

            result += selectString;

            return result;
        }
    }
}
