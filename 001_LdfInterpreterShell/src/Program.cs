using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Data = LdfInterpreterUtil.Data;
using LdfInterpreterUtil;
using WELRONIA.Tools;
using System.Text;

namespace LdfInterpreterShell
{
    /// <summary>
    /// Command-line options; ParseArgs fills these and Run acts on them.
    /// </summary>
    internal class Settings
    {
        public GatwayInfo GatewayInfo { get; set; }

        public bool GenerateCanSymFile { get; set; }

        public bool GenerateEnums { get; set; }

        public bool GenerateLinDbTable { get; set; }

        public bool GenerateNodeList { get; set; }

        public List<LdfInfo> Ldfs { get; set; }

        public bool OutputEmpty { get; set; }

        public bool OutputHelp { get; set; }

        public string OutputPath { get; set; }

        public bool OutputVersion { get; set; }

        public Data.HardwareTarget Target { get; set; }

        public bool VB6Compatibility { get; set; }

        public Settings()
        {
            this.GenerateCanSymFile = false;
            this.GenerateLinDbTable = false;
            this.GenerateNodeList = false;
            this.GenerateEnums = false;
            this.Ldfs = new List<LdfInfo>();
            this.OutputHelp = false;
            this.OutputPath = null;
            this.OutputVersion = false;
            this.VB6Compatibility = false;
        }

