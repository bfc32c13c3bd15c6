namespace BralaTroAddin
{
  partial class ManagedObjectsUserControl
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
      this.objectsTreeView = new System.Windows.Forms.TreeView();
      this.SuspendLayout();
      // 
      // objectsTreeView
      // 
      this.objectsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.objectsTreeView.Location = new System.Drawing.Point(0, 0);
      this.objectsTreeView.Name = "objectsTreeView";
      this.objectsTreeView.Size = new System.Drawing.Size(250, 400);
      this.objectsTreeView.TabIndex = 0;
      // 
      // ManagedObjectsUserControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.objectsTreeView);
      this.Name = "ManagedObjectsUserControl";
      this.Size = new System.Drawing.Size(250, 400);
      this.ResumeLayout(false);
    }

    public System.Windows.Forms.TreeView objectsTreeView;
  }
}
