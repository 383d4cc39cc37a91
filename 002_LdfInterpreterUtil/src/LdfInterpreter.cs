using LdfInterpreterUtil.Data;
using LdfInterpreterUtil.Exceptions;
using LdfInterpreterUtil.T4;
using System;
using System.Collections.Generic;
using System.IO;

namespace LdfInterpreterUtil
{
    /// <summary>
    /// Main class for using the ldf interpreter
    /// </summary>
    public class LdfInterpreter
    {
        public const string author = "Alex Sample";
        public List<Ldf> Ldfs;
        public static string Version { get { return version; } }
        const string version = "0.8.8";
        private Gateway gateway;

        /// <summary>
        /// Private property for keeping track for parsing
        /// </summary>
        private bool parsed { get; set; }

        public LdfInterpreter()
        {
            Ldfs = new List<Ldf>();
            parsed = false;
        }

        /// <summary>
        /// Generates a peak can sym file out of the supplied ldf
        /// </summary>
        /// <returns>
        /// the peak can sym file as string
        /// </returns>
        public string GenerateCanSymFile()
        {
            if (!parsed)
            {
                throw new NoParsedDataException();
            }

            string result = "";
            try
            {
                // Only the first registered LDF is used, and SelfNode.node_name must be a key in
                // DNodes or the constructor throws, which is wrapped below.
                OutputProviderCanSymFile sym = new OutputProviderCanSymFile(Ldfs[0].DNodes, Ldfs[0].DFrames, Ldfs[0].DSignals, Ldfs[0].DSignalEncodingTypes, Ldfs[0].DSchedule, Ldfs[0].SelfNode.node_name);
                result = sym.Run();
            }
            catch (Exception e)
            {
                // Any failure while building the file is rethrown with the self node attached in
                // Data so the caller can see which node was being generated.
                throw new LDFDataIntegrityException("Data integrity was broken", e)
                {
                    Data = { { "selectedNode", Ldfs[0].SelfNode } }
                };
            }
            return result;
        }

        /// <summary>
        /// Generates enum string output of all elements in all registered ldfs
        /// </summary>
        /// <returns>
        /// The generated enum strings
        /// </returns>
        public LinEnumStrings GenerateEnumStrings(HardwareTarget target)
        {
            // The node count is checked only on the first LDF; later LDFs may be empty.
            if (!parsed || Ldfs[0].DNodes.Count <= 0)
            {
                throw new NoParsedDataException();
            }

            OutputProviderEnumStrings output = new OutputProviderEnumStrings(Ldfs);
            // The gateway may still be null if SetGateway was never called.
            var result = output.Run(target, gateway);

            return result;
        }

        /// <summary>
        /// Generates a .h and a .c file representing just all tables in the ldf files specified
        /// </summary>
        /// <param name="target">
        /// The target string
        /// </param>
        /// <returns>
        /// the .h and .c files as strings
        /// </returns>
        public LinDbFiles GenerateLinDbFiles(string target)
        {
            // Parsing is case-sensitive and also accepts numeric strings; an unknown name returns
            // null instead of throwing.
            if (!Enum.TryParse<HardwareTarget>(target, out HardwareTarget ht))
            {
                return null;
            }
            else
            {
                return GenerateLinDbFiles(ht);
            }
        }

        /// <summary>
        /// Generates a .h and a .c file representing just all tables in the ldf files specified
        /// </summary>
        /// <param name="target">
        /// The target enum
        /// </param>
        /// <returns>
        /// the .h and .c files as strings
        /// </returns>
        public LinDbFiles GenerateLinDbFiles(HardwareTarget target)
        {
            if (!parsed)
            {
                throw new NoParsedDataException();
            }

            LinDbFiles output = new LinDbFiles();

            try
            {
                // Header and source are built from the same LDF list, target and gateway so both
                // files describe the same tables.
                LinDbTableH header = new LinDbTableH(Ldfs, target, gateway);
                LinDbTableC source = new LinDbTableC(Ldfs, target, gateway);
                output.linDbTablesH = header.TransformText();
                output.linDbTablesC = source.TransformText();
            }
            catch (Exception e)
            {
                throw new LDFDataIntegrityException("Data integrity was broken", e)
                {
                    Data = { { "Ldfs", Ldfs } }
                };
            }
            return output;
        }

