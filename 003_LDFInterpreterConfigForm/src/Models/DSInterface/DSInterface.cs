/*
 * Holds a bus configuration that is read from and written to XML, and turns it into an argument
 * string kept in LDFInterpreterCallArgs. SerializeObject calls GenerateCallArgs first, so the
 * written XML carries arguments that match the current buses. SetSciToLinBus gives unused SCI
 * numbers from AvailableSCIBuses to buses still at -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using LdfInterpreterUtil.Data;

namespace LDFInterpreterConfigForm.Models.DSInterface
{
	public class DSInterface
	{
		public List<int> AvailableSCIBuses { get; set; }

		public List<DSInterfaceBus> Buses { get; set; }

		public LinEnumStrings EnumStrings { get; set; }

		public string LDFInterpreterCallArgs { get; set; }

		public string OutputDirectory { get; set; }

		public List<DSSCIToEnumPair> SCIBusToEnums { get; set; }

		public List<int> TakenSCIBuses { get; set; }

		public string Target { get; set; }

		public DSInterface()
		{
			Buses = new List<DSInterfaceBus>();
			AvailableSCIBuses = new List<int>();
			TakenSCIBuses = new List<int>();
			SCIBusToEnums = new List<DSSCIToEnumPair>();
			Target = "HCS12";
		}

		public static DSInterface DeserializeObject(string toDeserialize, bool vb6Compatibility)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(DSInterface));
			StringReader reader = new StringReader(toDeserialize);
			return (DSInterface) xmlSerializer.Deserialize(reader);
		}

		public void GenerateCallArgs()
		{
			// With no buses only the empty form is built, such as empty -o "out" -t "HCS12" with a
			// trailing space.
			if (Buses.Count == 0)
			{
				LDFInterpreterCallArgs = "empty -o \"" + OutputDirectory + "\" -t \"" + Target + "\" ";
				return;
			}
			string callArgs = "dbtable ";
			// Each bus, in LinBus order, adds its quoted LDF path, node and SCI number joined by
			// semicolons plus a space, e.g. "a.ldf";N1;2 .
			foreach (DSInterfaceBus item in Buses.OrderBy(bus => bus.LinBus))
			{
				callArgs = callArgs + "\"" + item.LdfPath + "\";" + item.Node + ";" + item.SciBus.ToString() + " ";
			}
			callArgs = callArgs + "-o \"" + OutputDirectory + "\" ";
			callArgs = callArgs + "-t \"" + Target + "\" ";
			if (Buses.Any(x => x.IsGateway))
			{
				int masterSciBus;
				int slaveSciBus = -1;
				// First throws if no gateway bus has entries, and Single throws unless exactly one
				// other gateway bus exists; the parsed LDF decides whether this first bus is the
				// master.
				DSInterfaceBus firstBus = Buses.Where(x => x.IsGateway && x.Gateways.Count > 0).First();
				if (Ldf.Parse(File.ReadAllText(firstBus.LdfPath), firstBus.Node, firstBus.SciBus.ToString()).SelfNode.master)
				{
					masterSciBus = firstBus.SciBus;
					slaveSciBus = Buses.Where(x => x.IsGateway && x != firstBus).Single().SciBus;
				}
				else
				{
					masterSciBus = Buses.Where(x => x.IsGateway && x != firstBus).Single().SciBus;
					slaveSciBus = firstBus.SciBus;
				}
				// Slave comes before master, then the gateway entries; slave 3, master 1 and
				// entries A and B give -g2 3;1;A;B once the last semicolon is trimmed.
				callArgs += $"-g2 {slaveSciBus};{masterSciBus};";
				foreach (string gateway in firstBus.Gateways)
				{
					callArgs = callArgs + gateway + ";";
				}
				callArgs = callArgs.TrimEnd(';');
				callArgs += " ";
			}
			LDFInterpreterCallArgs = callArgs;
		}

		public string SerializeObject(bool vb6Compatibility)
		{
			GenerateCallArgs();
			XmlSerializer xmlSerializer = new XmlSerializer(GetType());
			using (StringWriterWithEncoding writer = new StringWriterWithEncoding(Encoding.GetEncoding(1252)))
			{
				xmlSerializer.Serialize(writer, this);
				return writer.ToString();
			}
		}

		public bool SetSciToLinBus()
		{
			foreach (int sci in AvailableSCIBuses)
			{
				// Each SCI bus not yet held by a bus is handed to the first bus still at -1; SCI
				// buses left over once no bus is at -1 stay free.
				if (!Buses.Any(bus => bus.SciBus != -1 && bus.SciBus == sci))
				{
					DSInterfaceBus freeBus = Buses.FirstOrDefault(bus => bus.SciBus == -1);
					if (freeBus == null)
					{
						break;
					}
					// Only SCI numbers assigned here enter TakenSCIBuses; the method returns true
					// on every path.
					TakenSCIBuses.Add(sci);
					freeBus.SciBus = sci;
				}
			}
			return true;
		}
	}
}
