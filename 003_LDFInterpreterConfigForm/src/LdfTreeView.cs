/*
 * Shows one bus's LDF as a tree. The LDF is parsed for the bus's node, and that node becomes the
 * root. Below it are the frames the node publishes (TX) or subscribes to (RX), each with its
 * signals.
 */
using LDFInterpreterConfigForm.Models.DSInterface;
using LDFInterpreterConfigForm.Resource;
using LdfInterpreterUtil;

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace LDFInterpreterConfigForm
{
    public partial class LdfTreeView : Form
    {
        /// <summary>
        /// Set by the constructor before Load runs; its LdfPath, Node and SciBus feed the parser.
        /// </summary>
        private DSInterfaceBus CurrentBus { get; set; }

        public LdfTreeView(DSInterfaceBus bus)
        {
            CurrentBus = bus;
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void LdfTreeView_Load(object sender, EventArgs e)
        {
            LdfInterpreter li = new LdfInterpreter();
            // The file is always read with the default encoding, whatever the VB6 setting.
            string content = File.ReadAllText(CurrentBus.LdfPath);
            if (!li.ParseAndAddLDF(content, CurrentBus.Node, CurrentBus.SciBus.ToString()))
            {
                MessageBox.Show(MessageBoxStrings.ErrorInLdfFile);
                Close();
                return;
            }

            // Only one LDF was added, so the first entry is this bus's.
            LdfInterpreterUtil.Data.Ldf ldf = li.Ldfs[0];

            TreeNode main_node = new TreeNode(ldf.SelfNode.node_name);

            var frames = ldf.DFrames.Where(frame => (frame.Value.published_by != null && frame.Value.published_by == ldf.SelfNode) ||
                                                        (frame.Value.subscribed_by != null && frame.Value.subscribed_by.Contains(ldf.SelfNode))).ToList();

            foreach (var frame in frames)
            {
                // A frame the node publishes is marked TX; any other frame in the list is one it
                // subscribes to.
                string tx_rx = frame.Value.published_by == ldf.SelfNode ? "TX" : "RX";
                TreeNode frame_node = new TreeNode(frame.Value.frame_name + "(" + tx_rx + ")");

                int start_pos = 0;
                if (frame.Value.signals != null)
                {
                    foreach (var signal in frame.Value.signals)
                    {
                        // The label reads name(offset, size, first init value). Offsets add up
                        // signal sizes in list order, so sizes 8 and 4 give offsets 0 and 8.
                        TreeNode signal_node = new TreeNode(signal.signal_name + "(" + start_pos.ToString() + ", " + signal.signal_size + ", " + signal.init_value[0] + ")");
                        start_pos += int.Parse(signal.signal_size);

                        frame_node.Nodes.Add(signal_node);
                    }
                }

                main_node.Nodes.Add(frame_node);
            }

            main_node.ExpandAll();
            treeViewLdfData.Nodes.Add(main_node);
        }
    }
}
