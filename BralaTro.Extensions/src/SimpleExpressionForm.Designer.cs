using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BralaTro.ExpressionBuilder.Interfaces;
using BralaTro.ExpressionBuilder.Model;
using System.Activities.Presentation.Model;
using System.Collections.ObjectModel;
using System.IO;

namespace BralaTro.Extensions
{
    public class SimpleExpressionForm : Form
    {
        private Action<object> _onUpdated;
        
        public SimpleExpressionForm(IEnumerable<ListItem> metadata, Action<object> onUpdated)
        {
            Application.EnableVisualStyles();
            InitializeComponent();

            if (metadata != null)
            {
                ModelItem owner = metadata.Where(m => m.Name == "ModelItem").Select(m => m.Value).First() as ModelItem;
                string path = metadata.Where(m => m.Name == "Path").Select(m => m.Value).First() as string;
                if (owner != null && owner.TargetExpression(path) != null)
                    valueTextBox.Text = owner.TargetExpression(path).ToString().QuotedValue();
                this.Text = this.Text + " for " + path;
            }
            _onUpdated = onUpdated;
        }

        private ObservableCollection<ListItem> _result = new ObservableCollection<ListItem>();
        public ObservableCollection<ListItem> Result
        {
            get { return _result; }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            _onUpdated.Invoke(valueTextBox.Text);
            this.Close();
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
            this.valueTextBox = new System.Windows.Forms.TextBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // valueTextBox
            // 
            this.valueTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.valueTextBox.Location = new System.Drawing.Point(12, 12);
            this.valueTextBox.Multiline = true;
            this.valueTextBox.Name = "valueTextBox";
            this.valueTextBox.Size = new System.Drawing.Size(331, 50);
            this.valueTextBox.TabIndex = 2;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.Location = new System.Drawing.Point(349, 39);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(51, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(349, 12);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(51, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // SimpleExpressionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 74);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.valueTextBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SimpleExpressionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Simple Expression";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox valueTextBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
    }
}
