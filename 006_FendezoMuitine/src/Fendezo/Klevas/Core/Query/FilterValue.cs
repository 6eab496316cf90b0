namespace Fendezo.Klevas.Core.Query
{
    public class FilterValue
    {
        public FilterValue()
        {
        }

        public FilterValue(object value)
        {
            ValueObject = value;
        }

        public FilterValue(object value1, object value2)
        {
            ValueObject = value1;
            Value2 = value2;
        }

        public object ValueObject { get; set; }

        /// <summary>
        /// The value, or the lower bound of a range.
        /// </summary>
        public object Value1
        {
            get => ValueObject;
            set => ValueObject = value;
        }

        /// <summary>
        /// The upper bound of a range.
        /// </summary>
        public object Value2 { get; set; }
    }
}
