using System.Activities.Presentation;

namespace BralaTro.Activities.Designers
{
    /// <summary>
    /// Designer of a CAML Where clause.
    /// </summary>
    public class QueryDesigner : ActivityDesigner
    {
    }

    /// <summary>
    /// Designer of the SQL Azure view selection.
    /// </summary>
    public class SelectDataTableDesigner : ActivityDesigner
    {
    }
}

namespace BralaTro.Activities.Designers.OfficeXml
{
    /// <summary>
    /// Designer of a content part: a content control or a cell reference.
    /// </summary>
    public class ContentPartDesigner : ActivityDesigner
    {
    }

    /// <summary>
    /// Designer of DocumentParts and the content parts it holds.
    /// </summary>
    public class DocumentPartsDesigner : ActivityDesigner
    {
    }
}
