/*
 * Describes one LIN bus entry with its LDF file, node, SCI bus, enum name and gateway entries;
 * ToString gives a one-line summary.
 */
using System.Collections.Generic;

namespace LDFInterpreterConfigForm.Models.DSInterface
{
	public class DSInterfaceBus
	{
		public string BusEnum { get; set; }

		public List<string> Gateways { get; set; }

		public bool IsGateway { get; set; }

		public string LdfPath { get; set; }

		public int LinBus { get; set; }

		public string Node { get; set; }

		public int SciBus { get; set; }

		public DSInterfaceBus(int linBus)
		{
			Gateways = new List<string>();
			LdfPath = "";
			// -1 marks that no SCI bus is assigned yet; DSInterface.SetSciToLinBus fills only
			// buses at -1.
			SciBus = -1;
			BusEnum = "";
			LinBus = linBus;
			Node = "";
			IsGateway = false;
		}

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to rebuild buses; LinBus starts at -1
		/// here.
		/// </summary>
		public DSInterfaceBus()
		{
			Gateways = new List<string>();
			LdfPath = "";
			SciBus = -1;
			BusEnum = "";
			LinBus = -1;
			Node = "";
			IsGateway = false;
		}

		public override string ToString()
		{
			return $"{SciBus} {LinBus} | {Node} | Gateway {IsGateway} {Gateways.Count} | {LdfPath}";
		}
	}
}
