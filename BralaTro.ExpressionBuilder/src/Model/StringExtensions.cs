/*
 * String helpers that treat null as empty: QuotedValue wraps the value in double quotes (null
 * gives two quote characters), while NonQuotedValue strips every double quote anywhere in the
 * string, not only at the ends.
 */
namespace BralaTro.ExpressionBuilder.Model
{
    public static class StringExtensions
    {
        public static string QuotedValue(this string value)
        {
            value = value != null ? value : string.Empty;
            return ("\"" + value + "\"");
        }
        public static string NonQuotedValue(this string value)
        {
            value = value != null ? value : string.Empty;
            return (value.Replace("\"", string.Empty));
        }
    }
}
