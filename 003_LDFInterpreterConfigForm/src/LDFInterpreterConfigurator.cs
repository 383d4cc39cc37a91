/*
 * Edits the bus configuration XML named on the command line. LoadXML reads the file into the
 * shared DSData model, asks for a new path for any missing LDF, and builds one ConfigLineControl
 * row per bus. The add and remove buttons change DSData.Buses and rebuild the rows. CheckAndSave
 * validates every bus and the gateway pair, regenerates enum strings from the LDFs, and writes the
 * XML back. On closing, the form compares a fresh serialization with the file on disk and offers
 * to save only if they differ. LoadXML must run before the form is shown, because every handler
 * dereferences DSData.
 */
using LDFInterpreterConfigForm.Models.DSInterface;
using LDFInterpreterConfigForm.Resource;
using LdfInterpreterUtil;
using LdfInterpreterUtil.Data;
using WELRONIA.Tools;

using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LDFInterpreterConfigForm
{
    public partial class LDFInterpreterConfigurator : Form
    {
        /// <summary>
        /// Model shared by all handlers and by every row control; it stays null until LoadXML loads
        /// it.
        /// </summary>
        private DSInterface DSData;
        /// <summary>
        /// Height of the table panel, saved when the panel collapses so it can be restored.
        /// </summary>
        private int panelHight;
        /// <summary>
        /// When set, every file read and write uses Windows-1252, and the flag is also passed to
        /// XML (de)serialization.
        /// </summary>
        private bool VB6Compatibility;
        private string XmlFileContent;
        /// <summary>
        /// Path taken from args[0]; saving and the close-time comparison both use it.
        /// </summary>
        private string XmlFilePath;

        public LDFInterpreterConfigurator()
        {
            // Only builds the controls; no data is loaded here.
            InitializeComponent();
        }

        /// <summary>
        /// Returns false at the first failed check, after showing a message, and writes nothing in
        /// that case.
        /// </summary>
        public bool CheckAndSave()
        {
            foreach (var item in DSData.Buses)
            {
                // Check if every bus has a defined LDF
                if (String.IsNullOrEmpty(item.LdfPath))
                {
                    MessageBox.Show(MessageBoxStrings.SelectLDFFile + item.LinBus.ToString());
                    return false;
                }

                // Check if ldf exists
                if (!File.Exists(item.LdfPath))
                {
                    MessageBox.Show(MessageBoxStrings.LDFNotFoundSave + Environment.NewLine + item.LdfPath);
                    return false;
                }

                // Check if every bus has a node
                if (!String.IsNullOrEmpty(item.LdfPath))
                {
                    if (String.IsNullOrEmpty(item.Node))
                    {
                        MessageBox.Show(MessageBoxStrings.SelectNode + item.LinBus.ToString());
                        return false;
                    }
                }
            }

            // The gateway rules apply only when at least one bus is flagged as a gateway.
            if (DSData.Buses.Any(x => x.IsGateway))
            {
                if (DSData.Buses.Any(x => x.Gateways.Count != 0) == false)
                {
                    if (DSData.Buses.Any(x => x.IsGateway))
                    {
                        MessageBox.Show(MessageBoxStrings.GatewaysNoSelection);
                        return false;
                    }
                }

                // Inside this block at least one bus is a gateway, so exactly two are required;
                // one, three or more abort the save.
                if (DSData.Buses.Count(x => x.IsGateway) != 2 && DSData.Buses.Count(x => x.IsGateway) != 0)
                {
                    MessageBox.Show(MessageBoxStrings.WrongGatewayCount);
                    return false;
                }

                // The two gateway buses must point to the same LDF path, compared as strings.
                if (DSData.Buses.Where(x => x.IsGateway).First().LdfPath != DSData.Buses.Where(x => x.IsGateway).Last().LdfPath)
                {
                    MessageBox.Show(MessageBoxStrings.GatewaysDifrentLDFs);
                    return false;
                }

                // The two gateways must use different nodes in that LDF.
                if (DSData.Buses.Where(x => x.IsGateway).First().Node == DSData.Buses.Where(x => x.IsGateway).Last().Node)
                {
                    MessageBox.Show(MessageBoxStrings.GatewayOneMaster);
                    return false;
                }
            }

            // The enum strings are rebuilt from the current LDFs, then the call args are
            // generated, then the model is serialized. Enum.Parse throws if Target is not a
            // HardwareTarget name.
            GenerateEnumStrings((HardwareTarget)Enum.Parse(typeof(HardwareTarget), DSData.Target));
            DSData.GenerateCallArgs();
            string output = DSData.SerializeObject(VB6Compatibility);

            WriteFile(XmlFilePath, output);
            return true;
        }

        /// <summary>
        /// The -vb6 switch is matched case-insensitively, but only when at least two arguments are
        /// given.
        /// </summary>
        public void LoadXML(string[] args)
        {
            if (args.Length < 1)
            {
                return;
            }
            // The path is stored before its existence check, so it is set even when the load
            // throws.
            XmlFilePath = args[0];
            if (!File.Exists(args[0]))
            {
                throw (new FileNotFoundException());
            }

            if (args.Length >= 2)
            {
                if (args.Any(item => item.ToLower() == "-vb6"))
                {
                    VB6Compatibility = true;
                }
                else
                {
                    VB6Compatibility = false;
                }
            }
            else
            {
                VB6Compatibility = false;
            }
            // The raw content is read with the same encoding choice that the deserializer is
            // given.
            XmlFileContent = ReadFile(args[0]);

            LoadXML(XmlFileContent);
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.CheckFileExists = true;
            openFile.CheckPathExists = true;

            // Check LDFs are there
            foreach (DSInterfaceBus item in DSData.Buses)
            {
                // Check if ldf exists
                if (!File.Exists(item.LdfPath))
                {
                    // For each missing LDF, the user may pick a replacement. The dialog is
                    // pre-filled with the old file name.
                    if (MessageBox.Show(MessageBoxStrings.LDFNotFound + Environment.NewLine + item.LdfPath, "LDF Interpreter Configurator", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        openFile.FileName = Path.GetFileName(item.LdfPath);

                        if (openFile.ShowDialog() == DialogResult.OK && File.Exists(openFile.FileName))
                        {
                            item.LdfPath = openFile.FileName;

                            // A replacement path triggers CheckAndSave at once, so the XML is
                            // rewritten if all checks pass.
                            CheckAndSave();
                        }
                    }
                }
            }

            // An empty mapping is filled with identity pairs; for example, SCI 3 maps to Enum "3".
            if (DSData.SCIBusToEnums.Count == 0)
            {
                foreach (int sci in DSData.AvailableSCIBuses)
                {
                    DSData.SCIBusToEnums.Add(new DSSCIToEnumPair { Enum = sci.ToString(), SCI = sci });
                }
            }

            UpdateRows();
        }

        /// <summary>
        /// Returns false without rebuilding TakenSCIBuses when no SCI buses are available or
        /// OutputDirectory is null.
        /// </summary>
        public bool LoadXML(string xml)
        {
            DSData = DSInterface.DeserializeObject(xml, VB6Compatibility);

            if (DSData.AvailableSCIBuses.Count <= 0)
            {
                return false;
            }

            if (DSData.OutputDirectory == null)
            {
                return false;
            }

            // TakenSCIBuses is rebuilt from the buses, so it always mirrors the SciBus values read
            // from the XML.
            DSData.TakenSCIBuses.Clear();

            foreach (DSInterfaceBus item in DSData.Buses)
            {
                DSData.TakenSCIBuses.Add(item.SciBus);
            }

            return true;
        }

        /// <summary>
        /// Builds a sample model: four buses with indexes 0 to 3, each on node "BDM" with four
        /// gateway entries, SCI buses 0 to 3 taken, and 2 to 5 available.
        /// </summary>
        private static DSInterface GenerateTestDataDSInterface()
        {
            DSInterface result = new DSInterface();
            int anz = 4;
            result.LDFInterpreterCallArgs = "dbtable \"S:\\_KND_SW\\Melsatia\\IUG_Test\\F15 - F16_KW14_11_V3_AC - LIN_4_V8_1(Klappen).LDF\";IHKA;0 \"S:\\_KND_SW\\Melsatia\\IUG_Test\\F15 - F16_KW14_11_V3_AC - LIN_4_V8_1(Klappen).LDF\";BK_PTC;1 -o S:\\_KND_SW\\Melsatia\\IUG_Test -g BK_PTC;VIRT_COOLING;EKMV20_LIN;Geblaese_Regler_1;PTC_EXHT_BLW_TRD_TIR;SH_ZH";

            for (int i = 0; i < anz; i++)
            {
                result.TakenSCIBuses.Add(i);
                result.Buses.Add(new DSInterfaceBus(i));
                result.Buses[i].LdfPath = "LOL" + i.ToString() + ".ldf";
                result.Buses[i].Node = "BDM";
                result.Buses[i].IsGateway = false;
                result.Buses[i].Gateways = new System.Collections.Generic.List<string>();

                result.AvailableSCIBuses.Add(i + 2);

                for (int j = 0; j < anz; j++)
                {
                    result.Buses[i].Gateways.Add("BLUB" + j.ToString());
                }
            }

            result.SetSciToLinBus();

            return result;
        }

        private void buttonAddBus_Click(object sender, EventArgs e)
        {
            // A new bus needs a free SCI bus, so no more buses are allowed than there are SCI
            // buses.
            if (DSData.AvailableSCIBuses.Count <= DSData.Buses.Count)
            {
                MessageBox.Show(MessageBoxStrings.AllBusesInUse);
                return;
            }

            // The new bus gets the next index and the first available SCI bus that no bus uses;
            // with 2, 3 and 4 available and 2 in use, it gets 3.
            DSInterfaceBus bus = new DSInterfaceBus(DSData.Buses.Count)
            {
                SciBus = DSData.AvailableSCIBuses.Where(item => (DSData.Buses.Any(entry => entry.SciBus == item) == false)).First()
            };
            DSData.TakenSCIBuses.Add(bus.SciBus);
            DSData.Buses.Add(bus);
            UpdateRows();
        }

        private void buttonCheckAndSave_Click(object sender, EventArgs e)
        {
            if (CheckAndSave())
            {
                Close();
            }
        }

        private void buttonRemoveBus_Click(object sender, EventArgs e)
        {
            if (0 >= DSData.Buses.Count)
            {
                MessageBox.Show(MessageBoxStrings.AllBusesRemoved);
                return;
            }

            // Only the last bus can be removed, and its SCI bus is released from TakenSCIBuses
            // before the bus itself is dropped.
            DSData.TakenSCIBuses.Remove(DSData.Buses[DSData.Buses.Count - 1].SciBus);
            DSData.Buses.RemoveAt(DSData.Buses.Count - 1);
            UpdateRows();
        }

        private void LDFInterpreterConfigurator_Load(object sender, EventArgs e)
        {
            Focus();
            // The title shows the product and version, for example "Name V1.2".
            Text = AssemblyInfo.Product + " V" + AssemblyInfo.Version;
        }

        private void GenerateEnumStrings(HardwareTarget target)
        {
            // With no buses, there is no LDF to parse, so an empty LinEnumStrings is stored.
            if (DSData.Buses.Count == 0)
            {
                DSData.EnumStrings = new LinEnumStrings();
                return;
            }

            LdfInterpreter interpreter = new LdfInterpreter();
            foreach (DSInterfaceBus bus in DSData.Buses)
            {
                string content;
                if (VB6Compatibility)
                {
                    content = File.ReadAllText(bus.LdfPath, Encoding.GetEncoding(1252));
                }
                else
                {
                    content = File.ReadAllText(bus.LdfPath);
                }

                // All LDFs go into one interpreter, each keyed by its node and SCI bus number, so
                // the enums cover every bus.
                interpreter.ParseAndAddLDF(content, bus.Node, bus.SciBus.ToString());
            }
            DSData.EnumStrings = interpreter.GenerateEnumStrings(target);
        }

        private string GenerateTestDataXMLString()
        {
            return GenerateTestDataDSInterface().SerializeObject(VB6Compatibility);
        }

        private void LDFInterpreterConfigurator_FormClosing(object sender, FormClosingEventArgs e)
        {
            string readString = ReadFile(XmlFilePath);

            // An unchanged model closes without a prompt. After a successful save the file holds
            // this same text, so the save button closes silently.
            if (DSData.SerializeObject(VB6Compatibility) == readString)
            {
                return;
            }

            // Cancel keeps the form open; Yes saves and stays open if validation fails; No closes
            // without saving.
            DialogResult dlgResult = MessageBox.Show(MessageBoxStrings.ClosingMessage, MessageBoxStrings.ClosingMessageTitle, MessageBoxButtons.YesNoCancel);
            if (dlgResult == DialogResult.Cancel)
            {
                e.Cancel = true;
            }

            if (dlgResult == DialogResult.Yes)
            {
                e.Cancel = !CheckAndSave();
            }
        }

        private void Line_NodeChanged(object sender, EventArgs e)
        {
            // Every row control refreshes its gateway list whenever any row's node changes. The
            // cast holds because UpdateRows adds only ConfigLineControl items.
            foreach (var item in tableLayoutPanel1.Controls)
            {
                ((ConfigLineControl)item).UpdateGatewayCheckedList();
            }
        }

        private string ReadFile(string file)
        {
            if (VB6Compatibility)
            {
                return File.ReadAllText(file, Encoding.GetEncoding(1252));
            }
            else
            {
                // Without VB6 mode, File.ReadAllText uses its default UTF-8 decoding.
                return File.ReadAllText(file);
            }
        }

        private void UpdateRows()
        {
            // The rows are rebuilt from scratch, with one row per bus in list order.
            tableLayoutPanel1.Controls.Clear();
            tableLayoutPanel1.RowStyles.Clear();

            int i = 0;
            foreach (DSInterfaceBus bus in DSData.Buses)
            {
                ConfigLineControl line = new ConfigLineControl(bus, DSData, VB6Compatibility);
                line.Dock = DockStyle.Fill;
                line.NodeChanged += Line_NodeChanged;
                tableLayoutPanel1.Controls.Add(line, 0, i++);
            }

            // With no buses, the panel collapses and the form shrinks by the panel's height. The
            // height is added back when buses return.
            if (DSData.Buses.Count == 0)
            {
                panelHight = tableLayoutPanel1.Height;
                Height -= panelHight;
                tableLayoutPanel1.Height = 0;
            }
            else if (tableLayoutPanel1.Height == 0)
            {
                Height += panelHight;
                tableLayoutPanel1.Height = panelHight;
            }

            // A gateway needs two buses, so a single remaining bus cannot stay flagged as a
            // gateway.
            if (DSData.Buses.Count == 1)
            {
                DSData.Buses[0].IsGateway = false;
            }
        }

        private void WriteFile(string file, string data)
        {
            if (VB6Compatibility)
            {
                File.WriteAllText(file, data, Encoding.GetEncoding(1252));
            }
            else
            {
                File.WriteAllText(file, data);
            }
        }
    }
}
