/*
 * Holds one signal: its size, one or more initial values, its publisher and subscribers, plus an
 * encoding assigned elsewhere. Parse reads one definition line and resolves node names through a
 * dictionary that must already contain every node the line mentions. An unknown name or a missing
 * field is rethrown as LDFFormatException carrying the remaining line and the partly built signal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LdfInterpreterUtil.Exceptions;

namespace LdfInterpreterUtil.Data
{
    [Serializable]
    public class Signals
    {
        #region Propriétés

        /// <summary>
        /// Parse never sets this, so it stays null until assigned from outside.
        /// </summary>
        public SignalEncodingTypes encoding { get; set; } = null;

        /// <summary>
        /// Holds one entry for a scalar initial value, or several for a braced array.
        /// </summary>
        public List<string> init_value { get; set; } = null;

        public Nodes published_by { get; set; } = null;

        public string signal_name { get; set; }

        public string signal_size { get; set; } = null;

        public List<Nodes> subscribed_by { get; private set; }

        #endregion
        private Signals() { subscribed_by = new List<Nodes>(); init_value = new List<string>(); }

        public override string ToString() { return signal_name + " | " + published_by?.ToString(); }

        #region Parsers

        /// <summary>
        /// Scalar form: "Speed: 8, 0, ECU, Door" gives size "8", init ["0"], publisher ECU and
        /// subscriber Door. Array form puts the initial values in braces: "Data: 16, {0, 0}, ECU,
        /// Door" gives init ["0", "0"] and the same nodes.
        /// </summary>
        internal static Signals Parse(string line, Dictionary<string, Nodes> dnodes)
        {
            Signals f = new Signals();

            try
            {
                f.signal_name = line.Substring(0, line.IndexOf(':')).Trim();
                line = line.Substring(line.IndexOf(':') + 1, line.Length - line.IndexOf(':') - 1);
                var Tab = line.Split(new char[] { ',' });
                f.signal_size = Tab[0].Trim();
                if (line.Contains('{'))
                {
                    Tab = line.Substring(line.IndexOf('{') + 1, line.IndexOf('}') - 1 - line.IndexOf('{')).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var a in Tab)
                    {
                        f.init_value.Add(a.Trim());
                    }
                    // The text after '}' starts with a comma, which gives an empty first field;
                    // RemoveEmptyEntries drops it, so Tab[0] is the publisher.
                    Tab = line.Substring(line.IndexOf('}') + 1).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    f.published_by = dnodes[Tab[0].Trim()];
                    for (int i = 1; i < Tab.Length; i++)
                    {
                        f.subscribed_by.Add(dnodes[Tab[i].Trim()]);
                    }
                }
                else
                {
                    f.init_value.Add(Tab[1].Trim());
                    // With only a size and an initial value, the signal has no publisher and no
                    // subscribers.
                    f.published_by = Tab.Length > 2 ? dnodes[Tab[2].Trim()] : null;
                    for (int i = 3; i < Tab.Length; i++)
                    {
                        f.subscribed_by.Add(dnodes[Tab[i].Trim()]);
                    }
                }



            }
            catch (Exception e)
            {
                throw new LDFFormatException("Bad Format in the \"Signals\" Section", e)
                { Data = { { "line", line }, { "Signals", f } } };
            }
            return f;
        }
        #endregion
    }
}
