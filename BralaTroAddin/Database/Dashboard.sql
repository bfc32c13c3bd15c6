-- The Dashboard sample database. The Access stand-in (stubs/Access) opens it into SQLite.
-- MSysObjects lists the forms and reports, MSysControls their controls, one a row in the order
-- they show; Value is a text box's value, a label's or a button's caption, or the page of a web
-- browser control, beside this file.
CREATE TABLE MSysObjects (Name TEXT PRIMARY KEY, Type TEXT NOT NULL, HasModule INTEGER NOT NULL);
INSERT INTO MSysObjects VALUES
  ('Dashboard', 'Form', 1),
  ('NotePanel', 'Form', 1),
  ('TaskPanel', 'Form', 1),
  ('Projects', 'Report', 1);

CREATE TABLE MSysControls (Object TEXT NOT NULL, Name TEXT NOT NULL, ControlType TEXT NOT NULL, Value TEXT);
INSERT INTO MSysControls VALUES
  ('Dashboard', 'titleTextbox', 'TextBox', 'Website Redesign'),
  ('Dashboard', 'Project Name', 'TextBox', 'Website Redesign'),
  ('Dashboard', 'Budget', 'TextBox', '12000'),
  ('Dashboard', 'Status', 'ComboBox', 'In Progress'),
  ('Dashboard', 'Notes', 'TextBox', 'Design review next week.'),
  ('Dashboard', 'webBrowser', 'WebBrowser', 'Analysis.html'),
  ('Dashboard', 'prevCommand', 'CommandButton', 'Previous'),
  ('Dashboard', 'nextCommand', 'CommandButton', 'Next'),
  ('NotePanel', 'captionLabel', 'Label', 'Notes'),
  ('NotePanel', 'Notes', 'TextBox', NULL),
  ('NotePanel', 'EmailCommand', 'CommandButton', 'Email'),
  ('NotePanel', 'closeCommand', 'CommandButton', 'Close'),
  ('TaskPanel', 'captionLabel', 'Label', 'Tasks'),
  ('TaskPanel', 'closeCommand', 'CommandButton', 'Close'),
  ('Projects', 'titleLabel', 'Label', 'Project Summary');

-- Workflows that the add-in loads by name and runs.
CREATE TABLE Activities (ActivityName TEXT PRIMARY KEY, Activity TEXT NOT NULL);
INSERT INTO Activities VALUES ('BudgetWorkflow.xaml',
'<Activity x:Class="BralaTroAddin.Example"
          xmlns="http://schemas.microsoft.com/netfx/2009/xaml/activities"
          xmlns:x="http://schemas.microsoft.com/winfx/2006/xaml"
          xmlns:local="clr-namespace:BralaTroAddin;assembly=BralaTroAddin">
  <x:Members>
    <x:Property Name="ArgBudget" Type="InArgument(x:Int32)" />
  </x:Members>
  <Sequence>
    <local:ResetValue ArgFormName="Dashboard" ArgTextBoxName="Budget" />
    <local:ValidValueActivity ArgFormName="Dashboard" ArgTextBoxName="Budget" />
    <local:NotePanelFormActivity ArgCaption="Budget Notes" />
  </Sequence>
</Activity>');
