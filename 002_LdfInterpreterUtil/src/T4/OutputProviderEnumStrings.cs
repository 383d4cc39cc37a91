using LdfInterpreterUtil.Data;
using System;
using System.Collections.Generic;

namespace LdfInterpreterUtil.T4
{
    /// <summary>
    /// Provides the enum string output, similar to text templates
    /// </summary>
    internal class OutputProviderEnumStrings
    {
        private List<Ldf> Ldfs;

        public OutputProviderEnumStrings(List<Ldf> ldfs)
        {
            Ldfs = ldfs;
        }

        public LinEnumStrings Run(HardwareTarget target, Gateway gateway)
        {
            return new LinEnumStrings()
            {
                LinDataPoints = MakeDataPoints(),
                LinFrames = MakeFrames(target, gateway),
                LinSchedules = MakeSchedules()
            };
        }

        private List<string> MakeDataPoints()
        {
            var list = new List<string>();
            // bus is the zero-based position of the LDF in the list and becomes the LIN prefix
            // number, so names depend on the order in which LDFs were added. For example, the
            // second LDF gives "LIN1_DP_...".
            int bus = 0;

            // line: <#=LdfRelevant.DataPointName#>
            //        , LIN<#=LdfNumerator#>_DP_<#=LdfRelevant.DataPointName#>
            foreach (var ldf in Ldfs)
            {
                // block: <# if (Ldf.DSignals.Count > 0) { #>
                // Blockheader: : (LinDbVariable(<#=LdfNumerator#>) << 16) |
                // we do not have to iterate through the ldfs here as this is happending by the foreach block during the template run

                foreach (var ldfRelevant in ldf.DSignals.Values)
                {
                    // Check if it is not a master
                    // if not do: <# if ((Ldf.SelfNode == LdfRelevant.published_by) || LdfRelevant.subscribed_by.Contains(Ldf.SelfNode)) { #>
                    if (ldf.SelfNode.master == false)
                    {
                        // A slave self node lists only the signals it publishes or subscribes to.
                        // A master lists every signal of its bus.
                        if (ldf.SelfNode == ldfRelevant.published_by || ldfRelevant.subscribed_by.Contains(ldf.SelfNode))
                        {
                            // Blockheader: LIN<#=LdfNumerator#>_DP_<#=LdfRelevant.DataPointName#>
                            list.Add("LIN" + bus + "_DP_" + ldfRelevant.signal_name.ToUpper());
                        }
                    }
                    else
                    {
                        // Blockheader: LIN<#=LdfNumerator#>_DP_<#=LdfRelevant.DataPointName#>
                        list.Add("LIN" + bus + "_DP_" + ldfRelevant.signal_name.ToUpper());
                    }
                }
                // Blockfooter: };
                bus++;
            }
            return list;
        }

        /// <summary>
        /// Frame selection depends on the target and gateway through GetRelevantFrames. Diagnostic
        /// frames are kept even when the self node neither publishes nor subscribes to them.
        /// </summary>
        private List<string> MakeFrames(HardwareTarget target, Gateway gateway)
        {
            var list = new List<string>();
            int bus = 0;

            // line: <#=LdfRelevant.FrameName#>,LIN<#=LdfNumerator#>_FRM_<#=LdfRelevant.FrameName#>
            foreach (var ldf in Ldfs)
            {
                // calls the function GetRelevantFrames(LdfNumerator, Target) which resends a Dictionary<string, Frames>

                // block:            <# foreach (var LdfRelevant in Ldf.GetRelevantFrames(LdfNumerator, Target)) { #>
                foreach (var ldfRelevant in ldf.GetRelevantFrames(bus, target, gateway).Values)
                {

                    // Checks if it is the master node or a relevant frame
                    // block:
                    // <# if ((Ldf.SelfNode.master == true) || (LdfRelevant.diagFrame == true) ||
                    //        (Ldf.SelfNode == LdfRelevant.published_by) || LdfRelevant.subscribed_by.Contains(Ldf.SelfNode)) { #>
                    if (ldf.SelfNode.master == true || ldfRelevant.diagFrame == true ||
                        ldf.SelfNode == ldfRelevant.published_by || ldfRelevant.subscribed_by.Contains(ldf.SelfNode))
                    {
                        // Names are uppercased, so two frames whose names differ only in case
                        // produce the same entry.
                        list.Add("LIN" + bus + "_FRM_" + ldfRelevant.frame_name.ToUpper());
                    }
                }

                // line: LIN<#=LdfNumerator#>_FRM_MAX, // invalid case
                list.Add("LIN" + bus + "_FRM_MAX");
                // Incremented after MAX so the frame numbering stays in step with the index passed
                // to GetRelevantFrames.
                bus++;
            }
            return list;
        }

        private List<string> MakeSchedules()
        {
            var list = new List<string>();
            int bus = 0;

            // definition: <#=LdfRelevant.ScheduleTableName#>,LIN<#=LdfNumerator#>_ST_<#=LdfRelevant.ScheduleTableName#>
            foreach (var ldf in Ldfs)
            {
                // block: <# if (Ldf.SelfNode.master) { #>
                if (ldf.SelfNode.master)
                {
                    // block: <# foreach (var LdfRelevant in Ldf.DSchedule.Values) { #>
                    foreach (var ldfRelevant in ldf.DSchedule.Values)
                    {
                        // blockname: LIN<#=LdfNumerator#>_ST_<#=LdfRelevant.ScheduleTableName#>,
                        list.Add("LIN" + bus + "_ST_" + ldfRelevant.schedule_table_name.ToUpper());
                    }
                    // blockend: <# } #>
                }
                // Incremented for non-master LDFs too, so bus numbers stay aligned with the data
                // point and frame lists even though those buses add no schedules.
                bus++;
            }
            return list;
        }
    }
}