        /// <summary>
        /// Returns false on any unknown token, missing LDF file or bad option value, which makes
        /// Run print the help and exit with Error.
        /// </summary>
        public bool ParseArgs(string[] args)
        {
            List<string> stringList = new List<string>();
            string[] strArrays = args;
            int stIndex = 0;
            while (stIndex < (int)strArrays.Length)
            {
                string str = strArrays[stIndex];
                // Drops empty tokens and bare newlines before parsing, so they never count as
                // arguments.
                if (str != Environment.NewLine && !string.IsNullOrEmpty(str))
                {
                    stringList.Add(str.Trim());
                }
                stIndex++;
            }
            args = stringList.ToArray();
            if ((int)args.Length < 1)
            {
                return false;
            }
            // Each case must advance stInt itself; a case that leaves it unchanged would loop
            // forever.
            int stInt = 0;
            while (stInt < (int)args.Length)
            {
                if (string.IsNullOrEmpty(args[stInt]))
                {
                    return false;
                }
                string str1 = args[stInt];
                string str2 = str1;
                if (str1 != null)
                {
                    switch (str2)
                    {
                        case "dbtable":
                            {
                                this.GenerateLinDbTable = true;
                                // The greedy groups split on the last two semicolons, so "a;b;c;d"
                                // gives path "a;b", node "c", SCI "d".
                                string str3 = "(.*);(.*);(.*)";
                                stInt++;
                                if (stInt >= (int)args.Length)
                                {
                                    return false;
                                }
                                System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(args[stInt], str3);
                                // Takes every following token that matches, so several LDFs can
                                // follow one command; the first token that does not match is left
                                // for the outer loop.
                                while (match.Success)
                                {
                                    string value = match.Groups[1].ToString();
                                    string str4 = match.Groups[2].ToString();
                                    string value1 = match.Groups[3].ToString();
                                    // The file is only checked here; it is read later in Run.
                                    if (!File.Exists(Path.GetFullPath(value)))
                                    {
                                        Console.WriteLine(string.Concat("The LDF file was not found at: ", Environment.NewLine, value, Environment.NewLine));
                                        return false;
                                    }
                                    this.Ldfs.Add(new LdfInfo(value, str4, value1));
                                    stInt++;
                                    if (stInt >= (int)args.Length)
                                    {
                                        break;
                                    }
                                    // A token with only one semicolon does not match, so it goes
                                    // back to the outer switch and will usually fail as an unknown
                                    // option.
                                    match = System.Text.RegularExpressions.Regex.Match(args[stInt], str3);
                                }
                                break;
                            }
                        case "empty":
                            {
                                this.OutputEmpty = true;
                                stInt++;
                                break;
                            }
                        case "enums":
                            {
                                this.GenerateEnums = true;
                                // Same "path;node;sci" format and greedy split as dbtable.
                                string str5 = "(.*);(.*);(.*)";
                                stInt++;
                                if (stInt >= (int)args.Length)
                                {
                                    return false;
                                }
                                System.Text.RegularExpressions.Match match1 = System.Text.RegularExpressions.Regex.Match(args[stInt], str5);
                                while (match1.Success)
                                {
                                    string value2 = match1.Groups[1].ToString();
                                    string str6 = match1.Groups[2].ToString();
                                    string value3 = match1.Groups[3].ToString();
                                    // Unlike dbtable, a missing file returns false without
                                    // printing a message.
                                    if (!File.Exists(Path.GetFullPath(value2)))
                                    {
                                        return false;
                                    }
                                    this.Ldfs.Add(new LdfInfo(value2, str6, value3));
                                    stInt++;
                                    if (stInt >= (int)args.Length)
                                    {
                                        break;
                                    }
                                    match1 = System.Text.RegularExpressions.Regex.Match(args[stInt], str5);
                                }
                                break;
                            }
                        case "symbols":
                            {
                                this.GenerateCanSymFile = true;
                                // With two groups the split is on the last semicolon only; the
                                // third LdfInfo field stays null.
                                string str7 = "(.*);(.*)";
                                stInt++;
                                if (stInt >= (int)args.Length)
                                {
                                    return false;
                                }
                                System.Text.RegularExpressions.Match match2 = System.Text.RegularExpressions.Regex.Match(args[stInt], str7);
                                // Takes at most one LDF; the next token is matched but not used
                                // and goes back to the outer loop.
                                if (match2.Success)
                                {
                                    string value4 = match2.Groups[1].ToString();
                                    string str8 = match2.Groups[2].ToString();
                                    if (!File.Exists(Path.GetFullPath(value4)))
                                    {
                                        return false;
                                    }
                                    this.Ldfs.Add(new LdfInfo(value4, str8, null));
                                    stInt++;
                                    if (stInt >= (int)args.Length)
                                    {
                                        break;
                                    }
                                    match2 = System.Text.RegularExpressions.Regex.Match(args[stInt], str7);
                                }
                                break;
                            }
                        case "nodes":
                            {
                                this.GenerateNodeList = true;
                                stInt++;
                                if (stInt >= (int)args.Length)
                                {
                                    return false;
                                }
                                // Takes the raw token as the path with no node or SCI, so it must
                                // not contain ';' unless the file name really does.
                                string item = args[stInt].ToString();
                                if (!File.Exists(Path.GetFullPath(item)))
                                {
                                    return false;
                                }
                                this.Ldfs.Add(new LdfInfo(item, null, null));
                                stInt++;
                                break;
                            }
                        case "help":
                            {
                                this.OutputHelp = true;
                                stInt++;
                                break;
                            }
                        case "version":
                            {
                                this.OutputVersion = true;
                                stInt++;
                                break;
                            }
                        default:
                            {
                                switch (str2)
                                {
                                    case "-o":
                                        {
                                            stInt++;
                                            // Rejects a value that starts with '-' so a missing
                                            // value is not taken from the next option.
                                            if (stInt >= (int)args.Length || args[stInt].StartsWith("-") || string.IsNullOrEmpty(args[stInt]))
                                            {
                                                return false;
                                            }
                                            this.OutputPath = args[stInt];
                                            stInt++;
                                            break;
                                        }
                                    case "-t":
                                        {
                                            stInt++;
                                            if (stInt >= (int)args.Length || args[stInt].StartsWith("-") || string.IsNullOrEmpty(args[stInt]))
                                            {
                                                return false;
                                            }
                                            // The name must match a HardwareTarget member; without
                                            // -t, Target keeps its default value.
                                            if (!Enum.TryParse<Data.HardwareTarget>(args[stInt], out var value))
                                            {
                                                return false;
                                            }
                                            this.Target = value;
                                            stInt++;
                                            break;
                                        }
                                    case "-vb6":
                                        {
                                            this.VB6Compatibility = true;
                                            stInt++;
                                            break;
                                        }
                                    default:
                                        {
                                            // -g is no longer supported; using it always fails
                                            // parsing.
                                            if (str2 == "-g")
                                            {
                                                stInt++;
                                                return false;
                                            }
                                            if (str2 != "-g2")
                                            {
                                                return false;
                                            }
                                            else
                                            {
                                                stInt++;
                                                if (stInt >= (int)args.Length || args[stInt].StartsWith("-") || string.IsNullOrEmpty(args[stInt]))
                                                {
                                                    return false;
                                                }
                                                // Format "master;slave;slave1[;slave2...]": at least
                                                // three fields, e.g. "1;2;A;B" gives master 1, slave
                                                // 2, slaves A and B.
                                                string[] strArrays1 = args[stInt].Split(new char[] { ';' });
                                                if ((int)strArrays1.Length < 3)
                                                {
                                                    return false;
                                                }
                                                // A non-numeric bus fails parsing.
                                                if (!int.TryParse(strArrays1[0], out int masterBus) || !int.TryParse(strArrays1[1], out int slaveBus))
                                                {
                                                    return false;
                                                }
                                                this.GatewayInfo = new GatwayInfo()
                                                {
                                                    GatewayMasterBus = masterBus,
                                                    GatewaySlaveBus = slaveBus,
                                                    Slaves = new List<string>()
                                                };
                                                for (int i = 2; i < (int)strArrays1.Length; i++)
                                                {
                                                    this.GatewayInfo.Slaves.Add(strArrays1[i]);
                                                }
                                                stInt++;
                                                break;
                                            }
                                        }
                                }
                                break;
                            }
                    }
                }
            }
            return true;
        }
    }
    class Program
    {
        static string version = string.Concat("Version: ", AssemblyInfo.Version);

