/*
 * Turns the text of a LIN description file into lookup tables of nodes, signals, frames, encoding
 * types and schedule tables, keyed by name. Parse first strips comments and line breaks, then runs
 * the section builders in a fixed order, because each one looks up what an earlier one built.
 * Signals need nodes, frames need nodes and signals, node attributes need frames, signal
 * representation needs signals and encoding types, and schedules need frames. Each builder cuts
 * its section out with CutToBlock and either returns a flag or wraps any failure in an
 * LDFFormatException carrying the filtered text. GetRelevantFrames and GetRelevantSchedules later
 * narrow the tables to one node or gateway.
 */
using LdfInterpreterUtil.Data;
using LdfInterpreterUtil.Exceptions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace LdfInterpreterUtil.Data
{
	[Serializable]
	public class Ldf
	{
		#region Properties

		public Dictionary<string, Frames> DFrames { get; private set; }

		public Dictionary<string, Nodes> DNodes { get; private set; }

		public Dictionary<string, Schedule> DSchedule { get; private set; }

		public Dictionary<string, SignalEncodingTypes> DSignalEncodingTypes { get; private set; }

		public Dictionary<string, Signals> DSignals { get; private set; }

		/// <summary>
		/// Holds the numeric version, or -2602 when the version string starts with J2602.
		/// </summary>
		public double LinProtocolVersion { get; private set; }

		/// <summary>
		/// Bits per second, derived from the kbps value in the header.
		/// </summary>
		public int LinSpeed { get; private set; }

		/// <summary>
		/// Holds the filtered single-line text, not the input as given.
		/// </summary>
		public string RawText { get; private set; }

		/// <summary>
		/// Set to -1 when the bus text passed to Parse is not an integer.
		/// </summary>
		public int SciBusNumber { get; private set; }

		public Nodes SelfNode { get; private set; }

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Private so that instances only come from Parse, which fills the tables in dependency
		/// order.
		/// </summary>
		private Ldf()
		{
			DNodes = new Dictionary<string, Nodes>();
			DFrames = new Dictionary<string, Frames>();
			DSignals = new Dictionary<string, Signals>();
			DSignalEncodingTypes = new Dictionary<string, SignalEncodingTypes>();
			DSchedule = new Dictionary<string, Schedule>();
		}

		#endregion Constructors

		#region Functions

		/// <summary>
		/// Every builder either returns true, returns false or throws; a single false makes the
		/// whole call return null. The self-node lookup sits right after MakeNodes and throws
		/// KeyNotFoundException, outside any wrapper, when the name is not a parsed node.
		/// </summary>
		public static Ldf Parse(string file, string selfNode, string sciBus)
		{
			bool result = true;
			Ldf nLdf = new Ldf();
			// The later regexes and splits rely on the text being one line without comments.
			file = FilterOutNonConfigs(file);

			result &= nLdf.MakeProtocolVersion(file);
			result &= nLdf.MakeNodes(file);
			nLdf.SelfNode = selfNode == null ? null : nLdf.DNodes[selfNode];
			result &= nLdf.MakeSignals(file);
			result &= nLdf.MakeFrames(file);
			// A J2602 file gets version -2602, so its node attributes are skipped here.
			if (nLdf.LinProtocolVersion >= 2 && file.Contains("Node_attributes"))
			{
				result &= nLdf.MakeNodesAttributes(file);
			}
			result &= nLdf.MakeSignalEncodingTypes(file);
			result &= nLdf.MakeSignalRepresentation(file);
			result &= nLdf.MakeSchedule(file);

			result &= nLdf.MakeLinSpeed(file);
			nLdf.RawText = file;
			int sci;
			// For example "3" gives 3, while null or "x" gives -1.
			sci = int.TryParse(sciBus, out sci) ? sci : -1;
			nLdf.SciBusNumber = sci;

			return result ? nLdf : default(Ldf);
		}

		/// <summary>
		/// The bus only matters when it equals one of the gateway's buses. In that case the result
		/// holds frames published or subscribed by a gateway slave, plus diagnostic frames. A
		/// master, an unset self node, or an RH850 or S32K target gets DFrames itself, so changes
		/// to that result change this object. Otherwise the result is filtered to frames the self
		/// node publishes or subscribes, plus diagnostic frames.
		/// </summary>
		public Dictionary<string, Frames> GetRelevantFrames(int bus, HardwareTarget target, Gateway gateway)
		{
			Dictionary<string, Frames> ret = new Dictionary<string, Frames>();
			if (gateway != null && (bus == gateway.GatewayMasterBus || bus == gateway.GatewaySlaveBus))
			{
				DFrames.Where(frame => frame.Value.published_by != null && gateway.Slaves.Any(x => x.node_name == frame.Value.published_by.node_name)).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
				DFrames.Where(frame => frame.Value.subscribed_by != null && frame.Value.subscribed_by.Any(node => gateway.Slaves.Any(y => node.node_name == y.node_name))).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
				DFrames.Where(frame => frame.Value.diagFrame).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
			}
			else if(SelfNode == null || SelfNode.master || target == HardwareTarget.RH850 || target == HardwareTarget.S32K)
			{
				return DFrames;
			}
			else
			{
				DFrames.Where(frame => frame.Value.published_by != null && frame.Value.published_by.node_name == SelfNode.node_name).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
				DFrames.Where(frame => frame.Value.subscribed_by != null && frame.Value.subscribed_by.Any(node => node.node_name == SelfNode.node_name)).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
				DFrames.Where(frame => frame.Value.diagFrame).Select(dic => dic.Value).ToList().ForEach(frame => ret.SafeAdd(frame.frame_name, frame));
			}
			return ret;
		}

		/// <summary>
		/// Keeps a schedule only if every frame it names is relevant. A schedule with no lines
		/// passes, because All is true on an empty list.
		/// </summary>
		public Dictionary<string, Schedule> GetRelevantSchedules(int bus, HardwareTarget target, Gateway gateway)
		{
			Dictionary<string, Schedule> ret = new Dictionary<string, Schedule>();
			var relevantFrames = GetRelevantFrames(bus, target, gateway);

			foreach (Schedule schedule in DSchedule.Values.Where(x => x.lScheduleLine.All(y => relevantFrames.ContainsKey(y.Item1))))
			{
				ret.Add(schedule.schedule_table_name, schedule);
			}
			return ret;
		}

		public override string ToString()
		{
			return $"{SciBusNumber} {SelfNode?.node_name} F:{DFrames.Count} S:{DSignals.Count}";
		}

		/// <summary>
		/// Finds the first regex match, then cuts from the match start through the brace that
		/// closes the first '{' and removes the header text. For "Nodes {Master: A;}" with "Nodes
		/// {", it yields "Master: A;}". The closing brace stays in the result, which is why callers
		/// strip '}' themselves. Returns null when the header is absent, so required sections then
		/// fail with a NullReferenceException that their caller wraps.
		/// </summary>
		private static string CutToBlock(string text, string regex)
		{
			Match match = Regex.Match(text, regex);
			if (!match.Success)
				return null;
			int startpos = match.Index;
			int countPos = IndexOfClosingBracket(text.Substring(startpos));
			if (countPos == -1)
				throw new LDFFormatException("Wrong number of Brackets in File - Regex:\"" + regex + "\"");

			return FilterOutNonConfigs(text.Substring(startpos, countPos)).Replace(match.Value, "").Trim();
		}

		private static string FilterOutNonConfigs(string file)
		{
			//Multi-line comments                   
			string mlc = @"/\*(.*?)\*/";
			//Single-line comments
			string slc = @"//(.*?)\r?\n";
			//String literals
			string sl = @"""((\\[^\n]|[^""\n])*)""";
			// raw String libterals
			string rsl = @"@(""[^""]*"")+";

			string combinedFilter = $"{mlc}|{slc}|{sl}|{rsl}";

			file = Regex.Replace(file,
				combinedFilter,
				me =>
				{
					if (me.Value.StartsWith("/*") || me.Value.StartsWith("//"))
						return me.Value.StartsWith("//") ? Environment.NewLine : "";
					return me.Value;
				}, RegexOptions.Singleline);

			// This also removes the newline that replaced a single-line comment, leaving the whole
			// file on one line.
			return file.Replace("\n", "").Replace("\t", "").Replace("\r", "");
		}

		/// <summary>
		/// Returns the length from the start of text through the brace that closes the first '{'.
		/// For "A{b{c}}d", the first loop stops after index 1 with the counter at 1, and the second
		/// loop ends at 7, the length of "A{b{c}}". Returns -1 when a '{' is never closed, but text
		/// with no '{' yields its full length.
		/// </summary>
		private static int IndexOfClosingBracket(string text)
		{
			int paramcounter = 0;
			int posindex = 0;
			while (posindex < text.Length && paramcounter == 0)
			{
				if (text[posindex] == '{')
					paramcounter++;
				posindex++;
			}

			while (posindex < text.Length && paramcounter > 0)
			{
				if (text[posindex] == '{')
					paramcounter++;
				if (text[posindex] == '}')
					paramcounter--;
				posindex++;
			}
			if (paramcounter != 0)
				return -1;
			return posindex;
		}

		private List<string> GetBlocks(string text)
		{
			List<string> result = new List<string>();
			// Uses .NET balancing groups: a lazy prefix, then one brace group whose open count
			// must reach zero, so "T1 {a;} T2 {b;}" gives "T1 {a;}" and " T2 {b;}".
			var regex = @".+?(?<open>{)((?<open>{)|(?<-open>})|[^{}]+)+?(?(open)(?!))";

			var matches = Regex.Matches(text, regex);

			foreach (Match match in matches)
			{
				if (match.Success)
					result.Add(match.Value);
			}
			return result;
		}

		/// <summary>
		/// Each piece split on '}' runs up to the next closing brace and is parsed as one frame.
		/// </summary>
		private bool MakeFrames(string file)
		{
			try
			{
				var regex = @"Frames\s*{";
				foreach (string line in CutToBlock(file, regex).Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries))
				{
					Frames frame = Frames.Parse(line, DNodes, DSignals);

					// build a frame-subscribed list according to process signals
					frame.subscribed_by = new List<Nodes>();
					// A frame's subscribers are the union of its signals' subscribers in
					// first-seen order. The first signal's list is copied as it is, and later ones
					// add only nodes not yet present.
					for (int j = 0; j < frame.signals.Count; j++)
					{
						if (j == 0 && frame.signals[j].subscribed_by.Count > 0)
						{
							frame.subscribed_by.AddRange(frame.signals[j].subscribed_by);
						}
						else
						{
							for (int k = 0; k < frame.signals[j].subscribed_by.Count; k++)
							{
								if (!frame.subscribed_by.Contains(frame.signals[j].subscribed_by[k]))
									frame.subscribed_by.Add(frame.signals[j].subscribed_by[k]);
							}
						}
					}
					DFrames.Add(frame.frame_name, frame);
				}
				// The slave and master diagnostic frames are always added after the parsed ones. A
				// duplicate name here or above throws and is wrapped below.
				DFrames.Add(Frames.GetNewSlaveFrame().frame_name, Frames.GetNewSlaveFrame());
				DFrames.Add(Frames.GetNewMasterFrame(DNodes).frame_name, Frames.GetNewMasterFrame(DNodes));

				if (DFrames.Count <= 0)
				{
					throw new LDFFormatException("Bad Format in the \"Frames\" Section. No Frames found.");
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Frames\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		/// <summary>
		/// For example "19.2 kbps" gives 19200 and "20 kbps" gives 20000. Fractions below one bit
		/// per second are cut off by the int cast. A missing entry leaves an empty string, which
		/// fails int.Parse and is wrapped.
		/// </summary>
		private bool MakeLinSpeed(string file)
		{
			try
			{
				var regex = @"LIN_speed\s*=\s*([\d.]+)\skbps";
				var speed = Regex.Match(file, regex).Groups[1].Value;
				if (speed.Contains("."))
				{
					double s = Double.Parse(speed, CultureInfo.InvariantCulture);
					LinSpeed = (int)(s * 1000);
				}
				else
				{
					LinSpeed = int.Parse(speed) * 1000;
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Header\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		private bool MakeNodes(string file)
		{
			var regex = @"Nodes {";
			string linProtocolVersion = "";

			try
			{
				var bulk = CutToBlock(file, regex).Replace("}", "");
				// The version handed to Nodes.Parse is the raw text between the first two quotes
				// after "LIN_protocol_version", read independently of MakeProtocolVersion.
				int start = file.IndexOf('"', file.IndexOf("LIN_protocol_version")) + 1;
				int length = file.IndexOf('"', file.IndexOf('"', file.IndexOf("LIN_protocol_version")) + 1) -
				             (file.IndexOf('"', file.IndexOf("LIN_protocol_version")) + 1);
				linProtocolVersion = file.Substring(start, length);
				// Braces are already stripped, so the node entries are separated only by ';'.
				foreach (string line in bulk.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					foreach (Nodes master in Nodes.Parse(line, linProtocolVersion))
					{
						DNodes.Add(master.node_name, master);
					}
				}
				// Returning false here makes Parse return null.
				if (DNodes.Count <= 0)
					return false;
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Nodes\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		private bool MakeNodesAttributes(string file)
		{
			var regex = @"Node_attributes\s*{";
			try
			{
				// Each piece reads "NodeName{attributes"; the name before '{' must already be in
				// DNodes, or the lookup throws and is wrapped.
				foreach (string bulk in CutToBlock(file, regex).Split(new string[] { "}" }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (String.IsNullOrWhiteSpace(bulk))
						continue;
					var nodename = bulk.Substring(0, bulk.IndexOf('{')).Trim();
					Nodes.ParseAttributes(bulk.Substring(bulk.IndexOf('{') + 1), DNodes[nodename], DFrames, DSignals);
				}
				if (DNodes.Count <= 0)
					return false;
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Node_attributes\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		/// <summary>
		/// "2.1" gives 2.1, and a J2602 string gives the -2602 marker. Any other value throws
		/// inside the try and is rewrapped, so this method never returns false.
		/// </summary>
		private bool MakeProtocolVersion(string file)
		{
			try
			{
				var regex = @"LIN_protocol_version\s*=\s*""(.+?)""\s*;";
				var version = Regex.Match(file, regex);
				double nVersion;
				var v = version.Groups[1].Value;
				if (Double.TryParse(v, NumberStyles.Any, CultureInfo.InvariantCulture, out nVersion))
				{
					LinProtocolVersion = nVersion;
					return true;
				}

				if (v.StartsWith("J2602"))
				{
					LinProtocolVersion = -2602;
					return true;
				}
				throw new LDFDataIntegrityException("Could not parse protocol version");
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Header\" Section", ex) { Data = { { "file", file } } };
			}
		}

		private bool MakeSchedule(string file)
		{
			var regex = @"Schedule_tables {";
			try
			{
				var bulk = CutToBlock(file, regex);
				// Removes the brace that CutToBlock leaves at the end, so GetBlocks sees only the
				// balanced table blocks.
				bulk = bulk.Remove(bulk.LastIndexOf('}'), 1);
				foreach (var item in GetBlocks(bulk))
				{
					Schedule schedule = Schedule.Parse(item, DFrames);
					DSchedule.Add(schedule.schedule_table_name, schedule);
				}
				// An empty schedule section makes Parse return null.
				if (DSchedule.Count <= 0)
					return false;
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Schedule_tables\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		private bool MakeSignalEncodingTypes(string file)
		{
			var regex = @"Signal_encoding_types {";
			try
			{
				// The section is optional: a missing block returns true with no encoding types.
				var bulk = CutToBlock(file, regex);
				if (String.IsNullOrEmpty(bulk))
					return true;
				foreach (string line in bulk.Split(new char[] { '}' }, StringSplitOptions.RemoveEmptyEntries))
				{
					SignalEncodingTypes type = SignalEncodingTypes.Parse(line.Trim());
					DSignalEncodingTypes.Add(type.signal_encoding_type_name, type);
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Signal_encoding_types\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		/// <summary>
		/// Must run after MakeSignals and MakeSignalEncodingTypes. "Enc: SigA, SigB;" sets both
		/// signals' encoding to Enc. Names starting with MasterReq or SlaveResp are skipped. An
		/// unknown signal or encoding name throws and is wrapped.
		/// </summary>
		private bool MakeSignalRepresentation(string file)
		{
			var regex = @"Signal_representation {";
			try
			{
				var bulk = CutToBlock(file, regex);
				if (String.IsNullOrEmpty(bulk))
					return true;
				bulk = bulk.Replace("}", "");
				foreach (string line in bulk.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					var encTypeName = line.Substring(0, line.IndexOf(':')).Trim();
					var signalName = line.Substring(line.IndexOf(':') + 1).Trim();
					if (signalName.Contains(','))
					{
						foreach (string name in signalName.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
						{
							if (!name.Trim().StartsWith("MasterReq") && !name.Trim().StartsWith("SlaveResp"))
								DSignals[name.Trim()].encoding = DSignalEncodingTypes[encTypeName.Trim()];
						}
					}
					else
					{
						if (!signalName.Trim().StartsWith("MasterReq") && !signalName.Trim().StartsWith("SlaveResp"))
							DSignals[signalName.Trim()].encoding = DSignalEncodingTypes[encTypeName.Trim()];
					}
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Signal_representation\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		private bool MakeSignals(string file)
		{
			try
			{
				var regex = @"Signals\s*{";
				// TrimEnd drops the brace that CutToBlock leaves, and each ';' piece is one
				// signal. The inner no-signals exception is itself caught and wrapped again by the
				// outer handler.
				foreach (string line in CutToBlock(file, regex).TrimEnd(new char[] { '}' }).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (String.IsNullOrWhiteSpace(line))
						continue;
					Signals signal = Signals.Parse(line, DNodes);
					DSignals.Add(signal.signal_name, signal);
				}
				if (DSignals.Count <= 0)
				{
					throw new LDFFormatException("Bad Format in the \"Signals\" Section. No Signals found.");
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Signals\" Section", ex) { Data = { { "file", file } } };
			}
			return true;
		}

		#endregion Functions
	}

	#region objs

	/// <summary>
	/// Plain container of three string lists with public setters.
	/// </summary>
	public class LinEnumStrings
	{
		#region Properties

		public List<string> LinDataPoints { get; set; }

		public List<string> LinFrames { get; set; }

		public List<string> LinSchedules { get; set; }

		#endregion Properties
	}

	/// <summary>
	/// Holds a table name and its ordered lines, each a frame name paired with the delay text
	/// without its unit.
	/// </summary>
	[Serializable]
	public class Schedule
	{
		#region Properties

		public List<Tuple<string, string>> lScheduleLine { get; private set; }

		public string schedule_table_name { get; set; }

		#endregion Properties

		#region Constructors

		private Schedule()
		{
			lScheduleLine = new List<Tuple<string, string>>();
		}

		#endregion Constructors

		#region Functions

		public override string ToString()
		{
			return string.Format("{0} ({1})", schedule_table_name, lScheduleLine.Count);
		}

		/// <summary>
		/// For "Normal {F1 delay 10 ms; MasterReq delay 20 ms;}" this gives name "Normal" with
		/// lines ("F1","10") and (master frame name,"20"). LastIndexOf lets a frame name contain
		/// "delay"; a line without "delay" makes Substring throw, which is wrapped. Commands
		/// matching no case and no known frame name are dropped silently.
		/// </summary>
		internal static Schedule Parse(string lines, Dictionary<string, Frames> dFrames)
		{
			Schedule ret = new Schedule();
			try
			{
				ret.schedule_table_name = lines.Substring(0, lines.IndexOf('{')).Trim();
				lines = lines.Substring(lines.IndexOf('{') + 1, lines.Length - lines.IndexOf('{') - 1).Trim(" }".ToCharArray());
				foreach (string line in lines.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int delayAt = line.LastIndexOf("delay");
					var act = line.Substring(0, delayAt).Trim();
					var delay = line.Substring(delayAt + 5, line.IndexOf("ms", delayAt) - (delayAt + 5)).Trim();
					if (act.StartsWith("MasterReq"))
					{
						ret.lScheduleLine.Add(new Tuple<string, string>(Frames.GetMasterFrame(dFrames).frame_name, delay));
					}
					else if (act.StartsWith("SlaveResp"))
					{
						ret.lScheduleLine.Add(new Tuple<string, string>(Frames.GetSlaveFrame(dFrames).frame_name, delay));
					}
					else if (act.StartsWith("AssignFrameId"))
					{
						// frames has to be configurable for mastercall
						dFrames[Frames.GetMasterFrame(dFrames).frame_name].ConfigurableFrame = true;
						ret.lScheduleLine.Add(new Tuple<string, string>(Frames.GetMasterFrame(dFrames).frame_name, delay));
					}
					else if (dFrames.Keys.Contains(act))
					{
						ret.lScheduleLine.Add(new Tuple<string, string>(act, delay));
					}
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Schedule_tables\" Section", ex) { Data = { { "line", lines }, { "Schedule", ret } } };
			}
			return ret;
		}

		#endregion Functions
	}

	/// <summary>
	/// Holds a named encoding type and its ordered sub-entries, one per ';'-separated item.
	/// </summary>
	[Serializable]
	public class SignalEncodingTypes
	{
		#region Properties

		public List<SignalEncodingTypesSub> lSignalEncodingTypesSub { get; private set; }

		public string signal_encoding_type_name { get; set; }

		#endregion Properties

		#region Constructors

		private SignalEncodingTypes()
		{
			lSignalEncodingTypesSub = new List<SignalEncodingTypesSub>();
		}

		#endregion Constructors

		#region Functions

		/// <summary>
		/// Takes a piece like "Enc{ logical_value, 0, \"off\"; ...;" cut at the closing brace by
		/// MakeSignalEncodingTypes. The text before '{' is the name, and each ';' item goes to
		/// SignalEncodingTypesSub.Parse.
		/// </summary>
		internal static SignalEncodingTypes Parse(string line)
		{
			SignalEncodingTypes ret = new SignalEncodingTypes();
			try
			{
				ret.signal_encoding_type_name = line.Substring(0, line.IndexOf('{')).Trim();
				line = line.Substring(line.IndexOf('{') + 1, line.Length - line.IndexOf('{') - 1).Trim();
				foreach (string item in line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
				{
					ret.lSignalEncodingTypesSub.Add(SignalEncodingTypesSub.Parse(item));
				}
			}
			catch (Exception ex)
			{
				throw new LDFFormatException("Bad Format in the \"Signal_encoding_types\" Section", ex) { Data = { { "line", line }, { "SignalEncodingTypes", ret } } };
			}
			return ret;
		}

		#endregion Functions
	}

	#endregion objs
}
