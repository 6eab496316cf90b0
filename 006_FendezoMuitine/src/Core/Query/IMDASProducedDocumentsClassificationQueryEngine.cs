/*
 * Acts as one query engine in front of several sub-queries, keeping one QueryEngine per
 * IMDASD44Destination in a dictionary. AddForDestination fills that dictionary, and the execute
 * methods iterate it, so it must be populated first. ExecuteGroupSummary reports one row per
 * destination. ExecuteDataSet either runs the sub-query for the destination read from the group
 * header, or, when there is no header, runs every sub-query and merges their "resultset" rows into
 * the first non-null result.
 */
using Fendezo.Framework.Core.Application;
using Fendezo.Klevas.Core.Query;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Basic.Classification.iMDASclassification;
using Fendezo.Muitine.Customs;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fendezo.Muitine.Core.Query
{
    public partial class IMDASProducedDocumentsClassificationQueryEngine : QueryEngine
    {
        /// <summary>
        /// A destination gets an entry only if AddForDestination found a list type for it.
        /// </summary>
        private Dictionary<IMDASD44Destination, QueryEngine> queries;

        /// <summary>
        /// Builds a two-column table with one row per registered destination; COUNT is always
        /// written as 0.
        /// </summary>
        public override DataRowCollection ExecuteGroupSummary(LimitExecuteMode mode = LimitExecuteMode.AddToLimitString)
        {
            DataArgs result;
            result.data = new DataTable();

            result.data.Columns.AddRange(new[]
            {
                new DataColumn()
                {
                    AllowDBNull = false,
                    AutoIncrement = false,
                    ColumnName = "COUNT",
                    DataType = typeof(int),
                    ReadOnly = false,
                    Unique = false
                },
                new DataColumn()
                {
                    AllowDBNull = false,
                    AutoIncrement = false,
                    ColumnName = "DESTINATION",
                    DataType = typeof(int),
                    ReadOnly = false,
                    Unique = false
                },
            });

            // Row order follows the dictionary's enumeration order.
            foreach (var item in queries)
            {
                AddRow(item.Key, ref result);
            }

            return result.data.Rows;
        }

        public override DataSet ExecuteDataSet(LimitExecuteMode mode, QueryResult groupResult = null, bool isExplainMode = false)
        {
            GroupDataArgs groupArgs;
            groupArgs.groupResult = groupResult;
            // A missing groupResult or a null Header both count as "no groups".
            bool hasGroups = groupArgs.groupResult?.Header != null;

            if (!hasGroups)
                return CombineAllResults();

            var destination = GetDestination(ref groupArgs);
            return ExecuteByDestination(destination);
        }

        private DataSet ExecuteByDestination(IMDASD44Destination destination)
        {
            // A destination with no registered sub-query yields null rather than an empty DataSet.
            if (!queries.TryGetValue(destination, out QueryEngine queryEngine))
                return null;

            // For a group, the quick search is cleared and select-all is forced, so the whole list
            // for that destination is returned regardless of this engine's search text.
            queryEngine.QuickSearchText = "";
            queryEngine.LetSelectAllRecords = true;
            queryEngine.CurrentSetting.SelectAllRecords = 1;
            return queryEngine.ExecuteDataSet(LimitExecuteMode.AddToLimitString);
        }

        private DataSet CombineAllResults()
        {
            DataSet ds = null;
            DataTable table = null;
            foreach (var queryItem in queries)
            {
                var query = queryItem.Value;
                // In the merged case, this engine's quick search text is passed on to each
                // sub-query.
                query.QuickSearchText = QuickSearchText;
                var set = query.ExecuteDataSet(LimitExecuteMode.AddToLimitString);
                
                // A sub-query returning null is skipped and contributes no rows.
                if (set == null)
                {

                }
                else if (ds == null)
                {
                    // The first non-null DataSet becomes the combined result, so later rows are
                    // appended into that sub-query's own "resultset" table.
                    ds = set;
                    table = ds.Tables["resultset"];
                }
                else
                {
                    var newRows = set.Tables["resultset"].Rows;
                    foreach (DataRow row in newRows)
                        CopyDataRowToDataTable(table, row);
                }
            }
            // Null when the dictionary is empty or every sub-query returned null.
            return ds;
        }

        internal void InitializeGroups()
        {
            // Groups results by DESTINATION in descending order, with a header on the same field.
            Groups.Add(new GroupItem(
                CurrentSetting,
                Fields["DESTINATION"],
                QuerySortType.Desc
            ));

            GroupHeaders.Add(new GroupHeaderItem(CurrentSetting, Fields["DESTINATION"]));
        }


        private void AddForDestination(IMDASD44Destination destination, ref QueryCreationArgs a)
        {
            // When no list type exists for the document and destination, no sub-query is added.
            var listType = D44IMDASReferenceItem.GetListType(a.bd, destination);
            if (listType == null)
                return;


            // The generic classification template is closed over the destination's list type.
            var newTemplate = QueryViewTemplateCreator.Create(typeof(QueryClassificationTemplate<>), listType);
            QueryEngine newQuery = new QueryEngine(a.environment, newTemplate, false, true);

            newQuery.Initialize();
            // Dictionary.Add throws if the same destination is added twice.
            queries.Add(destination, newQuery);
        }

        private static void AddRow(IMDASD44Destination key, ref DataArgs a)
        {
            var row = a.data.NewRow();

            row["COUNT"] = 0;
            row["DESTINATION"] = (int)key;

            a.data.Rows.Add(row);
        }

        /// <summary>
        /// Copies values by column position through ItemArray, so the destination table needs
        /// columns in the same order and of compatible types. The source row is left unchanged.
        /// </summary>
        internal static void CopyDataRowToDataTable(DataTable destinationTable, DataRow sourceRow)
        {
            var newRow = destinationTable.NewRow();
            newRow.ItemArray = sourceRow.ItemArray;
            destinationTable.Rows.Add(newRow);
        }

        private static IMDASD44Destination GetDestination(ref GroupDataArgs a)
        {
            try
            {
                // Any exception while reading or converting the header value falls through to the
                // default destination.
                var value = a.groupResult?.Header["DESTINATION"];
                // The cast from int does not check that the number is a defined destination value.
                return (IMDASD44Destination)Convert.ToInt32(value);
            }
            catch
            {

            }

            return IMDASD44Destination.ZinybiniuInterneDuomenuSistema_Dokumentai;
        }

        private struct QueryCreationArgs
        {
            public BDDocument bd;
            public ApplicationEnvironmentCore environment;
        }

        private struct DataArgs
        {
            public DataTable data;
        }

        private struct GroupDataArgs
        {
            public QueryResult groupResult;
        }
    }
}
