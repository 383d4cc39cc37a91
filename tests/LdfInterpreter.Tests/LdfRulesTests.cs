using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LdfInterpreterUtil;
using LdfInterpreterUtil.Data;
using LdfInterpreterUtil.Exceptions;
using Xunit;

namespace LdfInterpreter.Tests
{
    /// <summary>
    /// The parser and the frame selection that every shell command rests on.
    /// </summary>
    public class LdfRulesTests
    {
        /// <summary>
        /// All tests alter copies of this one LDF text through Replace.
        /// </summary>
        private static readonly string Text = File.ReadAllText(Shell.Ldf);

        [Fact]
        public void ParseReadsEverySection()
        {
            // The SCI bus number is passed as text and parsed, here into 3.
            Ldf ldf = Ldf.Parse(Text, "Seat", "3");
            Assert.Equal(2.1, ldf.LinProtocolVersion);
            Assert.Equal(19200, ldf.LinSpeed);
            Assert.Equal(3, ldf.SciBusNumber);
            Assert.Equal("Seat", ldf.SelfNode.node_name);
            Assert.True(ldf.DNodes["BCM"].master);
            Assert.Equal(new[] { "BCM", "DoorLeft", "Seat" }, ldf.DNodes.Keys);

            Signals seatPos = ldf.DSignals["SeatPos"];
            Assert.Equal(new[] { "0x00", "0x80" }, seatPos.init_value);
            Assert.Equal("Seat", seatPos.published_by.node_name);
            Assert.Equal("BCM", seatPos.subscribed_by.Single().node_name);
            Assert.Equal("Position_Encoding", seatPos.encoding.signal_encoding_type_name);

            Frames cmd = ldf.DFrames["BCM_Cmd"];
            // Frame ids and node ids are kept as the text written in the LDF, not as numbers.
            Assert.Equal("16", cmd.frame_id);
            // Offsets are keyed by the Signals object, not by its name.
            Assert.Equal("8", cmd.signals_offset[ldf.DSignals["VehicleSpeed"]]);
            Assert.Equal(new[] { "DoorLeft", "Seat" }, cmd.subscribed_by.Select(n => n.node_name));
            Assert.True(ldf.DFrames[Frames.cDiagMasterRequest].diagFrame);
            Assert.Equal("BCM", ldf.DFrames[Frames.cDiagMasterRequest].published_by.node_name);

            Nodes seat = ldf.DNodes["Seat"];
            Assert.Equal(new[] { "0x1E", "0x2345", "0x05", "0x02" }, new[] { seat.supplier_id, seat.function_id, seat.variant, seat.configured_NAD });
            Assert.Same(ldf.DSignals["SeatError"], seat.response_error);

            var position = ldf.DSignalEncodingTypes["Position_Encoding"].lSignalEncodingTypesSub;
            Assert.Equal(EncodingTypes.physical_value, position[0].encodingType);
            Assert.Equal("0.5", position[0].scale);
            Assert.Equal("\"unknown\"", position[1].text_info);

            // Item1 of a schedule line is the frame name and Item2 the delay text without its
            // unit.
            Assert.Equal(new[] { Frames.cDiagMasterRequest, Frames.cDiagSlaveResponse }, ldf.DSchedule["DiagTable"].lScheduleLine.Select(l => l.Item1));
            Assert.Equal("10", ldf.DSchedule["NormalTable"].lScheduleLine[0].Item2);
        }

