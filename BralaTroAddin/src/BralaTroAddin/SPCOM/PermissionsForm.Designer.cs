namespace BralaTroAddin.SPCOM
{
    partial class PermissionsForm
    {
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
            this.userLabel = new System.Windows.Forms.Label();
            this.canManageLabel = new System.Windows.Forms.Label();
            this.peopleListView = new System.Windows.Forms.ListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.accountColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // userLabel
            // 
            this.userLabel.AutoSize = true;
            this.userLabel.Location = new System.Drawing.Point(12, 9);
            this.userLabel.Name = "userLabel";
            this.userLabel.Size = new System.Drawing.Size(32, 13);
            this.userLabel.TabIndex = 0;
            // 
            // canManageLabel
            // 
            this.canManageLabel.AutoSize = true;
            this.canManageLabel.Location = new System.Drawing.Point(12, 29);
            this.canManageLabel.Name = "canManageLabel";
            this.canManageLabel.Size = new System.Drawing.Size(110, 13);
            this.canManageLabel.TabIndex = 1;
            // 
            // peopleListView
            // 
            this.peopleListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.peopleListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.accountColumnHeader});
            this.peopleListView.Location = new System.Drawing.Point(12, 52);
            this.peopleListView.Name = "peopleListView";
            this.peopleListView.Size = new System.Drawing.Size(360, 198);
            this.peopleListView.TabIndex = 2;
            this.peopleListView.View = System.Windows.Forms.View.Details;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 170;
            // 
            // accountColumnHeader
            // 
            this.accountColumnHeader.Text = "Account";
            this.accountColumnHeader.Width = 170;
            // 
            // PermissionsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 262);
            this.Controls.Add(this.userLabel);
            this.Controls.Add(this.canManageLabel);
            this.Controls.Add(this.peopleListView);
            this.Name = "PermissionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Team Site Permissions";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.Label canManageLabel;
        private System.Windows.Forms.ListView peopleListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader accountColumnHeader;
    }
}
