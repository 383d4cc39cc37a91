/*
 * Parses the command line into Settings, feeds each listed LDF to a single LdfInterpreter, and
 * turns its results into node lists, LIN DB tables, a symbol file and enum lists. Run fixes the
 * order: parse the arguments, take the error, help or version exits, load every LDF and then the
 * gateway, generate what the flags ask for, write the files under the output path, and finally
 * echo everything to the console. Settings is the state shared between these steps, so ParseArgs
 * must run before any of its values are read. Empty templates kept beside the executable are
 * copied or filled in per hardware target. Main turns the outcome into exit code 0 or 1.
 */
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
using System.Text.RegularExpressions;

namespace LdfInterpreterShell
{
    /// <summary>
    /// Holds the parsed command line. Members the constructor does not set (OutputEmpty,
    /// GatewayInfo, Target) start at their type's default, so Target is the HardwareTarget value
    /// zero until -t is given.
    /// </summary>
    internal class Settings
    {
        /// <summary>
        /// Null unless -g2 was given; Run calls SetGateway only when it is set.
        /// </summary>
        public GatwayInfo GatewayInfo { get; set; }

        public bool GenerateCanSymFile { get; set; }

        public bool GenerateEnums { get; set; }

        public bool GenerateLinDbTable { get; set; }

        public bool GenerateNodeList { get; set; }

        /// <summary>
        /// Shared by dbtable, enums, symbols and nodes; they all append here, so mixing commands on
        /// one line feeds every LDF to the same interpreter.
        /// </summary>
        public List<LdfInfo> Ldfs { get; set; }

        /// <summary>
        /// Set by the empty command; it lets Run go on with no LDF at all and makes it copy and
        /// print the empty templates.
        /// </summary>
        public bool OutputEmpty { get; set; }

        public bool OutputHelp { get; set; }

