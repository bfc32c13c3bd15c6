/*
 * Property bag for a named range: its name, value, content part, and root, table and embedded
 * flags, with no behaviour.
 */
namespace BralaTro.ExpressionBuilder.Model
{
    public class NamedRange
    {
        public string Name { get; set; }
        public object Value { get; set; }
        public object ContentPart { get; set; }
        public bool IsRoot { get; set; }
        public bool HasTable { get; set; }
        public bool IsEmbedded { get; set; }
    }
}
