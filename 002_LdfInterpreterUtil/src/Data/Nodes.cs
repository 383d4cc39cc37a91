/*
 * Represents one node of the description: either the master, with time base and jitter, or a
 * slave, plus attributes filled in later. Parse turns the master line or the slaves line into new
 * node objects. ParseAttributes then fills an existing node from its attribute block. It looks up
 * the response-error signal and the configurable frames by name, so it can only run after the
 * signal and frame dictionaries are built. Errors in either step surface as LDFFormatException
 * carrying the offending line and the object being built.
 */
using LdfInterpreterUtil.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace LdfInterpreterUtil.Data
{
    [Serializable]
    public class Nodes
    {
        #region Propriétés

        public List<Frames> configurable_frames { get; private set; }

        public string configured_NAD { get; set; } = null;

        public string function_id { get; set; } = null;
        public string jitter { get; set; } = null;

        public string lin_protocol { get; set; } = null;

        public bool master { get; set; } = false;

        public string node_name { get; set; } = null;

        public string p2_min { get; set; } = null;

        public Signals response_error { get; set; } = null;

        public string st_min { get; set; } = null;

        public string supplier_id { get; set; } = null;

        public string time_base { get; set; } = null;

        public string variant { get; set; } = null;

        #endregion
        //Slave
        private Nodes(string node_name, string lin_protocol)
        {
            // Slave identity fields stay null until ParseAttributes sets them.
            this.node_name = node_name;
            master = false;
            this.lin_protocol = lin_protocol;
            this.configurable_frames = new List<Frames>();
        }

        //Master
        private Nodes(string node_name, string lin_protocol, string time_base, string jitter)
        {
            // Master nodes start with "0x00" for NAD, supplier, function and variant, whereas
            // slaves leave these null.
            this.node_name = node_name;
            this.time_base = time_base;
            this.jitter = jitter;
            master = true;
            this.lin_protocol = lin_protocol;
            this.configurable_frames = new List<Frames>();
            this.configured_NAD = "0x00";
            this.function_id = "0x00";
            this.supplier_id = "0x00";
            this.variant = "0x00";
        }

        public override string ToString() { return node_name + (master ? " M" : " S"); }

        #region Parsers

        /// <summary>
        /// A line starting with "Master" yields one node from "name, time_base, jitter". For
        /// example, "Master: ECU, 5 ms, 0.1 ms" gives ECU with time base "5 ms" and jitter "0.1
        /// ms". Any other line is read as a slaves list and yields one node per comma-separated
        /// name. A master line with fewer than three fields throws, and the catch wraps the error.
        /// </summary>
        internal static List<Nodes> Parse(string line, string lin_protocol)
        {
            List<Nodes> f = new List<Nodes>();
            try
            {
                line = line.Trim();
                if (line.StartsWith("Master")) //Master
                {
                    line = Regex.Replace(line, @"Master\s*:\s*", "").Trim();
                    var x = line.Split(new char[] { ',' });
                    f.Add(new Nodes(x[0].Trim(), lin_protocol, x[1].Trim(), x[2].Trim()));
                }
                else //Slaves
                {
                    // The prefix is removed by pattern, so a line without a Slaves prefix is still
                    // split into names as it stands.
                    line = Regex.Replace(line, @"Slaves\s*:\s*", "").Trim();
                    var x = line.Split(new char[] { ',' });
                    foreach (var a in x)
                    {
                        f.Add(new Nodes(a.Trim(), lin_protocol));
                    }
                }
            }
            catch (Exception e)
            {
                throw new LDFFormatException("Bad Format in the \"Nodes\" Section", e)
                { Data = { { "line", line }, { "Nodes", f } } };
            }
            return f;
        }

        /// <summary>
        /// Attributes are ';'-separated "key = value" entries placed before the configurable_frames
        /// keyword. Each entry is matched by substring in the order below, and the first match
        /// wins. The response_error signal must exist in dsignals and each listed frame in dFrames;
        /// otherwise KeyNotFoundException is rethrown as LDFFormatException.
        /// </summary>
        internal static void ParseAttributes(string line, Nodes node, Dictionary<string, Frames> dFrames,
                                                                      Dictionary<string, Signals> dsignals)
        {
            try
            {
                string[] subTab;
                if (line.Contains("configurable_frames"))
                {
                    subTab = line.Substring(0, line.IndexOf("configurable_frames"))
                                 .Trim()
                                 .Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    subTab = line.Trim().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                }
                // Drops everything up to and including the first '{'; only this remainder is
                // searched later for configurable frames.
                line = line.Substring(line.IndexOf("{") + 1).Trim();


                foreach (var a in subTab)
                {
                    if (a.Contains("LIN_protocol"))
                    {
                        node.lin_protocol = a.Substring(a.IndexOf("=") + 1).Trim();
                        continue;
                    }
                    if (a.Contains("configured_NAD"))
                    {
                        node.configured_NAD = a.Substring(a.IndexOf("=") + 1).Trim();
                        continue;
                    }
                    // Holds supplier, function and an optional variant. For example, "0x1E, 0x1,
                    // 0" sets supplier "0x1E", function "0x1" and variant "0". Without a third
                    // value, the variant keeps whatever it held before.
                    if (a.Contains("product_id"))
                    {
                        var sSubTab = a.Substring(a.IndexOf("=") + 1).Trim().Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        node.supplier_id = sSubTab[0].Trim();
                        node.function_id = sSubTab[1].Trim();
                        if (sSubTab.Length > 2)
                        {
                            node.variant = sSubTab[2].Trim();
                        }
                        continue;
                    }
                    if (a.Contains("response_error"))
                    {
                        node.response_error = dsignals[a.Substring(a.IndexOf("=") + 1).Trim()];
                        continue;
                    }
                    if (a.Contains("P2_min"))
                    {
                        node.p2_min = a.Substring(a.IndexOf("=") + 1).Trim();
                        continue;
                    }
                    if (a.Contains("ST_min"))
                    {
                        node.st_min = a.Substring(a.IndexOf("=") + 1).Trim();
                        continue;
                    }
                }
                // An entry containing '=' names the frame before the sign, and the value after it
                // is dropped; a bare entry is the frame name itself. Frames are appended, so
                // running this twice for one node lists them twice.
                if (line.Contains("configurable_frames"))
                {
                    subTab = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var a in subTab)
                    {
                        if (a.Contains("="))
                        {
                            var x = a.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            node.configurable_frames.Add(dFrames[x[0].Trim()]);
                        }
                        else
                        {
                            node.configurable_frames.Add(dFrames[a.Trim()]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw new LDFFormatException("Bad Format in the \"Node_attributes\" Section", e)
                                          { Data = { { "line", line }, { "Nodes", node } } };
            }
        }

        #endregion
    }
}
