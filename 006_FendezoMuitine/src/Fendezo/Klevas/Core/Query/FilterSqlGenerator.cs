namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// The filter part of the SQL. Filters that need a UNION of several selects are not made by
    /// this generator, so HasUnions is false and the SQL is a single select.
    /// </summary>
    public class FilterSqlGenerator
    {
        public FilterSqlGenerator(QuerySqlGeneratorCore generator)
        {
            Generator = generator;
        }

        public QuerySqlGeneratorCore Generator { get; }

        public bool HasUnions => false;

        public string GenerateUnionString(string selectFromString, string groupString, bool ignoreSorts, string limitedSelectFromString) =>
            selectFromString + groupString;

        public string GenerateConvertedUnionExpression() => "";
    }
}
