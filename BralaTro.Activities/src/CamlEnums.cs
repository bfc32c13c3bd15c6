namespace BralaTro.Activities
{
    /// <summary>
    /// CAML comparison operators; the name is the element that CamlElements.WhereElement writes.
    /// </summary>
    public enum ComparisonOperatorEnum
    {
        Eq,
        Neq,
        Gt,
        Lt,
        Geq,
        Leq,
        Contains,
        BeginsWith
    }

    /// <summary>
    /// CAML value types, the Type attribute of a Value element.
    /// </summary>
    public enum SharePointTypeEnum
    {
        Text,
        Number,
        Integer,
        Boolean,
        DateTime,
        Choice
    }

    /// <summary>
    /// CAML logical operators that join Where clauses.
    /// </summary>
    public enum LogicalOperatorEnum
    {
        And,
        Or
    }
}
