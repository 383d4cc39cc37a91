/*
 * Edits one LIN bus entry of a bus configuration. It binds the gateway flag and LDF path to the
 * bus object, parses the chosen LDF file to list its nodes, and writes the chosen node, SCI bus
 * and gateway choices back into that bus. The gateway list is static and shared by every instance.
 * A check change in one instance raises the static GatewaysChanged event, and every instance then
 * copies the shared states into its own list box, guarded by InGatewayUpdate. The SCI bus combo
 * box keeps AllBuses.TakenSCIBuses in step, so its drop-down offers and accepts only SCI buses
 * that no other bus holds. The sym export parses the LDF again, filtered by the node and SCI bus,
 * and writes the generated text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using LdfInterpreterUtil;
using LdfInterpreterUtil.Data;
using LDFInterpreterConfigForm.Models;
using LDFInterpreterConfigForm.Models.DSInterface;
using LDFInterpreterConfigForm.Resource;

namespace LDFInterpreterConfigForm
{
    /// <summary>
    /// Class for handling GUI events and data
    /// binding of the LDFConfigLine form and lin bus
    /// </summary>
    public partial class ConfigLineControl : UserControl
    {
        /// <summary>
        ///  Gets a value indicating wether current node is master node
        /// </summary>
        private bool IsCurrentNodeMaster => nodes.Any(x => x.master && CurrentBus.Node == x.node_name);

        /// <summary>
        /// Triggers whenever gateways change
        /// </summary>
        public static event EventHandler GatewaysChanged;

        /// <summary>
        /// Triggers whenever a newly selected node has been parsed
        /// </summary>
        public event EventHandler NodeChanged;
        
        /// <summary>
        /// Global list for storing gateway names and checking state
        /// </summary>
        private static BindingList<CheckedListBoxItem> Gateways;

        /// <summary>
        /// Buses currently taken
        /// </summary>
        private DSInterface AllBuses;

        /// <summary>
        /// Why bus this controller is handling
        /// </summary>
        private DSInterfaceBus CurrentBus;

        /// <summary>
        /// Whether or not gateway checked list is being updated
        /// </summary>
        private bool InGatewayUpdate;

        /// <summary>
        /// Nodes parsed from ldf-file
        /// </summary>
        private List<Nodes> nodes;

        /// <summary>
        /// Whether or not to replicate a VB6 quirk
        /// </summary>
        private bool VB6Compatibility;

        /// <summary>
        /// The current bus's SciBus must have exactly one entry in SCIBusToEnums, or the Single
        /// call below throws. The bindings are added before UpdateNodes runs, so the parse reads
        /// the bus's stored path.
        /// </summary>
        public ConfigLineControl(DSInterfaceBus currentBus, DSInterface allBuses, bool vb6Compatibility)
        {
            InitializeComponent();

            CurrentBus = currentBus;
            AllBuses = allBuses;
            VB6Compatibility = vb6Compatibility;

            nodes = new List<Nodes>();

            // The list is created only once. Every later control binds to the same list, so
            // gateway names and check states are shared by all bus controls.
            if (Gateways == null)
            {
                Gateways = new BindingList<CheckedListBoxItem>();
            }

            labelBus.Text += " " + CurrentBus.LinBus;
            comboBoxLinBusEnum.Text = allBuses.SCIBusToEnums.Single(x => x.SCI == CurrentBus.SciBus).Enum;

            // Every instance subscribes to the static event, so OnGatewaysChanged in any one
            // instance repaints the gateway list box of all of them.
            GatewaysChanged += ConfigLineControl_GatewaysChanged;

            checkedListBoxActiveGatway.DataSource = Gateways;
            checkedListBoxActiveGatway.DisplayMember = "Name";
            checkedListBoxActiveGatway.ValueMember = "IsChecked";

            checkBoxIsGateway.DataBindings.Add(new Binding("Checked", CurrentBus, "IsGateway", false, DataSourceUpdateMode.OnPropertyChanged));

            textBoxLdfPath.DataBindings.Add(new Binding("Text", CurrentBus, "LdfPath", false, DataSourceUpdateMode.OnPropertyChanged));

            // If this changes the box's state, checkBoxIsGateway_CheckedChanged runs and parses
            // the LDF again.
            checkBoxIsGateway.Checked = CurrentBus.IsGateway;

            // A parse is only tried when a path is stored. UpdateNodes still returns early if the
            // file does not exist.
            if (CurrentBus.LdfPath != "")
            {
                UpdateNodes();
            }

            // The list is rebuilt from nodes, which stays empty when no LDF was parsed.
            UpdateGatewayCheckedList();
            UpdateGatewayVisibility();

            // Restores the check states stored on the bus. A stored name that is not in the shared
            // list is skipped without error.
            foreach (string gateway in currentBus.Gateways)
            {
                Gateways.Where(x => x.Name == gateway).ToList().ForEach(x => 
                {
                    x.IsChecked = true;
                });
            }

            // Tells all instances to copy the restored states into their list boxes.
            OnGatewaysChanged();
        }

        #region Methods
        /// <summary>
        /// Interal event handler for gateways
        /// </summary>
        public void OnGatewaysChanged()
        {
            GatewaysChanged?.Invoke(this, EventArgs.Empty);
        }
       
        /// <summary>
        /// Internal event handler for node
        /// </summary>
        public void OnNodeChanged()
        {
            NodeChanged?.Invoke(this, EventArgs.Empty);
        }
        
        /// <summary>
        /// Updates the gateway checked list
        /// </summary>
        public void UpdateGatewayCheckedList()
        {
            // Takes a snapshot of the check states before clearing, so a slave name that reappears
            // keeps its state. Example: the list held B (checked); the new LDF has slaves B and C,
            // which gives B checked and C unchecked. Only non-master nodes become gateway
            // candidates.
            List<CheckedListBoxItem> checkedItems = Gateways.ToList();

            Gateways.Clear();

            foreach (Nodes node in nodes.Where(x => x.master == false))
            {
                // FirstOrDefault yields null for a name that is new to the list, and the ?? turns
                // that into unchecked.
                Gateways.Add(new CheckedListBoxItem(node.node_name, checkedItems.Where(x => x.Name == node.node_name)?.FirstOrDefault()?.IsChecked ?? false));
            }
        }
        
        /// <summary>
        /// Updates the list of nodes (in both the ComboBox and clears the CheckedListBox)
        /// </summary>
        public void UpdateNodes()
        {
            try 
            {
                // When the file is missing, the method returns and leaves the combo box and nodes
                // unchanged.
                if(File.Exists(CurrentBus.LdfPath) == false)
                {
                    return;
                }

                comboBoxNode.Items.Clear();

                // Clears the selection and text so that no node from the earlier file is still
                // shown.
                comboBoxNode.SelectedIndex = -1;
                comboBoxNode.ResetText();
                comboBoxNode.Enabled = true;

                var lin = new LdfInterpreter();
                // The parse uses no node or bus filter (null, null), so every node in the file is
                // listed.
                lin.ParseAndAddLDF(File.ReadAllText(CurrentBus.LdfPath), null, null);

                nodes = lin.GenerateNodesList();

                // Entries read "name [M]" for the master and "name [S]" for a slave; a master
                // called ECU shows as "ECU [M]". comboBoxNode_SelectedIndexChanged strips these
                // suffixes again.
                nodes.ForEach(entry => comboBoxNode.Items.Add(entry.node_name + " [" + (entry.master ? "M" : "S") + "]"));

                // The stored node is reselected by trying both suffixes. Setting SelectedItem
                // raises SelectedIndexChanged, which writes the node back to the bus.
                if(CurrentBus.Node != null && comboBoxNode.Items.Contains(CurrentBus.Node + " [M]"))
                {
                    comboBoxNode.SelectedItem = CurrentBus.Node + " [M]";
                }

                if (CurrentBus.Node != null && comboBoxNode.Items.Contains(CurrentBus.Node + " [S]"))
                {
                    comboBoxNode.SelectedItem = CurrentBus.Node + " [S]";
                }

                // In gateway mode the node entries are replaced by two fixed ones. Index 0 is
                // chosen when the stored node is the master, and the index-changed handler then
                // maps that choice back to a node name.
                if(checkBoxIsGateway.Checked == true)
                {
                    comboBoxNode.Items.Clear();

                    comboBoxNode.Items.Add("Gateway Master");
                    comboBoxNode.Items.Add("Gateway Slave");

                    comboBoxNode.SelectedIndex = IsCurrentNodeMaster ? 0 : 1;
                }

                UpdateGatewayCheckedList();
            }
            catch(Exception ex)
            {
                // Parse or IO errors are shown as a message. If the parse throws, the combo box
                // stays cleared while nodes keeps its earlier value.
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region EventHandlers 
        private void buttonSymExport_Click(object sender, EventArgs e)
        {
            // The bus name is appended to the message to show which bus still needs an LDF file.
            if(string.IsNullOrEmpty(CurrentBus.LdfPath))
            {
                MessageBox.Show(MessageBoxStrings.SelectLDFFile + CurrentBus.LinBus);
                return;
            }

            try
            {
                if (File.Exists(CurrentBus.LdfPath) == false)
                {
                    return;
                }

                var lin = new LdfInterpreter();
                string readText = File.ReadAllText(CurrentBus.LdfPath);

                // Unlike UpdateNodes, this parse is given the current node and the SCI bus number
                // as text. A false result stops the export with an error message.
                if (!lin.ParseAndAddLDF(readText, CurrentBus.Node, CurrentBus.SciBus.ToString()))
                {
                    MessageBox.Show(MessageBoxStrings.ErrorInLdfFile);
                    return;
                }

                // The sym text is generated before the save dialog, so a parse failure is reported
                // before any file is asked for.
                var symFile = lin.GenerateCanSymFile();

                if (saveFileDialogSym.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // With VB6Compatibility the file is written in code page 1252. Otherwise
                // File.WriteAllText uses its default UTF-8 encoding.
                if (VB6Compatibility)
                {
                    File.WriteAllText(saveFileDialogSym.FileName, symFile, Encoding.GetEncoding(1252));
                }
                else
                {
                    File.WriteAllText(saveFileDialogSym.FileName, symFile);
                }
            }
            catch(Exception)
            {
                // Any exception inside the try, including one from parsing or generation, is
                // reported as a failure to save.
                MessageBox.Show(MessageBoxStrings.CouldNotSave);
            }
        }

        private void buttonFindLdf_Click(object sender, EventArgs e)
        {
            openFileDialogLdf.FileName = "";

            if(openFileDialogLdf.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The binding updates on each property change, so this pushes the path into
            // CurrentBus.LdfPath before UpdateNodes reads it.
            textBoxLdfPath.Text = openFileDialogLdf.FileName;

            UpdateNodes();
        }

        private void buttonTreeView_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(CurrentBus.LdfPath))
            {
                MessageBox.Show(MessageBoxStrings.SelectLDFFile + CurrentBus.LinBus);
                return;
            }
            // The tree view needs a node as well as an LDF path.
            if (string.IsNullOrEmpty(CurrentBus.Node))
            {
                MessageBox.Show(MessageBoxStrings.SelectNode + CurrentBus.LinBus);
                return;
            }


            var treeform = new LdfTreeView(CurrentBus);
            treeform.Show();
        }

        private void checkBoxIsGateway_CheckedChanged(object sender, EventArgs e)
        {
            // Sets the value explicitly as well as through the binding, so IsGateway is current
            // before UpdateNodes rebuilds the node entries.
            CurrentBus.IsGateway = checkBoxIsGateway.Checked;

            UpdateNodes();
            UpdateGatewayCheckedList();
            UpdateGatewayVisibility();
        }

        /// <summary>
        /// ItemCheck fires before the state changes, which is why e.NewValue is read. Only a master
        /// node edits the gateway set. SetItemChecked in ConfigLineControl_GatewaysChanged also
        /// raises this event.
        /// </summary>
        private void checkedListBoxActiveGatway_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (!IsCurrentNodeMaster)
            {
                return;
            }

            string gatewayName = (checkedListBoxActiveGatway.Items[e.Index] as CheckedListBoxItem).Name;

            // The Contains checks keep the bus's gateway list free of duplicates.
            if (e.NewValue == CheckState.Checked && !CurrentBus.Gateways.Contains(gatewayName))
            {
                CurrentBus.Gateways.Add(gatewayName);
            }
            else if (e.NewValue != CheckState.Checked && CurrentBus.Gateways.Contains(gatewayName))
            {
                CurrentBus.Gateways.Remove(gatewayName);
            }

            // Relies on the list box items, which come from the DataSource, being in the same
            // order as Gateways.
            Gateways[e.Index].IsChecked = e.NewValue == CheckState.Checked;

            OnGatewaysChanged();
        }

        private void comboBoxLinBusEnum_DropDown(object sender, EventArgs e)
        {
            // Rebuilt on each drop-down from the free SCI buses plus this bus's own, sorted by
            // enum text. Example: buses 1, 2 and 3 exist, 1 and 3 are taken, and this bus holds 3;
            // the list then shows the enums of 2 and 3.
            comboBoxLinBusEnum.Items.Clear();

            var availableBuses = AllBuses.AvailableSCIBuses.Where(bus => !AllBuses.TakenSCIBuses.Contains(bus));
           
            List<string> temp = new List<string>();

            foreach(var item in availableBuses.ToList())
            {
                temp.Add(AllBuses.SCIBusToEnums.Single(x => x.SCI == item).Enum);
            }

            temp.Add(AllBuses.SCIBusToEnums.Single(x => x.SCI == CurrentBus.SciBus).Enum);

            foreach (string item in temp.OrderBy(x => x))
            {
                comboBoxLinBusEnum.Items.Add(item);
            }
        }

        private void comboBoxLinBusEnum_Leave(object sender, EventArgs e)
        {
            // this behaviour is to replicate VB6 quirk
            // if invalid comboxbox choice has been selected it'll revert back to 
            // old value when leaving focus of combobox
            comboBoxLinBusEnum.Text = CurrentBus.BusEnum;
        }

        /// <summary>
        /// Runs on every text change. Text that matches no enum, or an enum whose SCI bus another
        /// bus holds, is ignored. Otherwise the old SCI number is released and the new one is
        /// claimed; going from SCI 2 to a free SCI 4 removes 2 and adds 4.
        /// </summary>
        private void comboBoxLinBusEnum_TextChanged(object sender, EventArgs e)
        {
            if (!AllBuses.SCIBusToEnums.Any(x => x.Enum == comboBoxLinBusEnum.Text))
            {
                return;
            }

            int temp = AllBuses.SCIBusToEnums.Single(x => x.Enum == comboBoxLinBusEnum.Text).SCI;

            if (AllBuses.TakenSCIBuses.Contains(temp) && temp != CurrentBus.SciBus)
            {
                return;
            }

            AllBuses.TakenSCIBuses.Remove(CurrentBus.SciBus);

            CurrentBus.SciBus = temp;
            CurrentBus.BusEnum = comboBoxLinBusEnum.Text;

            AllBuses.TakenSCIBuses.Add(temp);
        }

        private void comboBoxNode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "Gateway Master" maps to the only master, and Single throws if the LDF has none or
            // several. Any other entry maps to the first slave.
            if (CurrentBus.IsGateway)
            {
                if (comboBoxNode.SelectedItem.ToString() == "Gateway Master" || comboBoxNode.SelectedItem.ToString().Contains("[M]"))
                {
                    CurrentBus.Node = nodes.Where(x => x.master == true).Single().node_name;
                }
                else
                {
                    CurrentBus.Node = nodes.Where(x => x.master == false).First().node_name;
                }
            }
            else
            {
                // Strips the " [M]" or " [S]" suffix added in UpdateNodes to get the plain node
                // name.
                CurrentBus.Node = comboBoxNode.SelectedItem.ToString().Replace(" [M]", "").Replace(" [S]", "");
            }

            // The list box is enabled only when the node is the master, so the node must be
            // written before this call.
            UpdateGatewayVisibility();
            UpdateGatewayCheckedList();
        }
        
        /// <summary>
        /// Event handler for gateway changes
        /// </summary>
        private void ConfigLineControl_GatewaysChanged(object sender, EventArgs e)
        {
            // The flag stops re-entry, because SetItemChecked raises ItemCheck, which can raise
            // GatewaysChanged again.
            if(InGatewayUpdate == false)
            {
                InGatewayUpdate = true;

                // Copies the shared states into this instance's list box by index.
                for (int counter = 0; counter < Gateways.Count; counter++)
                {
                    checkedListBoxActiveGatway.SetItemChecked(counter, Gateways[counter].IsChecked);
                }
                InGatewayUpdate = false;
            }
        }

        private void ConfigLineControl_Load(object sender, EventArgs e)
        {
        }

        private void textBoxLdfPath_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                UpdateNodes();
            }
        }

        private void textBoxLdfPath_Validated(object sender, EventArgs e)
        {
            // A parse happens only when the typed path exists. UpdateNodes reads
            // CurrentBus.LdfPath, which the binding has already updated.
            if(File.Exists(textBoxLdfPath.Text))
            {
                UpdateNodes();
            }
        }
        #endregion

        /// <summary>
        /// Updates component visibility derived from wether the busconfig is containing multiple buses
        /// </summary>
        private void UpdateGatewayVisibility()
        {
            // The gateway controls are shown only when the configuration holds more than one bus.
            // The check list and its label also need the bus to be a gateway.
            if (AllBuses.Buses.Count > 1)
            {
                labelIsGateway.Visible = true;
                checkBoxIsGateway.Visible = true;
                checkedListBoxActiveGatway.Visible = CurrentBus.IsGateway;
                labelGatwayforNode.Visible = CurrentBus.IsGateway;
            }
            else
            {
                labelIsGateway.Visible = false;
                checkBoxIsGateway.Visible = false;
                checkedListBoxActiveGatway.Visible = false;
                labelGatwayforNode.Visible = false;

                // With a single bus, the gateway data stored on the bus is cleared and the gateway
                // flag is reset.
                CurrentBus.Gateways.Clear();
                CurrentBus.IsGateway = false;
            }

            // Only a master node may change which gateways are checked.
            checkedListBoxActiveGatway.Enabled = IsCurrentNodeMaster;
        }
    }
}