        /// <summary>
        /// Returns a list of nodes representing all nodes in the supplied ldf file
        /// </summary>
        /// <returns>
        /// A list of all nodes in the supplied ldf file
        /// </returns>
        public List<Nodes> GenerateNodesList()
        {
            if (!parsed || Ldfs[0].DNodes.Count <= 0)
            {
                throw new NoParsedDataException();
            }

            var nodes = new List<Nodes>();
            // Only nodes of the first LDF are returned, in dictionary enumeration order.
            foreach (var item in Ldfs[0].DNodes.Values)
            {
                nodes.Add(item);
            }

            return nodes;
        }

        /// <summary>
        /// Tries to parse and add the supplied ldf data to the ldf interpreter. Returns true if finished with succeed.
        /// </summary>
        /// <param name="ldf">
        /// the path or content of the .ldf file
        /// </param>
        /// <param name="selfNode">
        /// The selfnode name of the LDF.
        /// Should only be set when the LDF node is only pretending to be the master while the master node is controlleded by an external tool. e.x. CANOEN
        /// </param>
        /// <param name="sciBus">
        /// The sci bus name to be used by LDF (currently only used in CANOEN until a new version of LDF is developed) 
        /// </param>
        /// <returns>
        /// True if parsing was successful, false if unsuccessful
        /// </returns>
        public bool ParseAndAddLDF(string ldf, string selfNode, string sciBus)
        {
            if (String.IsNullOrEmpty(ldf))
            {
                throw new ArgumentNullException(nameof(ldf));
            }
            else if (ldf.EndsWith(".ldf"))
            {
                ldf = File.ReadAllText(ldf);
            }

            // A null result means the content did not parse; the list and the parsed flag are then
            // left unchanged.
            var ldfObject = Ldf.Parse(ldf, selfNode, sciBus);

            if (ldfObject == null)
            {
                return false;
            }

            Ldfs.Add(ldfObject);

            // Set once any LDF parses; later failed parses leave it true, so the generators keep
            // working on the LDFs already added.
            parsed = true;
            return true;
        }

        /// <summary>
        /// Setting a gateway to be resolved when generatring the LDF files
        /// </summary>
        /// <param name="gatewayMasterBus">
        /// The destination Bus Id, where the masterNode lives.
        /// </param>
        /// <param name="gatewaySlaveBus">
        /// The source Bus ID, where the slaveNodes are from.
        /// </param>
        /// <param name="slaves">
        /// The Node names of the slave nodes.
        /// </param>
        public bool SetGateway(int gatewayMasterBus, int gatewaySlaveBus, List<string> slaves)
        {
            // Bus numbers are 1-based: bus n maps to Ldfs[n - 1]. The check only guards the upper
            // bound, so a value of 0 or below passes here and fails on the index below.
            if (!parsed || Ldfs.Count < Math.Max(gatewayMasterBus, gatewaySlaveBus))
            {
                throw new NoParsedDataException();
            }

            // Replaces any earlier gateway; only one gateway is kept and it is passed to every
            // later generator call.
            gateway = new Gateway()
            {
                GatewayMasterBus = gatewayMasterBus - 1,
                GatewaySlaveBus = gatewaySlaveBus - 1,
                Ldf = Ldfs[gatewayMasterBus - 1],
                Master = Ldfs[gatewayMasterBus - 1].SelfNode,
                Slaves = new List<Nodes>()
            };

            foreach (var item in slaves)
            {
                // Slave names are looked up in the slave bus's node table; a name missing from that
                // LDF throws KeyNotFoundException.
                gateway.Slaves.Add(Ldfs[gatewaySlaveBus - 1].DNodes[item]);
            }

            return true;
        }

        /// <summary>
        /// Setting a gateway to be resolved when generatring the LDF files
        /// </summary>
        /// <param name="gateway">
        /// The source string, which is a combination of bus.node.
        /// </param>
        /// <param name="gatewayTo">
        /// The destination string, which is a combination of bus.node.
        /// </param>
        [Obsolete("SetGateways is deprecated, please use SetGateway and the new Gateway style SetGateway(...)", true)]
        public bool SetGateways(string gateway, List<string> gatewayTo)
        {
           // Always returns false; the Obsolete error flag makes any call site fail to compile.
           return false;
        }
    }
}
