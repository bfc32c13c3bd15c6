/*
 * Exercises the workflow activities end to end. Each test either writes a Word and Excel file into
 * a temporary folder and publishes them through Site.Serve, or starts the Sql fixture. It then
 * runs activities with WorkflowInvoker and reads their output dictionaries by key. ServeDocuments,
 * ContentControl and ReadParts work together so that a DocumentParts activity over the served
 * library can take child part activities. The SharePoint tests share the served site between an
 * add and a later query. The SQL tests build a SqlConnectionStringBuilder with
 * ConnectionBuilderActivity before passing it to the select or metadata helpers.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using BralaTro.Activities;
using BralaTro.Activities.OfficeXml;
using BralaTro.Activities.SharePointCSOM;
using BralaTro.Activities.SharePointCSOM.Caml;
using BralaTro.Activities.SQLAzure;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using ContentPart = BralaTro.Activities.ContentPart;
using Run = DocumentFormat.OpenXml.Wordprocessing.Run;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;

namespace BralaTro.Tests
{
    public class ActivitiesTests
    {
        /// <summary>
        /// Writes a Word file and a one-sheet workbook, then serves both as library items. The Word
        /// file has four content controls: a tagged block, an untagged block, an inline control
        /// inside a paragraph, and a tagged block holding a table whose cell has its own inline
        /// control. Returns the folder it created.
        /// </summary>
        private static string ServeDocuments()
        {
            // GetRandomFileName gives a fresh folder on every call, so tests that each call
            // ServeDocuments do not share files.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            using (WordprocessingDocument document = WordprocessingDocument.Create(Path.Combine(folder, "Budget.docx"), WordprocessingDocumentType.Document))
            {
                document.AddMainDocumentPart().Document = new Document(new Body(
                    ContentControl("Owner", new Paragraph(new Run(new Text("Anna Lind")))),
                    new SdtBlock(new SdtProperties(), new SdtContentBlock(new Paragraph(new Run(new Text("untagged"))))),
                    new Paragraph(new SdtRun(new SdtProperties(new Tag { Val = "Budget" }), new SdtContentRun(new Run(new Text("1200"))))),
                    ContentControl("Summary", new Table(new TableRow(new TableCell(new Paragraph(
                        new SdtRun(new SdtProperties(new Tag { Val = "Note" }), new SdtContentRun(new Run(new Text("On track")))))))))));
            }
            using (SpreadsheetDocument workbook = SpreadsheetDocument.Create(Path.Combine(folder, "Budget.xlsx"), SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbookPart = workbook.AddWorkbookPart();
                // Shared strings are indexed from zero, so B1's value "1" refers to the second
                // item, and the range test expects that resolved text.
                workbookPart.AddNewPart<SharedStringTablePart>().SharedStringTable = new SharedStringTable(
                    new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text("Draft")),
                    new SharedStringItem(new DocumentFormat.OpenXml.Spreadsheet.Text("Approved")));
                WorksheetPart sheetPart = workbookPart.AddNewPart<WorksheetPart>();
                // A1 has no DataType, so its value is a plain number. C1 and D1 are Boolean cells
                // stored as 1 and 0, which the range test reads back as TRUE and FALSE. Every cell
                // past D1, such as E9, is absent.
                sheetPart.Worksheet = new Worksheet(new SheetData(new Row(
                    new Cell { CellReference = "A1", CellValue = new CellValue("1200") },
                    new Cell { CellReference = "B1", DataType = CellValues.SharedString, CellValue = new CellValue("1") },
                    new Cell { CellReference = "C1", DataType = CellValues.Boolean, CellValue = new CellValue("1") },
                    new Cell { CellReference = "D1", DataType = CellValues.Boolean, CellValue = new CellValue("0") })));
                // The sheet's Id must be the relationship id of sheetPart, or the workbook's sheet
                // entry would point at no worksheet. The sheet name is what
                // RangePartActivity.NamedRange selects.
                workbookPart.Workbook = new Workbook(new Sheets(new Sheet { Name = "Budget", SheetId = 1, Id = workbookPart.GetIdOfPart(sheetPart) }));
            }
            // Inserts two Item entries directly after the TeamSite template's File item by string
            // replacement. Their Title attributes become each document's Title metadata, which the
            // first test checks for Budget.docx.
            Site.Serve(Site.TeamSite.Replace("Type='File' />", "Type='File' /><Item File='Budget.docx' Title='Budget' /><Item File='Budget.xlsx' Title='Figures' />"), folder);
            return folder;
        }

        /// <summary>
        /// Wraps content in a block-level content control whose Tag carries the name that the
        /// activities use to look it up.
        /// </summary>
        private static SdtBlock ContentControl(string tag, OpenXmlElement content)
        {
            return new SdtBlock(new SdtProperties(new Tag { Val = tag }), new SdtContentBlock(content));
        }

        /// <summary>
        /// Runs a DocumentParts activity against the served library with each part added as a child
        /// activity, in the order given. Returns the workflow's output arguments keyed by name.
        /// </summary>
        private static IDictionary<string, object> ReadParts(string documentName, params ContentPart[] parts)
        {
            var documentParts = new DocumentParts { Url = Site.Url, LibraryTitle = "Shared Documents", DocumentName = documentName };
            foreach (ContentPart part in parts)
                documentParts.Activities.Add(part);
            return WorkflowInvoker.Invoke(documentParts);
        }

        [Fact]
        public void DocumentPartsReadsContentControlsByTagAndTheDocumentsItem()
        {
            ServeDocuments();

            // A tag with no matching control still yields an entry with empty text rather than an
            // exception.
            var outputs = ReadParts("Budget.docx",
                new ContentControlPartActivity { Reference = "Budget" },
                new ContentControlPartActivity { Reference = "Missing" },
                new ContentControlPartActivity { Reference = "Owner" });

            var parts = (Dictionary<string, string>)outputs["ContentParts"];
            Assert.Equal("1200", parts["Budget"]);
            Assert.Equal("", parts["Missing"]);
            Assert.Equal("Anna Lind", parts["Owner"]);
            // ArgFileMetaData carries the document's list item fields: Title comes from the served
            // Item entry, and FileRef joins the library and file name.
            var metadata = (Dictionary<string, object>)outputs["ArgFileMetaData"];
            Assert.Equal("Budget", metadata["Title"]);
            Assert.Equal("/Shared Documents/Budget.docx", metadata["FileRef"]);
            Assert.NotNull(outputs["ArgFileInformation"]);
        }

        [Fact]
        public void ContentControlsTellEmbeddedAndTableControls()
        {
            ServeDocuments();

            // The untagged control has no Name, so it is filtered out first; ToDictionary would
            // throw on a null key.
            var controls = Common.ContentControls(Site.Url, "Budget.docx", "Shared Documents").Where(c => c.Name != null).ToDictionary(c => c.Name);

            // Owner sits directly in the body, so it is a root control. Budget sits inside a
            // paragraph, and Note sits inside Summary's table.
            Assert.True(controls["Owner"].IsRoot);
            Assert.False(controls["Budget"].IsRoot);
            Assert.True(controls["Summary"].HasTable);
            Assert.True(controls["Note"].IsEmbedded);
            Assert.False(controls["Owner"].IsEmbedded || controls["Owner"].HasTable);
        }

        [Fact]
        public void DocumentPartsReadsNumberSharedStringAndBooleanCells()
        {
            ServeDocuments();

            var outputs = ReadParts("Budget.xlsx",
                new RangePartActivity { NamedRange = "Budget", Reference = "A1" },
                new RangePartActivity { NamedRange = "Budget", Reference = "B1" },
                new RangePartActivity { NamedRange = "Budget", Reference = "C1" },
                new RangePartActivity { NamedRange = "Budget", Reference = "D1" },
                new RangePartActivity { NamedRange = "Budget", Reference = "E9" });

            // E9 lies outside the single written row, so it reads as empty text.
            Assert.Equal(new Dictionary<string, string> { { "A1", "1200" }, { "B1", "Approved" }, { "C1", "TRUE" }, { "D1", "FALSE" }, { "E9", "" } },
                (Dictionary<string, string>)outputs["ContentParts"]);
            // A NamedRange that names no sheet in the workbook throws an ArgumentException out of
            // WorkflowInvoker.
            Assert.Throws<ArgumentException>(() => ReadParts("Budget.xlsx", new RangePartActivity { NamedRange = "Sheet9", Reference = "A1" }));
        }

        [Fact]
        public void WhereElementWritesOneEscapedComparison()
        {
            // Line breaks and double spaces are removed before comparing, so only the element
            // structure and the escaping of < as &lt; are checked, not the formatting.
            Assert.Equal("<Where><Lt><FieldRef Name=\"Hours\" /><Value Type=\"Text\">a&lt;b</Value></Lt></Where>",
                CamlElements.WhereElement("Lt", "Hours", "Text", "a<b").Replace("\r\n", "").Replace("\n", "").Replace("  ", ""));
        }

        [Fact]
        public void AddedItemIsFoundByItsCamlWhereClauses()
        {
            Site.Serve(Site.TeamSite);

            // Adds an item with Hours 9 to the Tasks list of the served site; the query below runs
            // against the same served state.
            WorkflowInvoker.Invoke(new SharePointAddItem
            {
                Url = Site.Url,
                ListTitle = "Tasks",
                FieldValues = new InArgument<Dictionary<string, object>>(new Dictionary<string, object> { { "Title", "Risk log" }, { "Hours", 9 } })
            });
            var query = new SharePointItems { Url = Site.Url, ListTitle = "Tasks" };
            // Each CamlWhere child adds one condition. With Hours greater than 4 and Title not
            // equal to the template item's title, only the newly added item may match.
            query.Activities.Add(new CamlWhere { FieldRef = "Hours", ComparisonOperator = ComparisonOperatorEnum.Gt, Value = new InArgument<object>(4), ValueType = SharePointTypeEnum.Number });
            query.Activities.Add(new CamlWhere { FieldRef = "Title", ComparisonOperator = ComparisonOperatorEnum.Neq, Value = new InArgument<object>("Budget review"), ValueType = SharePointTypeEnum.Text });

            var items = (List<Dictionary<string, object>>)WorkflowInvoker.Invoke(query)["Items"];

            Assert.Equal("Risk log", items.Single()["Title"]);
            // Hours comes back as the double 9.0, although it was added as the int 9.
            Assert.Equal(9.0, items.Single()["Hours"]);
        }

        [Fact]
        public void SharePointPermissionsChecksTheSignedInUser()
        {
            Site.Serve(Site.TeamSite);

            // Without a NetworkCredential, the activity checks the signed-in user, who has
            // permission. Explicit credentials for another account return false.
            Assert.True((bool)WorkflowInvoker.Invoke(new SharePointPermissions { Url = Site.Url })["HasPermission"]);
            Assert.False((bool)WorkflowInvoker.Invoke(new SharePointPermissions
            {
                Url = Site.Url,
                NetworkCredential = new InArgument<ICredentials>(new NetworkCredential("bo", "secret", "CONTOSO"))
            })["HasPermission"]);
        }

        /// <summary>
        /// Changes the passed activity before invoking it, so each call needs a fresh
        /// ConnectionBuilderActivity. Selects only the two named columns from the view.
        /// </summary>
        private static DataTable SelectProjects(ConnectionBuilderActivity connection, string view)
        {
            Sql.Start();
            connection.DataSource = Sql.DataSource;
            connection.InitialCatalog = "Budgets"; // the activity's InitialCatalog names the database
            SqlConnectionStringBuilder builder = WorkflowInvoker.Invoke(connection);
            return (DataTable)WorkflowInvoker.Invoke(new SelectDataTableActivity(), new Dictionary<string, object>
            {
                { "SqlConnectionBuilder", builder },
                { "SqlViewName", view },
                { "ColumnNames", new List<string> { "Project Name", "Budget" } },
                { "InitialCatalog", "Northwind" }
            })["DataTable"];
        }

        [Fact]
        public void SelectDataTableReadsTheViewsColumnsAsTheSqlLoginOrWithWindowsSignIn()
        {
            // Connects with a SQL login. The second SelectProjects call below passes no credential
            // and so uses Windows sign-in.
            DataTable table = SelectProjects(new ConnectionBuilderActivity
            {
                NetworkCredential = new InArgument<ICredentials>(new NetworkCredential("budget", "Budget-2026"))
            }, "dbo.ProjectBudgets");

            Assert.Equal(new[] { "Project Name", "Budget" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // Rows keep the view's order, so index 1 is the second project, and Budget arrives as
            // an int.
            Assert.Equal(new object[] { "Intranet", 8000 }, table.Rows[1].ItemArray);
            // The view name also resolves without the schema prefix.
            Assert.Equal(3, SelectProjects(new ConnectionBuilderActivity(), "ProjectBudgets").Rows.Count);
        }

        [Fact]
        public void AnUnknownViewOrAWrongPasswordEndsInASqlException()
        {
            // SqlException.Number tells the two failures apart: the unknown view dbo.Plans, and
            // the login with the wrong password.
            Assert.Equal(208, Assert.Throws<SqlException>(() => SelectProjects(new ConnectionBuilderActivity(), "dbo.Plans")).Number);
            Assert.Equal(18456, Assert.Throws<SqlException>(() => SelectProjects(new ConnectionBuilderActivity
            {
                NetworkCredential = new InArgument<ICredentials>(new NetworkCredential("budget", "budget"))
            }, "dbo.ProjectBudgets")).Number);
        }

        [Fact]
        public void ViewNamesAndViewSchemaDescribeTheDatabasesViews()
        {
            Sql.Start();
            // ViewNames and ViewSchema take the builder directly rather than running through an
            // activity.
            SqlConnectionStringBuilder builder = WorkflowInvoker.Invoke(new ConnectionBuilderActivity { DataSource = Sql.DataSource, InitialCatalog = "Northwind" });

            // Each item's Name is the bare view name, and its Value is the schema-qualified name.
            Assert.Equal("ProjectBudgets=dbo.ProjectBudgets", string.Join(",", Common.ViewNames(builder).Select(i => i.Name + "=" + i.Value)));
            // ViewSchema lists the columns in view order, with SQL type names and no lengths.
            Assert.Equal("Id=int,Project Name=nvarchar,Budget=int,Status=nvarchar",
                string.Join(",", Common.ViewSchema("dbo.ProjectBudgets", builder).Select(i => i.Name + "=" + i.Value)));
        }
    }
}