        [Fact]
        public void ParseTakesEachNameOfAListOnItsOwn()
        {
            // BCM_Cmd carries only LightSwitch, which both slaves subscribe to; a diagnostic signal
            // follows a plain one in a representation; a scheduled frame's name holds "ms".
            string text = Text.Replace("    WindowCmd, 2;\n    VehicleSpeed, 8;\n", "")
                              .Replace("Speed_Encoding: VehicleSpeed;", "Speed_Encoding: VehicleSpeed, MasterReqB0;")
                              .Replace("DoorLeft_Status", "DoorLeft_Alarms");
            Ldf ldf = Ldf.Parse(text, "Seat", "1");
            Assert.Equal(new[] { "DoorLeft", "Seat" }, ldf.DFrames["BCM_Cmd"].subscribed_by.Select(n => n.node_name));
            Assert.Equal("Speed_Encoding", ldf.DSignals["VehicleSpeed"].encoding.signal_encoding_type_name);
            Assert.Equal("DoorLeft_Alarms", ldf.DSchedule["NormalTable"].lScheduleLine[1].Item1);
        }

        /// <summary>
        /// A slave's own published frames come first, followed by the frames it subscribes to. A
        /// master, no self node, or an RH850 target lists every frame in LDF order.
        /// </summary>
        [Theory]
        [InlineData("BCM", HardwareTarget.HCS12, "BCM_Cmd DoorLeft_Status Seat_Status Diag_Slave_Response Diag_Master_Request")]
        [InlineData("DoorLeft", HardwareTarget.HCS12, "DoorLeft_Status BCM_Cmd Diag_Slave_Response Diag_Master_Request")]
        [InlineData("DoorLeft", HardwareTarget.RH850, "BCM_Cmd DoorLeft_Status Seat_Status Diag_Slave_Response Diag_Master_Request")]
        [InlineData(null, HardwareTarget.HCS12, "BCM_Cmd DoorLeft_Status Seat_Status Diag_Slave_Response Diag_Master_Request")]
        public void RelevantFramesOfAMasterAndASlave(string node, HardwareTarget target, string frames)
        {
            Ldf ldf = Ldf.Parse(Text, node, "1");
            Assert.Equal(frames, string.Join(" ", ldf.GetRelevantFrames(0, target, null).Keys));
        }

        [Fact]
        public void ASlavesSchedulesHoldOnlyItsFrames()
        {
            // DoorLeft's frame, renamed to a part of the name of Seat's frame, is no frame of Seat's.
            Ldf ldf = Ldf.Parse(Text.Replace("DoorLeft_Status", "Seat_Stat"), "Seat", "1");
            Assert.Equal(new[] { "DiagTable" }, ldf.GetRelevantSchedules(0, HardwareTarget.HCS12, null).Keys);
        }

        [Fact]
        public void DbTablesReadIdsInEveryNotation()
        {
            // AssignFrameId makes the master request configurable; the variant is written "0X05".
            var interpreter = new LdfInterpreterUtil.LdfInterpreter();
            interpreter.ParseAndAddLDF(Text.Replace("MasterReq delay 10 ms;", "AssignFrameId { Seat, Seat_Status } delay 10 ms;").Replace("0x2345, 0x05", "0x2345, 0X05"), "Seat", "1");
            string c = interpreter.GenerateLinDbFiles(HardwareTarget.HCS12).linDbTablesC;
            // With AssignFrameId the master request address becomes a variable starting at the LIN
            // diagnostic ID 0x3C.
            Assert.Contains("uint8_t var_frm_addr_lin0_diag_master_request = 0x3C;", c);
            Assert.Contains("\t0x05   // VariantID", c);
        }

