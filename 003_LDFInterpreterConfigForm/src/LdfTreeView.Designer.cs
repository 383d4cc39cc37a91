namespace LDFInterpreterConfigForm
{
    partial class LdfTreeView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LdfTreeView));
            this.treeViewLdfData = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.labelLegend = new System.Windows.Forms.Label();
            this.labelLegendNode = new System.Windows.Forms.Label();
            this.labelLengendFrame = new System.Windows.Forms.Label();
            this.labelLegendSignal = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // treeViewLdfData
            // 
            resources.ApplyResources(this.treeViewLdfData, "treeViewLdfData");
            this.treeViewLdfData.Name = "treeViewLdfData";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // labelLegend
            // 
            resources.ApplyResources(this.labelLegend, "labelLegend");
            this.labelLegend.Name = "labelLegend";
            // 
            // labelLegendNode
            // 
            resources.ApplyResources(this.labelLegendNode, "labelLegendNode");
            this.labelLegendNode.Name = "labelLegendNode";
            // 
            // labelLengendFrame
            // 
            resources.ApplyResources(this.labelLengendFrame, "labelLengendFrame");
            this.labelLengendFrame.Name = "labelLengendFrame";
            // 
            // labelLegendSignal
            // 
            resources.ApplyResources(this.labelLegendSignal, "labelLegendSignal");
            this.labelLegendSignal.Name = "labelLegendSignal";
            // 
            // LdfTreeView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelLegendSignal);
            this.Controls.Add(this.labelLengendFrame);
            this.Controls.Add(this.labelLegendNode);
            this.Controls.Add(this.labelLegend);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeViewLdfData);
            this.Name = "LdfTreeView";
            this.Load += new System.EventHandler(this.LdfTreeView_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TreeView treeViewLdfData;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label labelLegend;
        private System.Windows.Forms.Label labelLegendNode;
        private System.Windows.Forms.Label labelLengendFrame;
        private System.Windows.Forms.Label labelLegendSignal;
    }
}
