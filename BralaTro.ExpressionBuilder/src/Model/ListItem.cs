/*
 * Name/value pair used as metadata, provider items and builder results; constructors that omit the
 * name or value leave it null.
 */
namespace BralaTro.ExpressionBuilder.Model
{
    public class ListItem
    {
        public ListItem() {}
        public ListItem(string name)
        {
            Name = name;
        }
        public ListItem(string name, object value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
