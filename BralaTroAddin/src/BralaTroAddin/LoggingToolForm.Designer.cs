namespace BralaTroAddin
{
  partial class LoggingToolForm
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
      this.logListView = new System.Windows.Forms.ListView();
      this.timeColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.messageColumnHeader = new System.Windows.Forms.ColumnHeader();
      this.SuspendLayout();
      // 
      // logListView
      // 
      this.logListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.timeColumnHeader,
            this.messageColumnHeader});
      this.logListView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.logListView.Location = new System.Drawing.Point(0, 0);
      this.logListView.Name = "logListView";
      this.logListView.Size = new System.Drawing.Size(584, 362);
      this.logListView.TabIndex = 0;
      this.logListView.View = System.Windows.Forms.View.Details;
      // 
      // timeColumnHeader
      // 
      this.timeColumnHeader.Text = "Time";
      this.timeColumnHeader.Width = 150;
      // 
      // messageColumnHeader
      // 
      this.messageColumnHeader.Text = "Message";
      this.messageColumnHeader.Width = 420;
      // 
      // LoggingToolForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(584, 362);
      this.Controls.Add(this.logListView);
      this.Name = "LoggingToolForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Logging Tool";
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.ListView logListView;
    private System.Windows.Forms.ColumnHeader timeColumnHeader;
    private System.Windows.Forms.ColumnHeader messageColumnHeader;
  }
}
