using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace LdfInterpreter.Tests
{
    /// <summary>
    /// The commands of LDF_Interpreter_Shell, run as the README runs them.
    /// </summary>
    public class ShellTests
    {
        /// <summary>
        /// Each node argument has the form path;node;bus number, here BCM as master on bus 1.
        /// </summary>
        private static readonly string Master = Shell.Ldf + ";BCM;1";

        [Fact]
        public void NodesListsMasterAndSlavesAndWritesNodesTxt()
        {
            string dir = Path.Combine(Shell.TempDir(), "new");
            var (code, output) = Shell.LdfShell("nodes", Shell.Ldf, "-o", dir);
            Assert.Equal(0, code);
            // Output lines end in "\n", and Nodes.txt holds exactly the printed list.
            string expected = "Master: BCM\nSlave:  DoorLeft\nSlave:  Seat\n";
            Assert.Contains(expected, output);
            Assert.Equal(expected, File.ReadAllText(Path.Combine(dir, "Nodes.txt")));
        }

        [Fact]
        public void SymbolsPrintsAndWritesTheSymFileOfTheNode()
        {
            string dir = Path.Combine(Shell.TempDir(), "new");
            var (code, output) = Shell.LdfShell("symbols", Shell.Ldf + ";Seat", "-o", dir);
            Assert.Equal(0, code);
            string sym = File.ReadAllText(Path.Combine(dir, "Sym.sym"));
            Assert.Contains("Title=\"SeatSymFile\"", sym);
            Assert.Contains("[Seat_Status]\nID=021h\nDLC=3", sym);
            Assert.Contains("enum VtSig_LightSwitch(0=\"off\", 1=\"parking\", 2=\"low beam\")", sym);
            Assert.Contains("Var=SeatPos unsigned 0,16 /e:VtSig_SeatPos /u:\"percent\" /o:0 /max:127 /f:0.5 ", sym);
            Assert.Contains(sym, output);
        }

        [Fact]
        public void EnumsNumbersEachLdfAsItsOwnLinBus()
        {
            string dir = Path.Combine(Shell.TempDir(), "new");
            // The LIN prefixes follow argument order: the arguments numbered 1 and 2 become LIN0
            // and LIN1.
            var (code, output) = Shell.LdfShell("enums", Master, Shell.Ldf + ";DoorLeft;2", "-o", dir);
            Assert.Equal(0, code);
            Assert.Equal(new[] { "Enums.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName));
            string enums = File.ReadAllText(Path.Combine(dir, "Enums.txt"));
            Assert.Contains("LIN1_DP_DOORLEFTERROR\n\n\n# Frames #\n\nLIN0_FRM_BCM_CMD\n", enums);
            Assert.Contains(enums, output);
            Assert.Contains("# Data Points #\n\nLIN0_DP_LIGHTSWITCH\n", output);
            Assert.Contains("LIN0_DP_SEATERROR\nLIN1_DP_LIGHTSWITCH\nLIN1_DP_WINDOWCMD\nLIN1_DP_WINDOWPOS\nLIN1_DP_DOORLEFTERROR\n\n", output);
            Assert.Contains("LIN0_FRM_DIAG_MASTER_REQUEST\nLIN0_FRM_MAX\nLIN1_FRM_DOORLEFT_STATUS\nLIN1_FRM_BCM_CMD\n", output);
            // Only a master bus has schedule tables.
            Assert.Contains("# Schedules #\n\nLIN0_ST_NORMALTABLE\nLIN0_ST_DIAGTABLE\n\n", output);
        }

        [Theory]
        [InlineData("HCS12", "bios.h", "BCM")]
        [InlineData("RH850", "hal_data_types.h", "BCM")]
        [InlineData("HCS12", "bios.h", "Seat")]
        [InlineData("RH850", "hal_data_types.h", "Seat")]
        [InlineData("HCS12", "bios.h", "BCM", "Seat")]
        [InlineData("HCS12", "bios.h", "BCM", "DoorLeft", "-g2", "2;1;Seat")]
        public void DbtableWritesAHeaderThatDeclaresWhatTheCFileUses(string target, string include, string node, params string[] more)
        {
            string dir = Path.Combine(Shell.TempDir(), "new");
            // The second LDF argument is inserted at index 2, after the first node and before the
            // options; the remaining extras (-g2 and its value) go at the end.
            var args = new List<string> { "dbtable", Shell.Ldf + ";" + node + ";1", "-t", target, "-o", dir };
            if (more.Length > 0)
            {
                args.Insert(2, Shell.Ldf + ";" + more[0] + ";2");
                args.AddRange(more.Skip(1));
            }
            var (code, output) = Shell.LdfShell(args.ToArray());
            Assert.Equal(0, code);
            string c = File.ReadAllText(Path.Combine(dir, "lin_db_tables.c"));
            string h = File.ReadAllText(Path.Combine(dir, "lin_db_tables.h"));
            Assert.Contains("### LIN DB Tables C Code ###", output);
            Assert.Contains(h, output);
            Assert.Contains("#include \"" + include + "\"", h);
            Assert.Equal(target == "RH850", h.Contains("#pragma ghs nowarning 1981") && c.EndsWith("#pragma ghs endnowarning"));
            Assert.Equal(target == "HCS12", c.Contains("WELRONIA_FAR ext_dyn_lin_rx_msg_queue[") && h.Contains("WELRONIA_FAR ext_dyn_lin_rx_msg_queue["));
            AssertCompiles(dir);
        }

        [Fact]
        public void DbtableWithGatewayRoutesBetweenTheTwoBuses()
        {
            string dir = Shell.TempDir();
            // Seat is on bus 1 and BCM on bus 2; the "-g2 1;2;Seat" route shows up in the table as
            // LIN_BUS_0 to LIN_BUS_1.
            var (code, _) = Shell.LdfShell("dbtable", Shell.Ldf + ";Seat;1", Master.Replace(";1", ";2"), "-g2", "1;2;Seat", "-o", dir);
            Assert.Equal(0, code);
            string c = File.ReadAllText(Path.Combine(dir, "lin_db_tables.c"));
            string h = File.ReadAllText(Path.Combine(dir, "lin_db_tables.h"));
            Assert.Contains("{ LIN_BUS_0, LIN_BUS_1 },", c);
            Assert.Contains("#define LIN_GW_DB_MAX                   (1)", h);
            Assert.Contains("LIN1_FRM_MAX,", h);
            AssertCompiles(dir);
        }

        /// <summary>
        /// gcc checks the pair against a small stand-in for the firmware's driver types: every name
        /// the .c file uses must be declared, and every extern must match its definition.
        /// </summary>
        private static void AssertCompiles(string dir, string warnings = "-Werror")
        {
            var gcc = Process.Start(new ProcessStartInfo("gcc", $"-fsyntax-only {warnings} -Wno-unknown-pragmas -I \"{Path.Combine(Shell.Dir, "firmware")}\" -I \"{dir}\" \"{Path.Combine(dir, "lin_db_tables.c")}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            });
            // Standard error is read to the end before waiting, because a full pipe would block
            // gcc and the wait would never return.
            string errors = gcc.StandardError.ReadToEnd();
            gcc.WaitForExit();
            Assert.True(gcc.ExitCode == 0, errors);
        }

        [Fact]
        public void HelpAndVersion()
        {
            var (code, output) = Shell.LdfShell("help");
            Assert.Equal(0, code);
            Assert.Contains("LDF_Interpreter_Shell.exe dbtable <LDFFILEPATH;SELFNODE;SCINUMBER>...", output);
            (code, output) = Shell.LdfShell("version");
            Assert.Equal(0, code);
            // The output is compared exactly, line endings included.
            Assert.Equal("### LDF_to_Usercode ###\nVersion: 1.0.0.0\n", output);
        }

        [Fact]
        public void Vb6ReadsAndWritesCodePage1252()
        {
            string dir = Shell.TempDir();
            Encoding latin = Encoding.GetEncoding(1252);
            string ldf = Path.Combine(dir, "latin.ldf");
            // The degree sign is one byte in code page 1252 and two in UTF-8, so reading or
            // writing it in the wrong encoding would change the unit in Sym.sym.
            File.WriteAllText(ldf, File.ReadAllText(Shell.Ldf).Replace("\"km/h\"", "\"°C\""), latin);
            var (code, _) = Shell.LdfShell("symbols", ldf + ";Seat", "-o", dir, "-vb6");
            Assert.Equal(0, code);
            Assert.Contains("/u:\"°C\"", File.ReadAllText(Path.Combine(dir, "Sym.sym"), latin));
        }

        [Fact]
        public void EmptyPrintsAndWritesTheTemplatesForTheTarget()
        {
            string dir = Path.Combine(Shell.TempDir(), "new");
            var (code, output) = Shell.LdfShell("empty", "-o", dir, "-t", "RH850");
            Assert.Equal(0, code);
            foreach (string name in new[] { "lin_db_tables.c", "lin_db_tables.h", "lin_diagnose.c", "lin_diagnose.h" })
            {
                string text = File.ReadAllText(Path.Combine(dir, name));
                Assert.Contains("### " + name + " ###\n" + text, output);
                // Each file is printed after a "### name ###" header, and that header is never
                // written into the file itself.
                Assert.DoesNotContain("###", text);
            }
            string h = File.ReadAllText(Path.Combine(dir, "lin_db_tables.h"));
            Assert.Contains("#pragma ghs nowarning 1981", h);
            Assert.Contains("#include \"hal_data_types.h\"", h);
            Assert.Contains("uint8_t ext_dyn_lin_rx_msg_queue_read[", h);
            // The templates are the tables for zero buses: their "= {0}" rows draw warnings.
            AssertCompiles(dir, "");

            (code, output) = Shell.LdfShell("empty");
            Assert.Equal(0, code);
            Assert.Contains("#include \"bios.h\"", output);
            Assert.Contains("uint8_t WELRONIA_FAR ext_dyn_lin_rx_msg_queue_read[", output);
            Assert.DoesNotContain("#pragma", output);
        }

        [Theory]
        [InlineData("frobnicate")]
        [InlineData("empty", "-t", "NOSUCH")]
        [InlineData("nodes", "missing.ldf")]
        [InlineData("dbtable", "missing.ldf;BCM;1")]
        [InlineData("-g", "1;2;Seat")]
        public void HarmlessMistakesGiveTheHelpAndError(params string[] args)
        {
            // Each of these mistakes exits with code 1 and prints the usage text rather than an
            // exception.
            var (code, output) = Shell.LdfShell(args);
            Assert.Equal(1, code);
            Assert.Contains("No or incorrect command line Arguments were provided", output);
            Assert.Contains("Usage:", output);
        }

        [Fact]
        public void ABrokenSectionGivesTheExceptionAndError()
        {
            string ldf = Path.Combine(Shell.TempDir(), "broken.ldf");
            // The frame now names a node that is never declared, and the parser reports the
            // section it failed in.
            File.WriteAllText(ldf, File.ReadAllText(Shell.Ldf).Replace("0x21, Seat, 3", "0x21, Nobody, 3"));
            var (code, output) = Shell.LdfShell("nodes", ldf);
            Assert.Equal(1, code);
            Assert.Contains("Fehler aufgetreten", output);
            Assert.Contains("Bad Format in the \"Frames\" Section", output);
        }
    }
}
