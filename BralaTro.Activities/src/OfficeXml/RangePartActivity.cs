namespace BralaTro.Activities.OfficeXml
{
    /// <summary>
    /// A content part that refers to a cell of a workbook: NamedRange is the sheet name, Reference
    /// the cell reference.
    /// </summary>
    public sealed class RangePartActivity : ContentPart
    {
    }
}
