namespace BralaTroAddin
{
  partial class SqlXmlDataGrid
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
      this.sp_SelectByIdListDataGridView = new System.Windows.Forms.DataGridView();
      ((System.ComponentModel.ISupportInitialize)(this.sp_SelectByIdListDataGridView)).BeginInit();
      this.SuspendLayout();
      // 
      // sp_SelectByIdListDataGridView
      // 
      this.sp_SelectByIdListDataGridView.AllowUserToAddRows = false;
      this.sp_SelectByIdListDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.sp_SelectByIdListDataGridView.Location = new System.Drawing.Point(0, 0);
      this.sp_SelectByIdListDataGridView.Name = "sp_SelectByIdListDataGridView";
      this.sp_SelectByIdListDataGridView.ReadOnly = true;
      this.sp_SelectByIdListDataGridView.Size = new System.Drawing.Size(600, 200);
      this.sp_SelectByIdListDataGridView.TabIndex = 0;
      // 
      // SqlXmlDataGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.sp_SelectByIdListDataGridView);
      this.Name = "SqlXmlDataGrid";
      this.Size = new System.Drawing.Size(600, 200);
      ((System.ComponentModel.ISupportInitialize)(this.sp_SelectByIdListDataGridView)).EndInit();
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.DataGridView sp_SelectByIdListDataGridView;
  }
}
