using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;
using BralaTro.ExpressionBuilder.BaseExtensions;
using System.Collections.ObjectModel;
using System.Activities.Presentation.Model;
using System.Activities;
using System.IO;
using Microsoft.VisualBasic.Activities;
using System.Data;
using BralaTro.SharePoint;
namespace BralaTro.Extensions
{
    public class SampleExpressionForm : Form
    {
        private Action<object> _onUpdated;
        private IExpressionBuilder _expressionBuilder;
        
        public SampleExpressionForm(IEnumerable<ListItem> metadata, IExpressionBuilder expressionBuilder, Action<object> onUpdated)
        {
            Application.EnableVisualStyles();
            InitializeComponent();
            List<ListItem> items = null;
            ModelItem owner = null;
            _onUpdated = onUpdated;
            _expressionBuilder = expressionBuilder;
            if (metadata != null)
            {
                owner = metadata.Where(m => m.Name == "ModelItem").Select(m => m.Value).First() as ModelItem;
                string path = metadata.Where(m => m.Name == "Path").Select(m => m.Value).First() as string;
                List<string> variables = metadata.Where(m => m.Name == "VariableNames").Select(m => m.Value).First() as List<string>;
                nameValueExpressionControl.variablesComboBox.ItemsSource = variables;            
                this.Text = this.Text + " for " + path;
            }
            if (_expressionBuilder.ItemsProvider != null)
            {
                _expressionBuilder.ItemsProvider.MetaData = metadata;
                items = _expressionBuilder.ItemsProvider.Items;
                
                nameValueExpressionControl.expressionDataGrid.ItemsSource = items;
            }
            if(_expressionBuilder.Converter.GetType() == typeof(QuotedValueExpressionTypeConverter)) 
            {
                nameValueExpressionControl.expressionDataGrid.Columns[0].IsReadOnly = true;
                nameValueExpressionControl.expressionDataGrid.Columns[1].Visibility = System.Windows.Visibility.Hidden;
                nameValueExpressionControl.expressionDataGrid.ColumnHeaderHeight = 0;
                nameValueExpressionControl.expressionDataGrid.CanUserAddRows = false;
            }
         }

        private List<ListItem> DictionaryValue(string expression, List<ListItem> items)
        {
            VisualBasicValue<Dictionary<string, object>> expressionDictionary = new VisualBasicValue<Dictionary<string, object>>(expression);
            try
            {
                Dictionary<string, object> result = WorkflowInvoker.Invoke(expressionDictionary);
                foreach (ListItem item in items)
                {
                    if (result.ContainsKey(item.Name))
                    {
                        item.Value = result[item.Name].ToString();
                    }
                }
            }
            catch (InvalidExpressionException){
            }
            return items;
        }

        private void applyButton_Click(object sender, EventArgs e)
        {
            List<ListItem> items = new List<ListItem>();
            object commitedText = null;
            if (_expressionBuilder.Converter.GetType() == typeof(QuotedValueExpressionTypeConverter))
            {
                ListItem selectedItem = nameValueExpressionControl.expressionDataGrid.SelectedItem as ListItem;
                if (selectedItem != null)
                {
                    selectedItem.Value = selectedItem.Name;
                    items.Add(selectedItem);
                }
            }
            else 
            {
                List<ListItem> datasource = nameValueExpressionControl.expressionDataGrid.ItemsSource as List<ListItem>;
                if (datasource != null)
                    items = datasource.Where(item => item.Value != null).ToList<ListItem>();
            }
            
            if (_expressionBuilder.Converter != null)
            {
                commitedText = _expressionBuilder.Converter.CommitedText(items);
            }
            _onUpdated.Invoke(commitedText);
            this.Close();
        }

        private ObservableCollection<ListItem> _result = new ObservableCollection<ListItem>();
        public ObservableCollection<ListItem> Result
        {
            get { return _result; }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.applyButton = new System.Windows.Forms.Button();
            this.elementHost = new System.Windows.Forms.Integration.ElementHost();
            this.nameValueExpressionControl = new BralaTro.Extensions.NameValueExpressionControl();
            this.cancelButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(266, 210);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(57, 23);
            this.applyButton.TabIndex = 1;
            this.applyButton.Text = "OK";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // elementHost
            // 
            this.elementHost.Location = new System.Drawing.Point(12, 12);
            this.elementHost.Name = "elementHost";
            this.elementHost.Size = new System.Drawing.Size(374, 192);
            this.elementHost.TabIndex = 2;
            this.elementHost.Text = "elementHost1";
            this.elementHost.Child = this.nameValueExpressionControl;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(329, 210);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(57, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // SampleExpressionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 242);
            this.Controls.Add(this.elementHost);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.applyButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SampleExpressionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Expression Form";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button applyButton;
        private System.Windows.Forms.Integration.ElementHost elementHost;
        private NameValueExpressionControl nameValueExpressionControl;
        private System.Windows.Forms.Button cancelButton;
    }
}
