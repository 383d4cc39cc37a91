using LdfInterpreterUtil.Data;
using LdfInterpreterUtil.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LdfInterpreterUtil
{
    /// <summary>
    /// Provides a class for the canSym output
    /// </summary>
    internal class OutputProviderCanSymFile
    {
        private Dictionary<string, Frames> dFrames { get; set; }

        private Dictionary<string, Nodes> dNodes { get; set; }

        private Dictionary<string, Schedule> dSchedule { get; set; }

        private Dictionary<string, SignalEncodingTypes> dSignalEncodingTypes { get; set; }

        private Dictionary<string, Signals> dSignals { get; set; }

        private Nodes selfNode { get; set; }

        public OutputProviderCanSymFile(Dictionary<string, Nodes> dNodes, Dictionary<string, Frames> dFrames, Dictionary<string, Signals> dsignals, Dictionary<string, SignalEncodingTypes> dSignalEncodingTypes, Dictionary<string, Schedule> dSchedule, string selfNode)
        {
            this.dNodes = dNodes;
            this.dFrames = dFrames;
            this.dSignals = dsignals;
            this.dSignalEncodingTypes = dSignalEncodingTypes;
            this.dSchedule = dSchedule;
            this.selfNode = dNodes[selfNode];
        }

        public string Run()
        {
            string result = "";
            result += "FormatVersion=5.0 // Do not edit this line!" + Environment.NewLine
                      + "Title=\"" + selfNode.node_name + "SymFile\"" + Environment.NewLine + Environment.NewLine;

            result += MakeEnums() + Environment.NewLine;
            result += MakeSends() + Environment.NewLine;
            result += MakeRecives() + Environment.NewLine;
            return result;
        }

        private static List<string> FormatStringLength(List<string> table)
        {
            int maxlenght = 0;
            List<string> buffer = new List<string>();

            foreach (string item in table) // finding max length of the string
            {
                maxlenght = Math.Max(maxlenght, item.Length);
            }
            foreach (string item in table) // filling just one single string row
            {
                buffer.Add(item.PadRight(maxlenght));
            }
            return buffer;
        }

        private string MakeEnums()
        {
            string resultstring = "{ENUMS}" + Environment.NewLine;

            foreach (Signals signal in dSignals.Values)
            {
                if (signal.encoding != null)
                {
                    string tempstring = "";
                    if (signal.encoding.lSignalEncodingTypesSub.Any(se => se.encodingType == EncodingTypes.logical_value))
                    //loop should appear only once, but to make it safe, with this we can handle multiple entries
                    {
                        foreach (var item in signal.encoding.lSignalEncodingTypesSub.Where(se => se.encodingType == EncodingTypes.logical_value))
                        {
                            tempstring += item.signal_value + "=" + item.text_info + ", ";
                        }
                        tempstring = tempstring.Remove(tempstring.Length - 2);
                        //remove last ", " to avoid , after last enum definition in string
                        resultstring += "enum VtSig_" + signal.signal_name + "(" + tempstring + ")" + Environment.NewLine;
                    }
                }
            }
            return resultstring;
        }

        private string MakeFrames(Frames frame)
        {
            if (frame.diagFrame) // dont include any diag message frames
            {
                return "";
            }

            string resultstring = "[" + frame.frame_name + "]" + Environment.NewLine;

            resultstring += "ID=" + Convert.ToInt32(frame.frame_id).ToString("X3") + "h" + Environment.NewLine;
            resultstring += "DLC=" + frame.frame_size + Environment.NewLine;
            resultstring += "CycleTime=0" + Environment.NewLine;

            foreach (Signals signal in frame.signals)
            {
                string tempstring = "Var=" + signal.signal_name + " unsigned " + frame.signals_offset[signal] + "," + signal.signal_size + " ";
                if (signal.encoding != null)
                {
                    if (signal.encoding.lSignalEncodingTypesSub.Any(encoding => encoding.encodingType == EncodingTypes.logical_value))
                    {
                        tempstring += "/e:VtSig_" + signal.signal_name + " ";
                    }
                }
                if (signal.encoding != null)
                {
                    if (signal.encoding.lSignalEncodingTypesSub.Any(se => se.encodingType == EncodingTypes.physical_value))
                    {
                        var encoding = signal.encoding.lSignalEncodingTypesSub.First(se => se.encodingType == EncodingTypes.physical_value);

                        if (!String.IsNullOrEmpty(encoding.text_info))
                        {
                            tempstring += "/u:" + encoding.text_info + " "; //signal units
                        }
                        if (!String.IsNullOrEmpty(encoding.offset))
                        {
                            tempstring += "/o:" + encoding.offset + " "; //signal offset
                        }
                        //trying to calculate the max value a signal can have, with the given values
                        //this is not fail safe, so if something does not work, try to set it manually
                        if (!String.IsNullOrEmpty(encoding.max_value))
                        {
                            tempstring += "/max:" + ((Convert.ToDouble(encoding.max_value, System.Globalization.CultureInfo.InvariantCulture) * Convert.ToDouble(encoding.scale, System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(encoding.offset, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture)) + " ";
                        }
                        if (!string.IsNullOrEmpty(encoding.scale))
                        {
                            tempstring += "/f:" + encoding.scale + " "; //signal scaling
                        }
                        //trying to calculate the min value a signal can have, with the given values
                        //this is not fail safe, so if something does not work, try to set it manually
                        if (!string.IsNullOrEmpty(encoding.offset))
                        {
                            tempstring += "/min:" + (Convert.ToDouble(encoding.offset, System.Globalization.CultureInfo.InvariantCulture) + Convert.ToDouble(encoding.min_value, System.Globalization.CultureInfo.InvariantCulture) * Convert.ToDouble(encoding.scale, System.Globalization.CultureInfo.InvariantCulture)).ToString(System.Globalization.CultureInfo.InvariantCulture) + " ";
                        }
                    }
                }
                resultstring += tempstring + Environment.NewLine;
            }
            return resultstring;
        }

        private string MakeRecives()
        {
            string resultstring = "{RECEIVE}" + Environment.NewLine + Environment.NewLine;

            foreach (Frames item in dFrames.Values.Where(f => f.GetLinX(selfNode) == "T"))
            {
                resultstring += MakeFrames(item) + Environment.NewLine;
            }
            return resultstring;
        }

        private string MakeSends()
        {
            string resultstring = "{SEND}" + Environment.NewLine + Environment.NewLine;

            foreach (Frames item in dFrames.Values.Where(f => f.GetLinX(selfNode) == "R"))
            {
                resultstring += MakeFrames(item) + Environment.NewLine;
            }
            return resultstring;
        }
    }
}