        /// <summary>
        /// Null means nothing is written to disk and all results go only to the console.
        /// </summary>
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
        /// Returns false on an empty argument list, an unknown token, a missing option value or an
        /// LDF path that does not exist, and Run then shows help. Commands and options may come in
        /// any order and may repeat; parsing stops at the first failure and keeps whatever was set
        /// before it.
        /// </summary>
        public bool ParseArgs(string[] args)
        {
            List<string> trimmedArgs = new List<string>();
            int rawIndex = 0;
            // Drops empty arguments and bare newline arguments and trims the rest, so " nodes " is
            // matched as nodes.
            while (rawIndex < args.Length)
            {
                string arg = args[rawIndex];
                if (arg != Environment.NewLine && !string.IsNullOrEmpty(arg))
                {
                    trimmedArgs.Add(arg.Trim());
                }
                rawIndex++;
            }
            args = trimmedArgs.ToArray();
            // A call whose arguments were all empty or newlines counts as having no arguments.
            if (args.Length < 1)
            {
                return false;
            }
            // Each case must advance argIndex itself; a case that leaves it unchanged would loop
            // forever.
            int argIndex = 0;
            while (argIndex < args.Length)
            {
                // An argument made only of spaces is trimmed to empty and rejected here.
                if (string.IsNullOrEmpty(args[argIndex]))
                {
                    return false;
                }
                string option = args[argIndex];
                switch (option)
                {
                    // Consumes each following argument that holds at least two semicolons, one LDF
                    // per argument. The first argument without them ends the list, and the outer
                    // loop parses it next as a command or option. The greedy groups split at the
                    // last two semicolons: "a;b;Node;3" gives file "a;b", node "Node" and SCI "3".
                    case "dbtable":
                        {
                            this.GenerateLinDbTable = true;
                            string ldfPattern = "(.*);(.*);(.*)";
                            argIndex++;
                            // dbtable as the last argument has no LDF to take.
                            if (argIndex >= args.Length)
                            {
                                return false;
                            }
                            Match match = Regex.Match(args[argIndex], ldfPattern);
                            while (match.Success)
                            {
                                string ldfFile = match.Groups[1].ToString();
                                string selectedNode = match.Groups[2].ToString();
                                string sciNumber = match.Groups[3].ToString();
                                // A relative path resolves against the current directory; a
                                // missing file stops parsing after printing the path.
                                if (!File.Exists(Path.GetFullPath(ldfFile)))
                                {
                                    Console.WriteLine(string.Concat("The LDF file was not found at: ", Environment.NewLine, ldfFile, Environment.NewLine));
                                    return false;
                                }
                                this.Ldfs.Add(new LdfInfo(ldfFile, selectedNode, sciNumber));
                                argIndex++;
                                // Leaving the loop with argIndex equal to args.Length ends the
                                // outer while as well.
                                if (argIndex >= args.Length)
                                {
                                    break;
                                }
                                match = Regex.Match(args[argIndex], ldfPattern);
                            }
                            break;
                        }
                    case "empty":
                        {
                            this.OutputEmpty = true;
                            argIndex++;
                            break;
                        }
                    // Uses the same file;node;SCI format and loop as dbtable, but a missing file
                    // fails without a message.
                    case "enums":
                        {
                            this.GenerateEnums = true;
                            string ldfPattern = "(.*);(.*);(.*)";
                            argIndex++;
                            if (argIndex >= args.Length)
                            {
                                return false;
                            }
                            Match match = Regex.Match(args[argIndex], ldfPattern);
                            while (match.Success)
                            {
                                string ldfFile = match.Groups[1].ToString();
                                string selectedNode = match.Groups[2].ToString();
                                string sciNumber = match.Groups[3].ToString();
                                if (!File.Exists(Path.GetFullPath(ldfFile)))
                                {
                                    return false;
                                }
                                this.Ldfs.Add(new LdfInfo(ldfFile, selectedNode, sciNumber));
                                argIndex++;
                                if (argIndex >= args.Length)
                                {
                                    break;
                                }
                                match = Regex.Match(args[argIndex], ldfPattern);
                            }
                            break;
                        }
                    // Takes a single file;node argument and leaves the SCI number null. With more
                    // semicolons the file gets every field but the last: "x;y;Node" gives file
                    // "x;y". An argument that does not match leaves argIndex on it, so it is
                    // parsed next as a command or option.
                    case "symbols":
                        {
                            this.GenerateCanSymFile = true;
                            string ldfPattern = "(.*);(.*)";
                            argIndex++;
                            if (argIndex >= args.Length)
                            {
                                return false;
                            }
                            Match match = Regex.Match(args[argIndex], ldfPattern);
                            if (match.Success)
                            {
                                string ldfFile = match.Groups[1].ToString();
                                string selectedNode = match.Groups[2].ToString();
                                if (!File.Exists(Path.GetFullPath(ldfFile)))
                                {
                                    return false;
                                }
                                this.Ldfs.Add(new LdfInfo(ldfFile, selectedNode, null));
                                argIndex++;
                                if (argIndex >= args.Length)
                                {
                                    break;
                                }
                                match = Regex.Match(args[argIndex], ldfPattern);
                            }
                            break;
                        }
                    // Takes the next argument whole as the LDF path, so no node or SCI number is
                    // set.
                    case "nodes":
                        {
                            this.GenerateNodeList = true;
                            argIndex++;
                            if (argIndex >= args.Length)
                            {
                                return false;
                            }
                            string ldfFile = args[argIndex];
                            if (!File.Exists(Path.GetFullPath(ldfFile)))
                            {
                                return false;
                            }
                            this.Ldfs.Add(new LdfInfo(ldfFile, null, null));
                            argIndex++;
                            break;
                        }
                    case "help":
                        {
                            this.OutputHelp = true;
                            argIndex++;
                            break;
                        }
                    case "version":
                        {
                            this.OutputVersion = true;
                            argIndex++;
                            break;
                        }
                    default:
                        {
                            // Options are handled in this inner switch; any token not listed here
                            // is rejected.
                            switch (option)
                            {
                                case "-o":
                                    {
                                        argIndex++;
                                        // The value may not be missing, empty or begin with "-",
                                        // so "-o -t" fails instead of taking "-t" as a path.
                                        if (argIndex >= args.Length || args[argIndex].StartsWith("-") || string.IsNullOrEmpty(args[argIndex]))
                                        {
                                            return false;
                                        }
                                        this.OutputPath = args[argIndex];
                                        argIndex++;
                                        break;
                                    }
                                case "-t":
                                    {
                                        argIndex++;
                                        if (argIndex >= args.Length || args[argIndex].StartsWith("-") || string.IsNullOrEmpty(args[argIndex]))
                                        {
                                            return false;
                                        }
                                        // Enum.TryParse matches the names case-sensitively and
                                        // also accepts numeric strings.
                                        if (!Enum.TryParse<Data.HardwareTarget>(args[argIndex], out var target))
                                        {
                                            return false;
                                        }
                                        this.Target = target;
                                        argIndex++;
                                        break;
                                    }
                                case "-vb6":
                                    {
                                        this.VB6Compatibility = true;
                                        argIndex++;
                                        break;
                                    }
                                default:
                                    {
                                        // -g always fails parsing, which leads to the help text.
                                        if (option == "-g")
                                        {
                                            argIndex++;
                                            return false;
                                        }
                                        // Any unknown token ends parsing with false, including an
                                        // argument that a command did not consume.
                                        if (option != "-g2")
                                        {
                                            return false;
                                        }
                                        else
                                        {
                                            argIndex++;
                                            if (argIndex >= args.Length || args[argIndex].StartsWith("-") || string.IsNullOrEmpty(args[argIndex]))
                                            {
                                                return false;
                                            }
                                            // "1;2;SlaveA;SlaveB" gives master bus 1, slave bus 2
                                            // and the slaves SlaveA and SlaveB. At least three
                                            // fields are needed, but "1;2;" passes and adds one
                                            // empty slave name.
                                            string[] gatewayFields = args[argIndex].Split(new char[] { ';' });
                                            if (gatewayFields.Length < 3)
                                            {
                                                return false;
                                            }
                                            // A non-numeric bus fails parsing.
                                            if (!int.TryParse(gatewayFields[0], out int masterBus) || !int.TryParse(gatewayFields[1], out int slaveBus))
                                            {
                                                return false;
                                            }
                                            // Each -g2 builds a new object, so only the last one
                                            // given takes effect.
                                            this.GatewayInfo = new GatwayInfo()
                                            {
                                                GatewayMasterBus = masterBus,
                                                GatewaySlaveBus = slaveBus,
                                                Slaves = new List<string>()
                                            };
                                            for (int i = 2; i < gatewayFields.Length; i++)
                                            {
                                                this.GatewayInfo.Slaves.Add(gatewayFields[i]);
                                            }
                                            argIndex++;
                                            break;
                                        }
                                    }
                            }
                            break;
                        }
                }
            }
            // True only means the syntax was accepted; Run checks Ldfs and the flags afterwards to
            // decide what to do.
            return true;
        }
    }
    class Program
    {
        /// <summary>
        /// Built once from AssemblyInfo.Version and printed by the version command.
        /// </summary>
        static string version = string.Concat("Version: ", AssemblyInfo.Version);

