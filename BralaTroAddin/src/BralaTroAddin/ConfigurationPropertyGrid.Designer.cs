namespace BralaTroAddin
{
  partial class ConfigurationPropertyGrid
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
      this.configurationPropertyGrid = new System.Windows.Forms.PropertyGrid();
      this.SuspendLayout();
      // 
      // configurationPropertyGrid
      // 
      this.configurationPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
      this.configurationPropertyGrid.Location = new System.Drawing.Point(0, 0);
      this.configurationPropertyGrid.Name = "configurationPropertyGrid";
      this.configurationPropertyGrid.Size = new System.Drawing.Size(384, 362);
      this.configurationPropertyGrid.TabIndex = 0;
      // 
      // ConfigurationPropertyGrid
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(384, 362);
      this.Controls.Add(this.configurationPropertyGrid);
      this.Name = "ConfigurationPropertyGrid";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Configuration";
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.PropertyGrid configurationPropertyGrid;
  }
}
