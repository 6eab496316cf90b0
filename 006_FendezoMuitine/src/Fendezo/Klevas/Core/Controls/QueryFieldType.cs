namespace Fendezo.Klevas.Core.Controls
{
	/// <summary>
	/// The kind of value a list column or query field shows.
	/// </summary>
	public enum QueryFieldType
	{
		Default,
		String,
		Text,
		Char,
		Code,
		FormattedString,
		Int,
		Integer,
		Number,
		Numeric,
		NUMERIC,
		Decimal,
		Decimal3,
		Double,
		Float,
		Currency,
		Money,
		Bool,
		Boolean,
		Checkbox,
		Date,
		DateTime,
		DATETIME,
		DateOrBrankDate,
		LocalTime,
		Entry,
		ReferenceEntry,
		AutoComplete,
		ValueDescriptionList,
		RowType,
		QueryFieldString,
		QueryFieldDecimal,
		QueryFieldMoney
	}
}
