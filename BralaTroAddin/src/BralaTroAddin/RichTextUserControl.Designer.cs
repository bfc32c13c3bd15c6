namespace BralaTroAddin
{
  partial class RichTextUserControl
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
      this.toolStrip = new System.Windows.Forms.ToolStrip();
      this.headingComboBox = new System.Windows.Forms.ToolStripComboBox();
      this.boldToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.elementHost = new System.Windows.Forms.Integration.ElementHost();
      this.richTextWpfControl = new BralaTroAddin.RichTextWpfControl();
      this.toolStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // toolStrip
      // 
      this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.headingComboBox,
            this.boldToolStripButton});
      this.toolStrip.Location = new System.Drawing.Point(0, 0);
      this.toolStrip.Name = "toolStrip";
      this.toolStrip.Size = new System.Drawing.Size(300, 25);
      this.toolStrip.TabIndex = 0;
      // 
      // headingComboBox
      // 
      this.headingComboBox.Name = "headingComboBox";
      this.headingComboBox.Size = new System.Drawing.Size(121, 25);
      // 
      // boldToolStripButton
      // 
      this.boldToolStripButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
      this.boldToolStripButton.Name = "boldToolStripButton";
      this.boldToolStripButton.Size = new System.Drawing.Size(23, 22);
      this.boldToolStripButton.Text = "B";
      // 
      // elementHost
      // 
      this.elementHost.Dock = System.Windows.Forms.DockStyle.Fill;
      this.elementHost.Location = new System.Drawing.Point(0, 25);
      this.elementHost.Name = "elementHost";
      this.elementHost.Size = new System.Drawing.Size(300, 375);
      this.elementHost.TabIndex = 1;
      this.elementHost.Child = this.richTextWpfControl;
      // 
      // RichTextUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.elementHost);
      this.Controls.Add(this.toolStrip);
      this.Name = "RichTextUserControl";
      this.Size = new System.Drawing.Size(300, 400);
      this.toolStrip.ResumeLayout(false);
      this.toolStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.ToolStrip toolStrip;
    public System.Windows.Forms.ToolStripComboBox headingComboBox;
    public System.Windows.Forms.ToolStripButton boldToolStripButton;
    private System.Windows.Forms.Integration.ElementHost elementHost;
    private BralaTroAddin.RichTextWpfControl richTextWpfControl;
  }
}