        /// <summary>
        /// Cast to int as the process exit code: Success is 0 and Error is 1.
        /// </summary>
        internal enum ReturnCodes
        {
            Success,
            Error
        }

        static int Main(string[] args)
        {
            Program.ReturnCodes returnCode = Program.Run(args);
            // With a debugger attached, the console waits for a key so the output stays visible.
            if (Debugger.IsAttached)
            {
                Console.WriteLine("Please press the Any Key to close ...");
                Console.ReadKey();
            }
            return (int)returnCode;
        }

        /// <summary>
        /// Reads all Text from the path provided at parameter file.
        /// Reading is based on the settings from the settings.VB6Compatibility switch.
        /// </summary>
        /// <param name="file">Filepath to read from</param>
        /// <param name="settings">used to read VB6Compatibility switch</param>
        private static string ReadFile(string file, Settings settings)
        {
            // With -vb6 the file is read as Windows code page 1252; otherwise File.ReadAllText
            // detects a byte order mark and falls back to UTF-8.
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
            // For title "Frames" and names A and B the text is "# Frames #", a blank line, "A",
            // "B", then two blank lines; an empty list gives the heading followed by three blank
            // lines.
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
            Data.LinDbFiles linDbFiles;
            string canSymFile;
            Data.LinEnumStrings linEnums;
            string enumList;
            Program.ReturnCodes returnCode;

            // The order of checks decides precedence: a parse failure comes before help, help
            // before version, and version before any work. With no LDF and no empty command (for
            // example only "-o out"), help is shown but the run still returns Success.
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
            else if (programSettings.Ldfs.Count == 0 && !programSettings.OutputEmpty)
            {
                ShowHelp();
                returnCode = Program.ReturnCodes.Success;
            }
            else
            {
                try
                {
                    // Every LDF is added to the one interpreter before SetGateway is called, and
                    // SetGateway runs only when -g2 was given.
                    foreach (LdfInfo ldf in programSettings.Ldfs)
                    {
                        string ldfText = ReadFile(ldf.LdfFile, programSettings);
                        ldfInterpreter.ParseAndAddLDF(ldfText, ldf.SelectedNode, ldf.SciNumber);
                    }
                    if (programSettings.GatewayInfo != null) {
                        ldfInterpreter.SetGateway(programSettings.GatewayInfo.GatewayMasterBus, programSettings.GatewayInfo.GatewaySlaveBus, programSettings.GatewayInfo.Slaves);
                    }
                }
                catch (Exception exception)
                {
                    // A read or parse failure prints the exception and ends with Error; nothing is
                    // generated or written.
                    Console.WriteLine("### LDF_Interpreter ###");
                    Console.WriteLine(string.Concat("Fehler aufgetreten", Environment.NewLine));
                    Console.WriteLine(exception.ToString());
                    return Program.ReturnCodes.Error;
                }

                // A result stays null when its flag is off, and the writing steps below test these
                // nulls to decide what to write.
                nodeList = null;
                linDbFiles = null;
                canSymFile = null;
                linEnums = null;
                enumList = null;

                try
                {
                    if (programSettings.GenerateNodeList)
                    {
                        // One line per node in the order the interpreter returns them. The
                        // prefixes are "Master: " and "Slave:  ", whose two spaces line up the
                        // names. string.Concat treats the first null as empty, so a master M and a
                        // slave S give "Master: M" and "Slave:  S", each ending in a newline.
                        foreach (Data.Nodes node in ldfInterpreter.GenerateNodesList())
                        {
                            if (node.master)
                            {
                                nodeList = string.Concat(nodeList, "Master: ", node.node_name, Environment.NewLine);
                            }
                            else
                            {
                                nodeList = string.Concat(nodeList, "Slave:  ", node.node_name, Environment.NewLine);
                            }
                        }
                    }
                    if (programSettings.GenerateLinDbTable)
                    {
                        // Target is passed as parsed; without -t it is the enum's zero value.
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
                    // A generation failure also ends with Error before any file is written.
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
                // Enums.txt is written whenever enums ran, even when the sections are only
                // headings; Sym.sym and Nodes.txt are skipped when their text is empty.
                if (programSettings.OutputPath != null && linEnums != null)
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Enums.txt"), enumList, programSettings);
                }
                if (programSettings.OutputPath != null && !string.IsNullOrEmpty(canSymFile))
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Sym.sym"), canSymFile, programSettings);
                }
                if (programSettings.OutputPath != null && !string.IsNullOrEmpty(nodeList))
                {
                    WriteFile(Path.Combine(programSettings.OutputPath, "Nodes.txt"), nodeList, programSettings);
                }
                if (programSettings.OutputPath != null && linDbFiles != null)
                {
                    // Both halves of the tables go to fixed file names, so a later run overwrites
                    // them.
                    WriteFile(Path.Combine(programSettings.OutputPath, "lin_db_tables.c"), linDbFiles.linDbTablesC, programSettings);
                    WriteFile(Path.Combine(programSettings.OutputPath, "lin_db_tables.h"), linDbFiles.linDbTablesH, programSettings);
                }
                // Runs after the generated files are written, so with both dbtable and empty the
                // template versions of lin_db_tables.c and lin_db_tables.h replace the generated
                // ones.
                if (programSettings.OutputPath != null && programSettings.OutputEmpty)
                {
                    // Templates are read from an EmptyTemplates folder beside the executable, not
                    // from the current directory.
                    string baseDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    List<string> emptyFileNames = new List<string>
                    {
                        "lin_diagnose.c",
                        "lin_diagnose.h"
                    };
                    foreach (string emptyFileName in emptyFileNames)
                    {
                        // The diagnose templates are copied unchanged and overwrite any existing
                        // file.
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
                        // Written with File.WriteAllText directly, so -vb6 does not change the
                        // encoding of these two files.
                        File.WriteAllText(Path.Combine(programSettings.OutputPath, replacedEmptyFileName), text);
                    }
                }
                // Printing the templates does not depend on -o, and on the console all four
                // templates go through the same placeholder replacement.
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
                // Console output follows the fixed order of tables, symbols, enums and nodes,
                // whatever the argument order, each under its own "###" heading.
                if (programSettings.GenerateLinDbTable)
                {
                    Console.Write(string.Concat("### LIN DB Tables C Code ###", Environment.NewLine, Environment.NewLine, linDbFiles.linDbTablesC, Environment.NewLine, Environment.NewLine));
                    Console.Write(string.Concat("### LIN DB Tables H Code ###", Environment.NewLine, Environment.NewLine, linDbFiles.linDbTablesH, Environment.NewLine, Environment.NewLine));
                }
                if (programSettings.GenerateCanSymFile)
                {
                    Console.Write(string.Concat("### Can Sym File ###", Environment.NewLine, Environment.NewLine, canSymFile, Environment.NewLine, Environment.NewLine));
                }
                if (programSettings.GenerateEnums)
                {
                    // enumList already ends in two blank lines, so no newlines are added after it.
                    Console.Write(string.Concat("### Can Enums File ###", Environment.NewLine, Environment.NewLine, enumList));
                }
                if (programSettings.GenerateNodeList)
                {
                    Console.Write(string.Concat("### Node List ###", Environment.NewLine, Environment.NewLine, nodeList, Environment.NewLine, Environment.NewLine));
                }
                // With a debugger attached, Run waits for a key here and Main waits again before
                // exiting.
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
            // Only prints the text; the caller chooses the return code.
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
        /// Overrides normal fileIo and uses the encoding based on the setting from the settings.VB6Compatibility switch.
        /// </summary>
        /// <param name="file">Path to be written to</param>
        /// <param name="data">Data to be written</param>
        /// <param name="settings">Used to read VB6Compatibility switch</param>
        private static void WriteFile(string file, string data, Settings settings)
        {
            // Mirrors ReadFile: code page 1252 with -vb6, otherwise File.WriteAllText's default of
            // UTF-8 without a byte order mark. An existing file is overwritten.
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