        /// <summary>
        /// The numeric value becomes the process exit code: Success 0, Error 1.
        /// </summary>
        internal enum ReturnCodes
        {
            Success,
            Error
        }

        static int Main(string[] args)
        {
            Program.ReturnCodes returnCode = Program.Run(args);
            // Holds the console open only under a debugger so the output can be read.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Please press the Any Key to close ...");
                Console.ReadKey();
            }
            return (int)returnCode;
        }

        /// <summary>
        /// Reads all Text from the path provided at parameter file.
        /// Reading is based on the settings from the settings.VB6Compartibility switch.
        /// </summary>
        /// <param name="file">Filepath to read from</param>
        /// <param name="settings">used to read VB6Compartibility switch</param>
        private static string ReadFile(string file, Settings settings)
        {
            // Code page 1252 is used for -vb6; otherwise ReadAllText detects a BOM and falls back
            // to UTF-8.
            if (settings.VB6Compatibility)
            {
                return File.ReadAllText(file, Encoding.GetEncoding(1252));
            }
            else
            {
                return File.ReadAllText(file);
            }
        }

        /// <summary>
        /// One section of the enum list: "# title #", a blank line, a name a line, two blank lines.
        /// </summary>
        private static string EnumSection(string title, List<string> names)
        {
            return string.Concat("# ", title, " #", Environment.NewLine, Environment.NewLine, string.Concat(names.Select(name => name + Environment.NewLine)), Environment.NewLine, Environment.NewLine);
        }

