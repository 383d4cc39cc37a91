/*
 * Holds one frame from the parsed description: its id, size, publisher, subscribers, and the
 * signals it carries with their offsets. Parse builds an ordinary frame from one text line. It
 * resolves publisher and signal names through dictionaries that must already hold every node and
 * signal the line mentions. The two diagnostic frames are built separately with fixed names, ids
 * and size and no signal list. GetMasterFrame and GetSlaveFrame later fetch them by those fixed
 * names, and throw KeyNotFoundException if the dictionary lacks them.
 */
using System;
using System.Collections.Generic;
using LdfInterpreterUtil.Exceptions;

namespace LdfInterpreterUtil.Data
{
    [Serializable]
    public class Frames
    {
        #region Champs
        public static string cDiagMasterRequest = "Diag_Master_Request";
        public static string cDiagSlaveResponse = "Diag_Slave_Response";
        #endregion

        #region Propriétés

        public bool ConfigurableFrame { get; set; }

        /// <summary>
        /// True only for frames made by GetNewMasterFrame or GetNewSlaveFrame; Parse sets it to
        /// false.
        /// </summary>
        public bool diagFrame { get; private set; }

        public string frame_id { get; set; } = null;

        public string frame_name { get; set; } = null;

        public string frame_size { get; set; } = null;

        public Nodes published_by { get; set; } = null;

        /// <summary>
        /// Null on both diagnostic frames, so callers must check it before iterating.
        /// </summary>
        public List<Signals> signals { get; private set; } = null;

        /// <summary>
        /// Maps each carried signal to its offset text as written in the source; because Add
        /// rejects duplicate keys, a signal can appear only once per frame.
        /// </summary>
        public Dictionary<Signals, string> signals_offset { get; private set; } = null;

        public List<Nodes> subscribed_by { get; set; } = null;

        #endregion

        /// <summary>
        /// Only the static factories below create instances, so every frame starts with empty
        /// signal collections unless a factory replaces them.
        /// </summary>
        private Frames() {
            signals = new List<Signals>();
            signals_offset = new Dictionary<Signals, string>();
            ConfigurableFrame = false;
        }

        public static Frames GetMasterFrame(Dictionary<string, Frames> dFrames) { return dFrames[cDiagMasterRequest]; }

        public static Frames GetSlaveFrame(Dictionary<string, Frames> dFrames) { return dFrames[cDiagSlaveResponse]; }

        /// <summary>
        /// Returns "T" or "R" for this frame as seen from the given node. Diagnostic frames ignore
        /// selfNode and give "T" whenever any publisher is set. Other frames give "T" only when
        /// selfNode is the same object as the publisher, compared by reference.
        /// </summary>
        public string GetLinX(Nodes selfNode) {
            if (diagFrame)
            {
                if (published_by != null)
                {
                    return "T";
                }
                else
                    return "R";

            }
            else if (published_by == selfNode)
                return "T";
            return "R";
        }

        public override string ToString() { return frame_id + " " + frame_name + " (" + frame_size + ") | " + published_by?.node_name + " "; }

        #region Parser

        /// <summary>
        /// The publisher is taken from the master-flagged nodes in dnodes. If several are flagged,
        /// the last one enumerated wins; with none it stays null, which makes GetLinX return "R".
        /// </summary>
        internal static Frames GetNewMasterFrame(Dictionary<string, Nodes> dnodes)
        {
            Frames f = new Frames
            {
                frame_name = cDiagMasterRequest,
                frame_id = "60",
                frame_size = "8",
                signals = null,
                signals_offset = new Dictionary<Signals, string>(),
                diagFrame = true,
                published_by = null
            };
            foreach (var x in dnodes.Values)
            {
                if (x.master)
                {
                    f.published_by = x;
                }
            }
            return f;
        }

        /// <summary>
        /// Unlike the master frame, the slave response gets no publisher, so GetLinX returns "R"
        /// for it.
        /// </summary>
        internal static Frames GetNewSlaveFrame()
        {
            return new Frames
            {
                frame_name = cDiagSlaveResponse,
                frame_id = "61",
                frame_size = "8",
                signals = null,
                signals_offset = new Dictionary<Signals, string>(),
                diagFrame = true,
                published_by = null
            };
        }

        /// <summary>
        /// Expects "name: id, publisher, size { signal, offset; ... }". An id given with 0x or
        /// &amp;H is stored as a decimal string: "&amp;H1A" becomes "1A", then 26, then "26". Other
        /// ids are kept as written. Any failure, including an unknown node or signal name, is
        /// rethrown as LDFFormatException with the remaining line and the partly filled frame in
        /// Data.
        /// </summary>
        internal static Frames Parse(string line, Dictionary<string, Nodes> dnodes, Dictionary<string, Signals> dsignals)
        {
            Frames f = new Frames();
            try
            {
                f.frame_name = line.Substring(0, line.IndexOf(':')).Trim();
                line = line.Substring(line.IndexOf(':') + 1, line.Length - line.IndexOf(':') - 1).Trim();
                var x = line.Substring(0, line.IndexOf('{')).Split(new char[] { ',' });
                if (x[0].Trim().StartsWith("0x") || x[0].Trim().StartsWith("&H"))
                    f.frame_id = Convert.ToInt32(x[0].Trim().Replace("&H", ""), 16).ToString();
                else
                    f.frame_id = x[0].Trim();
                // With only an id before the brace, the frame has no publisher and defaults to
                // size "8". With exactly two fields, indexing x[2] throws and the catch wraps it.
                f.published_by = x.Length > 1 ? dnodes[x[1].Trim()] : null;
                f.frame_size = x.Length > 1 ? x[2].Trim() : "8";
                line = line.Substring(line.IndexOf('{') + 1, line.Length - line.IndexOf('{') - 1).Trim();
                // Each ';'-separated entry pairs a signal name with its offset; the same signal
                // object goes into both collections.
                var subTab = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var a in subTab)
                {
                    x = a.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    f.signals.Add(dsignals[x[0].Trim()]);
                    f.signals_offset.Add(dsignals[x[0].Trim()], x[1].Trim());
                }
                f.diagFrame = false;
            }
            catch (Exception e)
            {
                throw new LDFFormatException("Bad Format in the \"Signals\" Section", e)
                { Data = { { "line", line }, { "Frames", f } } };
            }
            return f;
        }
        #endregion
    }
}
