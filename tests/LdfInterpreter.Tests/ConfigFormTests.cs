/*
 * These xUnit tests drive the LIN configuration form and its DSInterface model. Each form test
 * writes a code page 1252 configuration into a directory from Shell.TempDir and loads it the way
 * Program does, with the path as the first argument. The tests then find controls by name, raise
 * their clicks by reflection and read back the saved XML. One test runs the generator with the
 * saved call arguments and checks the generated header for an entry the form predicted. The
 * DSInterface tests check the call-argument and SCI assignment rules without any window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using LDFInterpreterConfigForm;
using LDFInterpreterConfigForm.Models.DSInterface;
using Xunit;

namespace LdfInterpreter.Tests
{
    /// <summary>
    /// The configuration form as its Program starts it: a window under Xvfb on a bus configuration.
    /// </summary>
    [Collection("Forms")]
    public class ConfigFormTests
    {
        /// <summary>
        /// This matches the encoding named in the XML declaration, for both writing and reading
        /// back.
        /// </summary>
        private static readonly Encoding Latin = Encoding.GetEncoding(1252);

        /// <summary>
        /// Every bus points at the same Shell.Ldf and picks a node from it. The flag is lower-cased
        /// because bool.ToString gives "True" or "False", and XML booleans need lowercase.
        /// </summary>
        private static string Bus(int lin, string node, int sci, bool gateway = false, string gateways = "") =>
            $"<DSInterfaceBus><Gateways>{gateways}</Gateways><IsGateway>{gateway.ToString().ToLower()}</IsGateway><LdfPath>{Shell.Ldf}</LdfPath>"
            + $"<LinBus>{lin}</LinBus><Node>{node}</Node><SciBus>{sci}</SciBus></DSInterfaceBus>";

        /// <summary>
        /// Every configuration offers SCI buses 1 to 3 and targets HCS12. The returned path is what
        /// the tests pass to LoadXML.
        /// </summary>
        private static string WriteConfig(string buses, string output)
        {
            string file = Path.Combine(Shell.TempDir(), "config.xml");
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"windows-1252\"?><DSInterface><AvailableSCIBuses><int>1</int><int>2</int><int>3</int></AvailableSCIBuses>"
                + $"<Buses>{buses}</Buses><OutputDirectory>{output}</OutputDirectory><Target>HCS12</Target></DSInterface>", Latin);
            return file;
        }

        /// <summary>
        /// The search is recursive, and First throws when no control has that name.
        /// </summary>
        private static Control Find(Control parent, string name) => parent.Controls.Find(name, true).First();

        /// <summary>
        /// There is one row control per bus, in bus order.
        /// </summary>
        private static Control.ControlCollection Rows(Form form) => Find(form, "tableLayoutPanel1").Controls;

        /// <summary>
        /// OnClick is protected, so reflection runs the button's click handlers without showing the
        /// window or sending mouse input.
        /// </summary>
        private static void Click(Control parent, string button) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find(parent, button), new object[] { EventArgs.Empty });

        [Fact]
        public void StartThenCheckAndSaveWritesCallArgsThatGenerateTheTables()
        {
            string output = Path.Combine(Shell.TempDir(), "out");
            string xml = WriteConfig(Bus(0, "BCM", 1) + Bus(1, "Seat", 2), output);
            using (var form = new LDFInterpreterConfigurator())
            {
                form.LoadXML(new[] { xml });
                Assert.Equal(new[] { "BCM [M]", "Seat [S]" }, Rows(form).Cast<Control>().Select(row => Find(row, "comboBoxNode").Text));
                Assert.Equal(new object[] { "BCM [M]", "DoorLeft [S]", "Seat [S]" }, ((ComboBox)Find(Rows(form)[0], "comboBoxNode")).Items.Cast<object>());
                // CheckAndSave writes over the file it loaded, which is why the same path is read
                // next.
                Assert.True(form.CheckAndSave());
            }
            DSInterface saved = DSInterface.DeserializeObject(File.ReadAllText(xml, Latin), false);
            // Each bus becomes a quoted path, node and SCI joined by semicolons, followed by the
            // quoted output and target, with a trailing space.
            Assert.Equal($"dbtable \"{Shell.Ldf}\";BCM;1 \"{Shell.Ldf}\";Seat;2 -o \"{output}\" -t \"HCS12\" ", saved.LDFInterpreterCallArgs);
            Assert.Equal(new[] { "LIN0_ST_NORMALTABLE", "LIN0_ST_DIAGTABLE" }, saved.EnumStrings.LinSchedules);
            // Index 6 lies past all bus 0 frames and their LIN0_FRM_MAX marker.
            Assert.Equal("LIN1_FRM_SEAT_STATUS", saved.EnumStrings.LinFrames[6]);
            Assert.Equal(new[] { "1", "2", "3" }, saved.SCIBusToEnums.Select(pair => pair.Enum));

            // This links the form's saved enum names to the generator's real header output.
            var (code, _) = Shell.Run("LDF_Interpreter_Shell.exe", saved.LDFInterpreterCallArgs);
            Assert.Equal(0, code);
            Assert.Contains("\tLIN1_FRM_SEAT_STATUS,", File.ReadAllText(Path.Combine(output, "lin_db_tables.h")));
        }

        /// <summary>
        /// Bus 0 holds SCI 2, so the two added rows take the free SCIs in ascending order, 1 then
        /// 3. Remove drops the last row.
        /// </summary>
        [Fact]
        public void AddBusTakesTheNextFreeSciAndRemoveBusTheLast()
        {
            string xml = WriteConfig(Bus(0, "BCM", 2), "out");
            using (var form = new LDFInterpreterConfigurator())
            {
                form.LoadXML(new[] { xml });
                Click(form, "buttonAddBus");
                Click(form, "buttonAddBus");
                Assert.Equal(new[] { "Bus 0", "Bus 1", "Bus 2" }, Rows(form).Cast<Control>().Select(row => Find(row, "labelBus").Text));
                Assert.Equal(new[] { "2", "1", "3" }, Rows(form).Cast<Control>().Select(row => Find(row, "comboBoxLinBusEnum").Text));
                Click(form, "buttonRemoveBus");
                Assert.Equal(new[] { "Bus 0", "Bus 1" }, Rows(form).Cast<Control>().Select(row => Find(row, "labelBus").Text));
            }
        }

        [Fact]
        public void TreeViewShowsTheFramesAndSignalsOfTheNode()
        {
            // Show creates the controls and fills the tree, and the first root node is the chosen
            // node.
            using (var tree = new LdfTreeView(new DSInterfaceBus(0) { LdfPath = Shell.Ldf, Node = "Seat", SciBus = 1 }))
            {
                tree.Show();
                TreeNode node = ((TreeView)Find(tree, "treeViewLdfData")).Nodes[0];
                Assert.Equal("Seat", node.Text);
                Assert.Equal(new[] { "BCM_Cmd(RX)", "Seat_Status(TX)" }, node.Nodes.Cast<TreeNode>().Select(frame => frame.Text));
                Assert.Equal(new[] { "SeatPos(0, 16, 0x00)", "SeatError(16, 1, 0)" }, node.Nodes[1].Nodes.Cast<TreeNode>().Select(signal => signal.Text));
                tree.Close();
            }
        }

        [Fact]
        public void Vb6WritesTheXmlInCodePage1252AndReadsItBack()
        {
            string xml = WriteConfig(Bus(0, "BCM", 1), "Ausgabe_ä");
            using (var form = new LDFInterpreterConfigurator())
            {
                // The flag is given in upper case here.
                form.LoadXML(new[] { xml, "-VB6" });
                Assert.True(form.CheckAndSave());
            }
            byte[] bytes = File.ReadAllBytes(xml);
            // In code page 1252, ä is the single byte 0xE4, so finding that byte shows the file
            // was not written as UTF-8.
            Assert.Contains((byte)0xE4, bytes);
            string text = Latin.GetString(bytes);
            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"windows-1252\"?>", text, StringComparison.OrdinalIgnoreCase);
            Assert.Equal("Ausgabe_ä", DSInterface.DeserializeObject(text, true).OutputDirectory);
        }

        [Fact]
        public void ProgramExitCodes()
        {
            // With no arguments the exit code is 3; a path to a missing file gives 1.
            Assert.Equal(3, Shell.Run("LDFInterpreterConfigForm.exe", "").Code);
            Assert.Equal(1, Shell.Run("LDFInterpreterConfigForm.exe", "missing.xml").Code);
        }
    }

    /// <summary>
    /// The rules behind the saved call arguments.
    /// </summary>
    public class DSInterfaceTests
    {
        /// <summary>
        /// With no buses, the call arguments use the "empty" verb.
        /// </summary>
        [Fact]
        public void CallArgsWithoutBusAskForTheEmptyTables()
        {
            var data = new DSInterface { OutputDirectory = "out", Target = "RH850" };
            data.GenerateCallArgs();
            Assert.Equal("empty -o \"out\" -t \"RH850\" ", data.LDFInterpreterCallArgs);
        }

        /// <summary>
        /// In both cases BCM is the master. The first theory puts Seat's SCI 2 before BCM's 1; the
        /// second puts DoorLeft's SCI 1 before BCM's 2. The buses are also added out of order, yet
        /// the call arguments list bus 0 first.
        /// </summary>
        [Theory]
        [InlineData("BCM", "Seat", "DoorLeft", "-g2 2;1;Seat")]
        [InlineData("DoorLeft", "Seat", "BCM", "-g2 1;2;Seat")]
        public void CallArgsOfAGatewayPairNameTheSlaveSideFirst(string listNode, string gateway, string otherNode, string g2)
        {
            var data = new DSInterface { OutputDirectory = "out" };
            data.Buses.Add(new DSInterfaceBus(1) { LdfPath = Shell.Ldf, Node = otherNode, SciBus = 2, IsGateway = true });
            data.Buses.Add(new DSInterfaceBus(0) { LdfPath = Shell.Ldf, Node = listNode, SciBus = 1, IsGateway = true });
            data.Buses[1].Gateways.Add(gateway);
            data.GenerateCallArgs();
            Assert.Equal($"dbtable \"{Shell.Ldf}\";{listNode};1 \"{Shell.Ldf}\";{otherNode};2 -o \"out\" -t \"HCS12\" {g2} ", data.LDFInterpreterCallArgs);
        }

        /// <summary>
        /// Bus 0 keeps SCI 3, and the free 2 and 4 go to buses 1 and 2 in order. TakenSCIBuses
        /// lists only those two.
        /// </summary>
        [Fact]
        public void SetSciToLinBusHandsEachFreeSciToAFreeBus()
        {
            var data = new DSInterface();
            data.AvailableSCIBuses.AddRange(new[] { 2, 3, 4 });
            data.Buses.Add(new DSInterfaceBus(0) { SciBus = 3 });
            data.Buses.Add(new DSInterfaceBus(1));
            data.Buses.Add(new DSInterfaceBus(2));
            Assert.True(data.SetSciToLinBus());
            Assert.Equal(new[] { 3, 2, 4 }, data.Buses.Select(bus => bus.SciBus));
            Assert.Equal(new[] { 2, 4 }, data.TakenSCIBuses);

            // An SCI bus left over when every bus holds one stays free.
            data.AvailableSCIBuses.Add(5);
            Assert.True(data.SetSciToLinBus());
            Assert.Equal(new[] { 3, 2, 4 }, data.Buses.Select(bus => bus.SciBus));
        }
    }
}