        /// <summary>
        /// Verifies the program parameters and, based on the commands, generates the expected outputs
        /// </summary>
        /// <param name="args">Parameters form the user</param>
        private static Program.ReturnCodes Run(string[] args)
        {
            Settings programSettings = new Settings();
            LdfInterpreter ldfInterpreter = new LdfInterpreter();
            string nodeList;
            LdfInterpreterUtil.Data.LinDbFiles linDbFiles;
            string canSymFile;
            LdfInterpreterUtil.Data.LinEnumStrings linEnums;
            string enumList;
            Program.ReturnCodes returnCode;

            // The order of checks sets priority: a parse failure comes before help, and help
            // before version.
            if (!programSettings.ParseArgs(args))
            {
                Console.WriteLine(string.Concat("No or incorrect command line Arguments were provided, please see following help for correction.", Environment.NewLine));
                ShowHelp();
                returnCode = Program.ReturnCodes.Error;
            }
            else if (programSettings.OutputHelp)
            {
                ShowHelp();
                returnCode = Program.ReturnCodes.Success;
            }
            else if (programSettings.OutputVersion)
            {
                Console.WriteLine("### LDF_to_Usercode ###");
                Console.WriteLine(version);
                returnCode = Program.ReturnCodes.Success;
            }
            else if ((int)programSettings.Ldfs.Count == 0 && !programSettings.OutputEmpty)
            {
                ShowHelp();
                returnCode = Program.ReturnCodes.Success;
            }
            else
            {
                try
                {
                    List<LdfInfo> ldfs = programSettings.Ldfs;
                    // All LDFs go into one interpreter, so the outputs below cover every file
                    // given.
                    foreach (LdfInfo fs in ldfs)
                    {
                        string ldfFile = ReadFile(fs.LdfFile, programSettings);
                        ldfInterpreter.ParseAndAddLDF(ldfFile, fs.SelectedNode, fs.SciNumber);
                    }
                    // The gateway is set after all LDFs are added, so the buses it names can refer
                    // to any of them.
                    if (programSettings.GatewayInfo != null) {
                        ldfInterpreter.SetGateway(programSettings.GatewayInfo.GatewayMasterBus, programSettings.GatewayInfo.GatewaySlaveBus, programSettings.GatewayInfo.Slaves);
                    }
                }
                catch (Exception exception)
                {
                    Console.WriteLine("### LDF_Interpreter ###");
                    Console.WriteLine(string.Concat("Fehler aufgetreten", Environment.NewLine));
                    Console.WriteLine(exception.ToString());
                    return Program.ReturnCodes.Error;
                }

                // A null value means "not requested"; the write and print steps below rely on
                // that.
                nodeList = null;
                linDbFiles = null;
                canSymFile = null;
                linEnums = null;
                enumList = null;

                try
                {
                    if (programSettings.GenerateNodeList)
                    {
                        foreach (LdfInterpreterUtil.Data.Nodes nodesList in ldfInterpreter.GenerateNodesList())
                        {
                            if (nodesList.master)
                            {
                                // Each node adds one line; "Slave:  " has two spaces so the names
                                // line up with "Master: ".
                                nodeList = string.Concat(nodeList, "Master: ", nodesList.node_name, Environment.NewLine);
                            }
                            else
                            {
                                nodeList = string.Concat(nodeList, "Slave:  ", nodesList.node_name, Environment.NewLine);
                            }
                        }
                    }
                    if (programSettings.GenerateLinDbTable)
                    {
                        linDbFiles = ldfInterpreter.GenerateLinDbFiles(programSettings.Target);
                    }
                    if (programSettings.GenerateCanSymFile)
                    {
                        canSymFile = ldfInterpreter.GenerateCanSymFile();
                    }
                    if (programSettings.GenerateEnums)
                    {
                        linEnums = ldfInterpreter.GenerateEnumStrings(programSettings.Target);
                        // Three sections (data points, frames, schedules), each followed by two
                        // blank lines; printed and written as they are.
                        enumList = string.Concat(EnumSection("Data Points", linEnums.LinDataPoints), EnumSection("Frames", linEnums.LinFrames), EnumSection("Schedules", linEnums.LinSchedules));
                    }


                }
                catch (Exception exception)
                {
                    Console.WriteLine("### LDF_to_Usercode ###");
                    Console.WriteLine(string.Concat("Fehler aufgetreten", Environment.NewLine));
                    Console.WriteLine(exception.ToString());
                    return Program.ReturnCodes.Error;
                }

                // Every file written below goes into OutputPath, which is created when missing.
                if (programSettings.OutputPath != null && !Directory.Exists(programSettings.OutputPath))
                {
                    Directory.CreateDirectory(programSettings.OutputPath);
                }
                // The operator '&' evaluates both operands without short-circuiting; each is a
                // plain bool, so the result is the same as '&&'.
                if (programSettings.OutputPath != null & linEnums != null)
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Enums.txt"), enumList, programSettings);
                }
                if (programSettings.OutputPath != null & !string.IsNullOrEmpty(canSymFile))
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Sym.sym"), canSymFile, programSettings);
                }
                if (programSettings.OutputPath != null & !string.IsNullOrEmpty(nodeList))
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Nodes.txt"), nodeList, programSettings);
                }
                if (programSettings.OutputPath != null & linDbFiles != null)
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "lin_db_tables.c"), linDbFiles.linDbTablesC, programSettings);
                    WriteFile(Path.Combine(programSettings.OutputPath, "lin_db_tables.h"), linDbFiles.linDbTablesH, programSettings);
                }
                if (programSettings.OutputPath != null & programSettings.OutputEmpty)
                {
                    // Templates are read from an EmptyTemplates folder next to the executable, not
                    // from the working directory.
                    string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    List<string> emptyFileNames = new List<string>
                {
                    "lin_diagnose.c",
                    "lin_diagnose.h"
                };
                    foreach (string emptyFileName in emptyFileNames)
                    {
                        // The diagnose templates are copied as they are and overwrite existing
                        // files.
                        File.Copy(Path.Combine(baseDir, "EmptyTemplates\\", emptyFileName), Path.Combine(programSettings.OutputPath, emptyFileName), true);
                    }
                    List<string> replacedEmptyFileNames = new List<string>
                {
                    "lin_db_tables.c",
                    "lin_db_tables.h"
                };
                    foreach (string replacedEmptyFileName in replacedEmptyFileNames)
                    {
                        string text = File.ReadAllText(Path.Combine(baseDir, "EmptyTemplates\\", replacedEmptyFileName)).Replace("###HINCLUDE###", programSettings.Target == Data.HardwareTarget.HCS12 ? "bios.h" : "hal_data_types.h").Replace("###FAR###", programSettings.Target == Data.HardwareTarget.HCS12 ? "WELRONIA_FAR " : "").Replace("###PRAGMASTART###", programSettings.Target == Data.HardwareTarget.RH850 ? "#pragma ghs nowarning 1981" : "").Replace("###PRAGMAEND###", programSettings.Target == Data.HardwareTarget.RH850 ? "#pragma ghs endnowarning" : "");
                        // Written with WriteAllText without the -vb6 encoding, unlike the other
                        // output files.
                        File.WriteAllText(Path.Combine(programSettings.OutputPath, replacedEmptyFileName), text);
                    }
                }
                // Template contents are printed to the console even when no -o path was given.
                if (programSettings.OutputEmpty)
                {
                    string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    List<string> fileNames = new List<string>
                {
                    "lin_db_tables.c",
                    "lin_db_tables.h",
                    "lin_diagnose.c",
                    "lin_diagnose.h"
                };
                    foreach (string fileName in fileNames)
                    {
                        Console.WriteLine("### " + fileName + " ###");
                        Console.Write(File.ReadAllText(Path.Combine(baseDir, "EmptyTemplates\\", fileName)).Replace("###HINCLUDE###", programSettings.Target == Data.HardwareTarget.HCS12 ? "bios.h" : "hal_data_types.h").Replace("###FAR###", programSettings.Target == Data.HardwareTarget.HCS12 ? "WELRONIA_FAR " : "").Replace("###PRAGMASTART###", programSettings.Target == Data.HardwareTarget.RH850 ? "#pragma ghs nowarning 1981" : "").Replace("###PRAGMAEND###", programSettings.Target == Data.HardwareTarget.RH850 ? "#pragma ghs endnowarning" : ""));
                        Console.WriteLine("");
                    }
                }
                if (programSettings.GenerateLinDbTable)
                {
                    // Assumes linDbFiles is set whenever GenerateLinDbTable is true, which holds
                    // because a generation failure returns before this point.
                    Console.Write(string.Concat("### LIN DB Tables C Code ###", Environment.NewLine, Environment.NewLine, linDbFiles.linDbTablesC, Environment.NewLine, Environment.NewLine));
                    Console.Write(string.Concat("### LIN DB Tables H Code ###", Environment.NewLine, Environment.NewLine, linDbFiles.linDbTablesH, Environment.NewLine, Environment.NewLine));
                }
                if (programSettings.GenerateCanSymFile)
                {
                    Console.Write(string.Concat("### Can Sym File ###", Environment.NewLine, Environment.NewLine, canSymFile, Environment.NewLine, Environment.NewLine));
                }
                if (programSettings.GenerateEnums)
                {
                    Console.Write(string.Concat("### Can Enums File ###", Environment.NewLine, Environment.NewLine, enumList));
                }
                if (programSettings.GenerateNodeList)
                {
                    Console.Write(string.Concat("### Node List ###", Environment.NewLine, Environment.NewLine, nodeList, Environment.NewLine, Environment.NewLine));
                }
                if (Debugger.IsAttached)
                {
                    Console.WriteLine("Done");
                    Console.ReadKey();
                }
                returnCode = Program.ReturnCodes.Success;
            }
            return returnCode;
        }

        /// <summary>
        /// Prints the help for the Tool to the user
        /// </summary>
        private static void ShowHelp()
        {
            // Target names in the help must match the HardwareTarget member names for -t to parse.
            Console.Write(string.Concat(
                           "### LDF_Interpreter ###", Environment.NewLine, Environment.NewLine,
                           "Usage:", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe dbtable <LDFFILEPATH;SELFNODE;SCINUMBER>... [-o <PATH>] [-g2 <...>]...", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe enums <LDFFILEPATH;SELFNODE;SCINUMBER>... [-o <PATH>] [-g2 <...>]...", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe symbols <LDFFILEPATH;SELFNODE> [-o <PATH>]", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe nodes <LDFFILEPATH> [-o <PATH>]", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe help", Environment.NewLine,
                           @"  LDF_Interpreter_Shell.exe version", Environment.NewLine,
                           Environment.NewLine,
                           "Options:", Environment.NewLine,
                           @"  -g                                                  Depricated and no longer Supported", Environment.NewLine,
                           @"  -g2  <GatewayMasterBus;GatewaySlaveBus;Slave;...>   Set Gateway Functionality", Environment.NewLine,
                           @"  -o   <PATH>                                         Path were the generated files will be saved", Environment.NewLine,
                           @"  -t   <Target>                                       Set the target Platform to generate code for [HCS12|RH850] default: HCS12", Environment.NewLine,
                           @"  -vb6                                                Activates the vb compatible file access mode with Latin1 encoding", Environment.NewLine
        ));
        }

        /// <summary>
        /// Overrides normal fileIo and uses the encoding based on the setting from the settings.VB6Compartibility switch.
        /// </summary>
        /// <param name="file">Path to be written to</param>
        /// <param name="data">Data to be written</param>
        /// <param name="settings">Used to read VB6Compartibility switch</param>
        private static void WriteFile(string file, string data, Settings settings)
        {
            // Encoding mirrors ReadFile: 1252 for -vb6, otherwise WriteAllText's default UTF-8
            // with no BOM.
            if (settings.VB6Compatibility)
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
