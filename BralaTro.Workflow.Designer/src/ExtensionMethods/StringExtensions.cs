/*
 * Wraps a string in double quotes, turning null into an empty quoted string.
 */
namespace BralaTro.ExtensionMethods
{
    public static class StringExtensions
    {

        public static string QuotedValue(this string value)
        {
            value = value != null ? value : ""; // Blank not Nothing
            return "\"" + value + "\"";

        }

    }

}
