namespace LdfInterpreterUtil.T4
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LdfInterpreterUtil.Data;

    /// <summary>
    /// Produces lin_db_tables.h: the enums, sizes and extern declarations that LinDbTableC's
    /// lin_db_tables.c uses. The LIN driver's own types and constants come from the firmware.
    /// </summary>
    internal class LinDbTableH : LinDbTableCBase
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            // The enum entries follow the rows of the tables in lin_db_tables.c that they index, by
            // the same rules and in the same order.
            LinEnumStrings enums = MakeEnums();
            // The qualifier ends in a space so it stays apart from the variable name it is
            // concatenated before; on every other target the empty string leaves those
            // declarations unchanged.
            string far = (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "";

            this.Write("/*----------------------------------------------------------------------------*/\r\n/** \r\n* \\file         lin_db_tables.h\r\n* \\brief        LIN database dictionary\r\n* \\details      Is generated from the ldf.\r\n* \\date         ");
            // The date comes from the local clock, so output generated from the same input differs
            // from day to day.
            this.Write(this.ToStringHelper.ToStringWithCulture( DateTime.Now.ToString("yyyyMMdd") ));
            this.Write("\r\n* \\author       LDF Interpreter V");
            // This is the version of the assembly that holds this class, not of the program that
            // calls it.
            this.Write(this.ToStringHelper.ToStringWithCulture(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            this.Write("\r\n*\r\n*/\r\n/*----------------------------------------------------------------------------*/\r\n");
            if (target == HardwareTarget.RH850) { this.Write("#pragma ghs nowarning 1981"); }
            this.Write("\r\n#ifndef LIN_DB_TABLES_H\r\n#define LIN_DB_TABLES_H\r\n\r\n#include \"");
            // The extern declarations below use types that this header never defines, so the
            // chosen include has to supply them.
            this.Write((target == HardwareTarget.HCS12) ? "bios.h" : "hal_data_types.h");
            this.Write("\"\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN buses\r\n// --------------------------------------------------------------------------------\r\ntypedef enum\r\n{\r\n");
            // The entries use list indexes, so LIN_BUS_MAX equals ldfs.Count and sizes every
            // per-bus array below. With two buses, the entries are LIN_BUS_0 = 0, LIN_BUS_1 = 1
            // and LIN_BUS_MAX = 2.
            for (int l = 0; l < ldfs.Count; l++)
            {
                this.Write("\tLIN_BUS_" + l.ToString() + ",\r\n");
            }
            this.Write("\tLIN_BUS_MAX\r\n} enum_lin_bus;\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN frames, in the order of ext_lin_frame_db\r\n// --------------------------------------------------------------------------------\r\ntypedef enum\r\n{\r\n");
            // LinFrames already contains one LINn_FRM_MAX marker after each bus's frames. For
            // example, three frames on bus 0 and two on bus 1 give LIN0_FRM_MAX = 3, LIN1_FRM_MAX
            // = 6 and LIN_ENUM_FRM_MAX = 7.
            foreach (string s in enums.LinFrames)
            {
                this.Write("\t" + s + ",\r\n");
            }
            this.Write("\tLIN_ENUM_FRM_MAX\r\n} enum_lin_frames;\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN data points, in the order of lin_datapoint_db_const\r\n// --------------------------------------------------------------------------------\r\ntypedef enum\r\n{\r\n");
            // Data points carry no per-bus marker, so LIN_DP_MAX is the plain total over all
            // buses.
            foreach (string s in enums.LinDataPoints)
            {
                this.Write("\t" + s + ",\r\n");
            }
            this.Write("\tLIN_DP_MAX\r\n} enum_lin_datapoints;\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN schedule tables, in the order of lin_schedule_table_db_const\r\n// --------------------------------------------------------------------------------\r\ntypedef enum\r\n{\r\n");
            // If no bus passes the schedule test in MakeEnums, this list is empty and LIN_ST_MAX
            // is 0.
            foreach (string s in enums.LinSchedules)
            {
                this.Write("\t" + s + ",\r\n");
            }
            this.Write("\tLIN_ST_MAX\r\n} enum_lin_schedule_tables;\r\n\r\n#define LIN_GW_DB_MAX                   (");
            // This is 1 only when a gateway was given. The route table declared further down has a
            // fixed size of 1 either way.
            this.Write((gateway != null) ? "1" : "0");
            // The queue depths are fixed here and do not depend on the LDF input.
            this.Write(")\r\n#define LIN_MSG_QUEUE_SIZE              (8)\r\n#define LIN_HEADER_QUEUE_SIZE           (8)\r\n\r\n");
            this.Write("// ================================================================================\r\n// extern variables\r\n// ================================================================================\r\n");
            this.Write("extern uint8_t ext_dyn_lin_bux_max;\r\nextern uint16_t ext_dyn_frame_counter_max;\r\nextern uint16_t ext_dyn_dp_counter_max;\r\nextern uint8_t ext_dyn_lin_msg_queue_size;\r\nextern uint8_t ext_dyn_lin_header_queue_size;\r\n\r\n");
            this.Write("extern uint8_t ext_lin_response_error_flag[LIN_BUS_MAX];\r\nextern uint8_t ext_lin_tx_frame_index[LIN_BUS_MAX];\r\nextern uint8_t ext_ary_lin_test_frame_flag[LIN_ENUM_FRM_MAX];\r\nextern uint8_t ext_ary_lin_timeout_flags[];\r\nextern uint8_t ext_current_slave_state[LIN_BUS_MAX];\r\nextern uint8_t ext_pending_slave_response[LIN_BUS_MAX];\r\n\r\n");
            this.Write("extern uint8_t ext_dyn_lin_route_gw_max;\r\nextern uint8_t ext_dyn_lin_rx_len[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_rx_lin_cnt[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_lin_tx_state[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_lin_rx_state[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_lin_rx_timeout[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_lin_tx_frame_data_counter[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_rx_lin_frame_index[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_rx_lin_diag_response[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_tx_data_counter[LIN_BUS_MAX];\r\nextern struct_lin_rx_msg_type ext_dyn_lin_rx_message[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_ary_lin_frame_req_rx_flag[LIN_ENUM_FRM_MAX];\r\nextern uint8_t *ext_dyn_mgl_lin_tx_data_ptr[LIN_BUS_MAX];\r\nextern uint16_t ext_dyn_crc_sum[LIN_BUS_MAX];\r\nextern uint32_t ext_dyn_lin_timer_rx_timeout[LIN_BUS_MAX];\r\n\r\n");
            // Only the receive queues and their read and write indexes take the target qualifier.
            this.Write("extern struct_lin_rx_msg_type " + far + "ext_dyn_lin_rx_msg_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];\r\nextern uint8_t " + far + "ext_dyn_lin_rx_msg_queue_read[LIN_BUS_MAX];\r\nextern uint8_t " + far + "ext_dyn_lin_rx_msg_queue_write[LIN_BUS_MAX];\r\n");
            this.Write("extern uint8_t " + far + "ext_dyn_lin_rx_header_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];\r\nextern uint8_t " + far + "ext_dyn_lin_rx_header_queue_read[LIN_BUS_MAX];\r\nextern uint8_t " + far + "ext_dyn_lin_rx_header_queue_write[LIN_BUS_MAX];\r\n");
            this.Write("extern struct_lin_tx_msg_type ext_dyn_lin_tx_message[LIN_BUS_MAX];\r\n\r\nextern uint8_t ext_dyn_lin_bus_sleep_flag[LIN_BUS_MAX];\r\nextern uint8_t ext_dyn_lin_schedule_line_index[LIN_BUS_MAX];\r\nextern uint32_t ext_dyn_lin_schedule_timer[LIN_BUS_MAX];\r\nextern uint32_t ext_dyn_lin_auto_sleep_timer[LIN_BUS_MAX];\r\n\r\n");
            this.Write("// ================================================================================\r\n// LIN database tables\r\n// ================================================================================\r\n");
            // These sizes tie the C tables to the enum counts above, so both files must be
            // generated from the same buses, target and gateway.
            this.Write("extern volatile const struct_lin_datapoint_db_const_type lin_datapoint_db_const[LIN_DP_MAX];\r\nextern struct_lin_bus_db_type ext_lin_bus_db[LIN_BUS_MAX];\r\nextern struct_lin_frame_db_type ext_lin_frame_db[];\r\nextern volatile struct_lin_frame_sniffer_type ext_lin_sniffed_rx_frame_db[LIN_BUS_MAX];\r\nextern volatile const uint8_t*  ext_ptr_ary_lin_diag_product_id[LIN_BUS_MAX];\r\nextern volatile const struct_lin_schedule_table_db_const_type lin_schedule_table_db_const[LIN_ST_MAX];\r\nextern struct_lin_route_gateway_db_type ext_lin_route_gateway_db[1];\r\n\r\n#endif\r\n");
            if (target == HardwareTarget.RH850) { this.Write("#pragma ghs endnowarning"); }
            // All text appended to the builder is returned, not only the text from this call.
            return this.GenerationEnvironment.ToString();
        }

        /// <summary>
        /// Frames as in Generate_ext_lin_frame_db, data points as in Generat_lin_datapoint_db_const
        /// and schedule tables as in Generate_lin_schedule_table_db_const of LinDbTableC.
        /// </summary>
        private LinEnumStrings MakeEnums()
        {
            // The lists start empty, so an empty ldfs gives empty enums and every MAX entry
            // becomes 0.
            var enums = new LinEnumStrings() { LinFrames = new List<string>(), LinDataPoints = new List<string>(), LinSchedules = new List<string>() };
            // The flag is set once for all buses. It starts true on RH850, on S32K or with a
            // gateway. After that, any single bus whose own node is master turns it on for every
            // bus.
            bool isMasterBus = target == HardwareTarget.RH850 || target == HardwareTarget.S32K || gateway != null;
            foreach (Ldf ldf in ldfs)
            {
                isMasterBus |= ldf.SelfNode.master;
            }
            for (int bus = 0; bus < ldfs.Count; bus++)
            {
                // The order of Values fixes the enum order. That order must match the frame table
                // rows written for the same bus. The same collection also filters the data points
                // below.
                var frames = ldfs[bus].GetRelevantFrames(bus, target, gateway).Values;
                foreach (Frames f in frames)
                {
                    // For example, frame Seat_Status on bus 1 becomes LIN1_FRM_SEAT_STATUS.
                    enums.LinFrames.Add("LIN" + bus + "_FRM_" + f.frame_name.ToUpper());
                }
                // The per-bus marker takes a slot in the enum, so the frames of each later bus are
                // shifted by all earlier frames plus one marker per earlier bus.
                enums.LinFrames.Add("LIN" + bus + "_FRM_MAX");
                foreach (Signals sig in ldfs[bus].DSignals.Values)
                {
                    // A signal is listed once however many relevant frames carry it. Frames
                    // without a signal list are skipped, and signals in no relevant frame get no
                    // entry.
                    if (frames.Any(f => f.signals != null && f.signals.Contains(sig)))
                    {
                        enums.LinDataPoints.Add("LIN" + bus + "_DP_" + sig.signal_name.ToUpper());
                    }
                }
                // Short-circuiting means GatewayMasterBus is read only when a gateway exists.
                // Without a gateway, every bus qualifies whenever isMasterBus is true. With a
                // gateway on HCS12, a bus qualifies only if its node is master or it is the
                // gateway master bus.
                if (isMasterBus && (ldfs[bus].SelfNode.master || target == HardwareTarget.RH850 || target == HardwareTarget.S32K ||
                    gateway == null || bus == gateway.GatewayMasterBus))
                {
                    foreach (Schedule sch in ldfs[bus].GetRelevantSchedules(bus, target, gateway).Values)
                    {
                        // For example, table NormalTable on bus 0 becomes LIN0_ST_NORMALTABLE.
                        enums.LinSchedules.Add("LIN" + bus + "_ST_" + sch.schedule_table_name.ToUpper());
                    }
                }
            }
            return enums;
        }

        /// <summary>
        /// Takes the same buses, target and gateway as the LinDbTableC it goes with.
        /// </summary>
        public LinDbTableH(List<Ldf> ldfs, HardwareTarget target, Gateway gateway)
        {
            // The list reference is stored, not copied, so changes made to the list before
            // TransformText runs show up in the output.
            this.ldfs = ldfs;
            this.target = target;
            this.gateway = gateway;
        }

        /// <summary>
        /// These fields are set only by the constructor and read by both TransformText and
        /// MakeEnums.
        /// </summary>
        private List<Ldf> ldfs;
        private HardwareTarget target;
        private Gateway gateway;
    }
}
