namespace LDFInterpreterConfigForm
{
    partial class ConfigLineControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigLineControl));
            this.checkBoxIsGateway = new System.Windows.Forms.CheckBox();
            this.comboBoxNode = new System.Windows.Forms.ComboBox();
            this.labelBus = new System.Windows.Forms.Label();
            this.textBoxLdfPath = new System.Windows.Forms.TextBox();
            this.buttonFindLdf = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelIsGateway = new System.Windows.Forms.Label();
            this.labelGatwayforNode = new System.Windows.Forms.Label();
            this.openFileDialogLdf = new System.Windows.Forms.OpenFileDialog();
            this.checkedListBoxActiveGatway = new System.Windows.Forms.CheckedListBox();
            this.comboBoxLinBusEnum = new System.Windows.Forms.ComboBox();
            this.buttonSymExport = new System.Windows.Forms.Button();
            this.buttonTreeView = new System.Windows.Forms.Button();
            this.saveFileDialogSym = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // checkBoxIsGateway
            // 
            resources.ApplyResources(this.checkBoxIsGateway, "checkBoxIsGateway");
            this.checkBoxIsGateway.Name = "checkBoxIsGateway";
            this.checkBoxIsGateway.UseVisualStyleBackColor = true;
            this.checkBoxIsGateway.CheckedChanged += new System.EventHandler(this.checkBoxIsGateway_CheckedChanged);
            // 
            // comboBoxNode
            // 
            resources.ApplyResources(this.comboBoxNode, "comboBoxNode");
            this.comboBoxNode.FormattingEnabled = true;
            this.comboBoxNode.Name = "comboBoxNode";
            this.comboBoxNode.SelectedIndexChanged += new System.EventHandler(this.comboBoxNode_SelectedIndexChanged);
            // 
            // labelBus
            // 
            resources.ApplyResources(this.labelBus, "labelBus");
            this.labelBus.Name = "labelBus";
            // 
            // textBoxLdfPath
            // 
            resources.ApplyResources(this.textBoxLdfPath, "textBoxLdfPath");
            this.textBoxLdfPath.Name = "textBoxLdfPath";
            this.textBoxLdfPath.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxLdfPath_KeyDown);
            this.textBoxLdfPath.Validated += new System.EventHandler(this.textBoxLdfPath_Validated);
            // 
            // buttonFindLdf
            // 
            resources.ApplyResources(this.buttonFindLdf, "buttonFindLdf");
            this.buttonFindLdf.Name = "buttonFindLdf";
            this.buttonFindLdf.UseVisualStyleBackColor = true;
            this.buttonFindLdf.Click += new System.EventHandler(this.buttonFindLdf_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // labelIsGateway
            // 
            resources.ApplyResources(this.labelIsGateway, "labelIsGateway");
            this.labelIsGateway.Name = "labelIsGateway";
            // 
            // labelGatwayforNode
            // 
            resources.ApplyResources(this.labelGatwayforNode, "labelGatwayforNode");
            this.labelGatwayforNode.Name = "labelGatwayforNode";
            // 
            // openFileDialogLdf
            // 
            this.openFileDialogLdf.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialogLdf, "openFileDialogLdf");
            // 
            // checkedListBoxActiveGatway
            // 
            resources.ApplyResources(this.checkedListBoxActiveGatway, "checkedListBoxActiveGatway");
            this.checkedListBoxActiveGatway.FormattingEnabled = true;
            this.checkedListBoxActiveGatway.MultiColumn = true;
            this.checkedListBoxActiveGatway.Name = "checkedListBoxActiveGatway";
            this.checkedListBoxActiveGatway.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedListBoxActiveGatway_ItemCheck);
            // 
            // comboBoxLinBusEnum
            // 
            this.comboBoxLinBusEnum.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLinBusEnum, "comboBoxLinBusEnum");
            this.comboBoxLinBusEnum.Name = "comboBoxLinBusEnum";
            this.comboBoxLinBusEnum.DropDown += new System.EventHandler(this.comboBoxLinBusEnum_DropDown);
            this.comboBoxLinBusEnum.TextChanged += new System.EventHandler(this.comboBoxLinBusEnum_TextChanged);
            this.comboBoxLinBusEnum.Leave += new System.EventHandler(this.comboBoxLinBusEnum_Leave);
            // 
            // buttonSymExport
            // 
            resources.ApplyResources(this.buttonSymExport, "buttonSymExport");
            this.buttonSymExport.Name = "buttonSymExport";
            this.buttonSymExport.UseVisualStyleBackColor = true;
            this.buttonSymExport.Click += new System.EventHandler(this.buttonSymExport_Click);
            // 
            // buttonTreeView
            // 
            resources.ApplyResources(this.buttonTreeView, "buttonTreeView");
            this.buttonTreeView.Name = "buttonTreeView";
            this.buttonTreeView.UseVisualStyleBackColor = true;
            this.buttonTreeView.Click += new System.EventHandler(this.buttonTreeView_Click);
            // 
            // saveFileDialogSym
            // 
            this.saveFileDialogSym.DefaultExt = "sym";
            this.saveFileDialogSym.FileName = "out.sym";
            resources.ApplyResources(this.saveFileDialogSym, "saveFileDialogSym");
            // 
            // ConfigLineControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonTreeView);
            this.Controls.Add(this.buttonSymExport);
            this.Controls.Add(this.comboBoxLinBusEnum);
            this.Controls.Add(this.checkedListBoxActiveGatway);
            this.Controls.Add(this.labelGatwayforNode);
            this.Controls.Add(this.labelIsGateway);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonFindLdf);
            this.Controls.Add(this.textBoxLdfPath);
            this.Controls.Add(this.checkBoxIsGateway);
            this.Controls.Add(this.comboBoxNode);
            this.Controls.Add(this.labelBus);
            this.Name = "ConfigLineControl";
            this.Load += new System.EventHandler(this.ConfigLineControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox checkBoxIsGateway;
        private System.Windows.Forms.ComboBox comboBoxNode;
        private System.Windows.Forms.Label labelBus;
        private System.Windows.Forms.TextBox textBoxLdfPath;
        private System.Windows.Forms.Button buttonFindLdf;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelIsGateway;
        private System.Windows.Forms.Label labelGatwayforNode;
        private System.Windows.Forms.OpenFileDialog openFileDialogLdf;
        private System.Windows.Forms.CheckedListBox checkedListBoxActiveGatway;
        private System.Windows.Forms.ComboBox comboBoxLinBusEnum;
        private System.Windows.Forms.Button buttonSymExport;
        private System.Windows.Forms.Button buttonTreeView;
        private System.Windows.Forms.SaveFileDialog saveFileDialogSym;
    }
}