        [Fact]
        public void SetGatewayLimitsBothGatewayBusesToTheFramesOfItsSlaves()
        {
            var interpreter = new LdfInterpreterUtil.LdfInterpreter();
            interpreter.ParseAndAddLDF(Text, "Seat", "1");
            interpreter.ParseAndAddLDF(Text, "BCM", "2");
            // Bus numbers here are the SCI numbers given to ParseAndAddLDF.
            Assert.True(interpreter.SetGateway(1, 2, new List<string> { "Seat" }));
            var enums = interpreter.GenerateEnumStrings(HardwareTarget.HCS12);
            // Both buses carry the slave Seat's frames in the same order, so DoorLeft_Status is
            // dropped from both.
            Assert.Equal("LIN0_FRM_SEAT_STATUS LIN0_FRM_BCM_CMD LIN0_FRM_DIAG_SLAVE_RESPONSE LIN0_FRM_DIAG_MASTER_REQUEST LIN0_FRM_MAX "
                       + "LIN1_FRM_SEAT_STATUS LIN1_FRM_BCM_CMD LIN1_FRM_DIAG_SLAVE_RESPONSE LIN1_FRM_DIAG_MASTER_REQUEST LIN1_FRM_MAX",
                         string.Join(" ", enums.LinFrames));
            // A slave name must be a node of the slave bus's LDF, and bus 4 does not exist.
            interpreter.ParseAndAddLDF(Text.Replace("Seat", "Chair"), "BCM", "3");
            Assert.True(interpreter.SetGateway(1, 3, new List<string> { "Chair" }));
            // Seat is no node of the LDF on SCI 3, so the lookup throws instead of returning
            // false.
            Assert.Throws<KeyNotFoundException>(() => interpreter.SetGateway(1, 3, new List<string> { "Seat" }));
            Assert.Throws<NoParsedDataException>(() => interpreter.SetGateway(1, 4, new List<string> { "Seat" }));
        }

        [Fact]
        public void GeneratorsNeedAParsedLdf()
        {
            var interpreter = new LdfInterpreterUtil.LdfInterpreter();
            // Generators throw before any LDF is parsed. Empty text throws rather than returning
            // false.
            Assert.Throws<NoParsedDataException>(() => interpreter.GenerateCanSymFile());
            Assert.Throws<NoParsedDataException>(() => interpreter.GenerateLinDbFiles(HardwareTarget.HCS12));
            Assert.Throws<ArgumentNullException>(() => interpreter.ParseAndAddLDF("", "BCM", "1"));
            // An unknown target name gives null, not an exception.
            Assert.Null(interpreter.GenerateLinDbFiles("NOSUCH"));
            // A path ending in .ldf is read.
            Assert.True(interpreter.ParseAndAddLDF(Shell.Ldf, "BCM", "1"));
            Assert.Equal("BCM", interpreter.GenerateNodesList()[0].node_name);
        }

        /// <summary>
        /// Each case breaks one section, and the exception names it. Removing a closing brace
        /// blames the section it leaves open.
        /// </summary>
        [Theory]
        [InlineData("LIN_protocol_version = \"2.1\";", "LIN_protocol_version = \"x\";", "Header")]
        [InlineData("Slaves: DoorLeft, Seat;", "Slaves: DoorLeft, Seat, Seat;", "Nodes")]
        [InlineData("SeatError: 1, 0, Seat, BCM;", "SeatError: 1, 0, Seat, Nobody;", "Signals")]
        [InlineData("SeatError, 16;", "SeatError, 16;\n    SeatError, 17;", "Frames")]
        [InlineData("response_error = SeatError;", "response_error = Nothing;", "Node_attributes")]
        [InlineData("Seat_Status delay 10 ms;", "Seat_Status delay 10;", "Schedule_tables")]
        [InlineData("physical_value, 0, 250, 1, 0, \"km/h\";", "physical_value, 0, 250;", "Signal_encoding_types")]
        [InlineData("Speed_Encoding: VehicleSpeed;", "Speed_Encoding: NoSignal;", "Signal_representation")]
        [InlineData("\n}\n\nDiagnostic_frames", "\n\nDiagnostic_frames", "Frames")]
        public void ABrokenSectionIsNamedInTheFormatException(string good, string bad, string section)
        {
            Assert.Contains(good, Text);
            var e = Assert.Throws<LDFFormatException>(() => Ldf.Parse(Text.Replace(good, bad), "BCM", "1"));
            // The message is compared character for character.
            Assert.Equal("Bad Format in the \"" + section + "\" Section - LDF file is not correctly formated", e.Message);
        }
    }
}
