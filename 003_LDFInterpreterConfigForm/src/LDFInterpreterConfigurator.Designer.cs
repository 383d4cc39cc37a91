namespace LDFInterpreterConfigForm
{
    partial class LDFInterpreterConfigurator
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LDFInterpreterConfigurator));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.buttonCheckAndSave = new System.Windows.Forms.Button();
            this.buttonAddBus = new System.Windows.Forms.Button();
            this.buttonRemoveBus = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // buttonCheckAndSave
            // 
            resources.ApplyResources(this.buttonCheckAndSave, "buttonCheckAndSave");
            this.buttonCheckAndSave.Name = "buttonCheckAndSave";
            this.buttonCheckAndSave.UseVisualStyleBackColor = true;
            this.buttonCheckAndSave.Click += new System.EventHandler(this.buttonCheckAndSave_Click);
            // 
            // buttonAddBus
            // 
            resources.ApplyResources(this.buttonAddBus, "buttonAddBus");
            this.buttonAddBus.Name = "buttonAddBus";
            this.buttonAddBus.UseVisualStyleBackColor = true;
            this.buttonAddBus.Click += new System.EventHandler(this.buttonAddBus_Click);
            // 
            // buttonRemoveBus
            // 
            resources.ApplyResources(this.buttonRemoveBus, "buttonRemoveBus");
            this.buttonRemoveBus.Name = "buttonRemoveBus";
            this.buttonRemoveBus.UseVisualStyleBackColor = true;
            this.buttonRemoveBus.Click += new System.EventHandler(this.buttonRemoveBus_Click);
            // 
            // LDFInterpreterConfigurator
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonRemoveBus);
            this.Controls.Add(this.buttonAddBus);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.buttonCheckAndSave);
            this.Name = "LDFInterpreterConfigurator";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LDFInterpreterConfigurator_FormClosing);
            this.Load += new System.EventHandler(this.LDFInterpreterConfigurator_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button buttonCheckAndSave;
        private System.Windows.Forms.Button buttonAddBus;
        private System.Windows.Forms.Button buttonRemoveBus;
    }
}
