/*
 * Query template for an ORM entity type T. Its field list, keys, default columns, sorting and
 * system identifiers all come from a QueryViewBuilder created over a new T. SetKeyInfo creates
 * that builder, so it must run before DefaultItems, DefaultSetting, ExecuteType or the system Guid
 * properties, all of which read it. Templates nested under a parent qualify their fields with the
 * builder's table name. The formatter, filter, option and saved-setting hooks are left empty.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Application;
using Fendezo.Muitine.Core.Orm;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace Fendezo.Klevas.Core.Query
{
    public class QueryViewTemplate<T> : QueryTemplate where T: OrmEntityRow, new()
    {
        #region Constructors

        public QueryViewTemplate() : base() { }
        public QueryViewTemplate(QueryTemplateCore parent, string prefix, string caption, string joinExpression) : base(parent, prefix, caption, joinExpression)
        {
            // Only templates with a parent use the prefix; the parameterless constructor leaves
            // UsePrefix false.
            UsePrefix = Parent != null;
        }

        #endregion

        #region Properties
        private QueryViewBuilder viewBuilder;

        public override string Title => Lang.GetString("SARASOFORMOS_PADAS");

        public QueryViewBuilder ViewBuilder => viewBuilder;

        public bool UsePrefix { get; set; } = false;
        #endregion

        #region Methods

        protected override string SystemPickerGuid => viewBuilder.GetSystemPickerGuid();

        protected override string SystemFilterGuid => viewBuilder.GetSystemFilterGuid();

        protected override string SystemGuid => viewBuilder.GetSystemGuid();

	    public override QueryExecuteType ExecuteType => viewBuilder.GetExecuteType();

	    /// <summary>
	    /// Each field's table name is chosen in turn: the builder's table name when prefixed,
	    /// otherwise the view's main table name, or an empty name when that is blank or whitespace.
	    /// </summary>
	    protected override void DefaultItems()
        {
			FromExpression = viewBuilder.GetFromExpression(UsePrefix);
			GroupExpression = viewBuilder.GetGroupExpression(UsePrefix);
			string tableName = viewBuilder.GetTableName();
			string viewMainTableName = viewBuilder.GetViewMainTableName();

			var fields = viewBuilder.GetQueryFields();
            foreach (Field field in fields)
            {
                TemplateField templateField;
                if (UsePrefix)
                    templateField = TemplateField.FromFieldAttribute(this, field, tableName);
                else if(!string.IsNullOrWhiteSpace(viewMainTableName))
                    templateField = TemplateField.FromFieldAttribute(this, field, viewMainTableName);
                else
                    templateField = TemplateField.FromFieldAttribute(this, field, "");


                Items.Add(templateField);
            }

        }

        protected override void SetKeyInfo()
        {
            viewBuilder = new QueryViewBuilder(EnvironmentCore, new T());
            // The key and, when present, the search key take this template's prefix. A view
            // without a separate search key searches by the key field itself.
            KeyField = (KeyObject)viewBuilder.GetKeyField();
            KeyField.Prefix = Prefix;
            SearchKeyField = viewBuilder.GetSearchKeyField();
            if (SearchKeyField == null)
                SearchKeyField = KeyField;
            else
                SearchKeyField.Prefix = Prefix;

            QueryId = viewBuilder.GetQueryId();


        }

        protected override void FullItems()
        {
            
        }

        protected override void DefaultSetting(QuerySettingCore setting)
        {

            // Each column with a negative ColumnIndex is set to the column count before ordering.
            // With three columns indexed 1, -1 and 0, the -1 becomes 3, so the order is 0, 1, 3.
            // OrderBy keeps equal indexes in their original order.
            var defaultFields = viewBuilder.GetDefaultColumns();
		    var count = defaultFields.Count();
		    foreach (Field item in defaultFields)
		    {
        	    if (item.ColumnIndex < 0)
                	item.ColumnIndex = count;
		    }

	        defaultFields = defaultFields.OrderBy(item => item.ColumnIndex);

            foreach (Field field in defaultFields)
            {
                ColumnItem column = ColumnItem.FromFieldAttribute(this, field);

                setting.Columns.Add(column);
            }

            var defaultSortColumns = viewBuilder.GetDefaultSortColumns();
            foreach (Field field in defaultSortColumns)
            {
                SortItem sort = SortItem.FromFieldAttribute(this, field);

                setting.Sort.Add(sort);
            }

            // Load order and quick-filter visibility come from the builder. Every view also gets
            // auto-save, run on load, a 50-record limit and landscape printing.
            setting.LoadRecordsType = viewBuilder.GetLoadRecordsOrder();
            setting.IsQuickFilterHidden = viewBuilder.GetIsQuickFilterHidden();
            setting.AutoSave = true;

            setting.RunOnload = true;
            setting.Limit = 50;

            setting.Print.PageOrientation = QueryPageOrientation.Landscape;
        }

        protected override void SetOptions()
        {
            
        }

        public override bool IsQuickSearchBySetting => true;
        
        protected override void DefineQuickSearch()
        {
            // Quick search takes the fields of the default columns whose type is 0 or NUMERIC.
            var searchFields = DefaultColumns.Where(item => Utilities.Utilities.InList(item.Field.Type, 0, QueryFieldType.NUMERIC)).Select(item => item.Field);
            foreach (var item in searchFields)
                QuickSearch.Add(item);
                
        }

        protected override void DefineFormatters()
        {
            
        }

        protected override void DefineQuickFilters()
        {
            
        }

        protected override void DefineEmptyFilters()
        {
            
        }

        public override Type GetOrmType()
        {
            // Returns T, the entity type the view builder was created over.
            return typeof(T);
        }
        #endregion

        protected override void InitializeSavedSettings()
        {
            
        }
    }
}
