/*
 * Builds the text of a C source file named lin_db_tables.c from a list of parsed LDF descriptions,
 * a hardware target and an optional gateway. TransformText appends fixed C text through Write and,
 * between those blocks, calls the helper methods, each of which returns a list of lines for one
 * table or group of definitions. Most helpers gather one list per column with a header entry
 * first, pad every column with FormatStringLength and then join the columns row by row. The
 * position of each LDF in ldfs serves as the bus number in every emitted name, so names made in
 * one helper must match names referenced by another. The order of the calls in TransformText sets
 * the order of definitions in the output.
 */
#pragma warning disable 1591

namespace LdfInterpreterUtil.T4
{
    using System;
    using System.Collections.Generic;
    using LdfInterpreterUtil.Data;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    internal class LinDbTableC : LinDbTableCBase
    {
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            // Begins the C file's header comment; the date and version inserted next make the
            // output differ between runs even for identical LDF input.
            this.Write("/*----------------------------------------------------------------------------*/\r\n/** \r\n* \\file         lin_db_tables.c\r\n* \\brief        LIN database dictionary\r\n* \\details      Is generated from the ldf.\r\n* \\date         ");
            
            #line 14 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            // The build date is formatted as yyyyMMdd, for example 20240131, and is taken from the
            // local clock at generation time.
            this.Write(this.ToStringHelper.ToStringWithCulture( DateTime.Now.ToString("yyyyMMdd") ));
            
            #line default
            #line hidden
            this.Write("\r\n* \\author       LDF Interpreter V");
            
            #line 15 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            // Stamps the emitted header with the version of the running assembly, so files
            // produced by different tool builds can be told apart.
            this.Write(this.ToStringHelper.ToStringWithCulture(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            
            #line default
            #line hidden
            this.Write("\r\n*\r\n*/\r\n/*----------------------------------------------------------------------------*/\r\n");
            
            #line 18 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 if(target == HardwareTarget.RH850){ 
            
            #line default
            #line hidden
            this.Write("#pragma ghs nowarning 1981");
            
            #line 19 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 } 
            
            #line default
            #line hidden
            // Fixed block of global state definitions whose sizes come from macros such as
            // LIN_BUS_MAX and LIN_ENUM_FRM_MAX, which the emitted C file expects to find through
            // lin_db_tables.h; none of it depends on the LDF data.
            this.Write("\r\n#include \"lin_db_tables.h\"\r\n\r\n// --------------------------------------------------------------------------------\r\n// add timeout flags to LIN DB Tables\r\n// --------------------------------------------------------------------------------\r\n#ifndef CONVERT_BIT_TO_BYTE_SIZE\r\n#define CONVERT_BIT_TO_BYTE_SIZE(bit_size)     (1)\r\n#endif\r\n\r\nuint8_t ext_dyn_lin_bux_max = LIN_BUS_MAX;\r\nuint16_t ext_dyn_frame_counter_max = LIN_ENUM_FRM_MAX;\r\nuint16_t ext_dyn_dp_counter_max = LIN_DP_MAX;\r\n\r\nuint8_t ext_dyn_lin_msg_queue_size = LIN_MSG_QUEUE_SIZE;\r\nuint8_t ext_dyn_lin_header_queue_size = LIN_HEADER_QUEUE_SIZE;\r\n\r\n// ================================================================================\r\n// extern variables\r\n// usable for customer no dyn in the name space\r\n// ================================================================================\r\nuint8_t ext_lin_response_error_flag[LIN_BUS_MAX] = {FALSE};    // reporting to the network, slave state\r\nuint8_t ext_lin_tx_frame_index[LIN_BUS_MAX];\r\nuint8_t ext_ary_lin_test_frame_flag[LIN_ENUM_FRM_MAX];\r\nuint8_t ext_ary_lin_timeout_flags[CONVERT_BIT_TO_BYTE_SIZE(LIN_ENUM_FRM_MAX)] = {0};\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN diagnose\r\n// --------------------------------------------------------------------------------\r\nuint8_t ext_current_slave_state[LIN_BUS_MAX] = {SLAVE_STATE_IDLE};\r\nuint8_t ext_pending_slave_response[LIN_BUS_MAX] = {SLAVE_RESP_NO_RESPONSE};\r\n\r\n\r\n// ================================================================================\r\n// extern variables\r\n// ================================================================================\r\nuint8_t ext_dyn_lin_route_gw_max = LIN_GW_DB_MAX;\r\n\r\nuint8_t ext_dyn_lin_rx_len[LIN_BUS_MAX];     // LIN message expected length\r\nuint8_t ext_dyn_rx_lin_cnt[LIN_BUS_MAX];     // LIN message received byte counter\r\n\r\nuint8_t ext_dyn_lin_tx_state[LIN_BUS_MAX] = {LIN_TX_IDLE};\r\nuint8_t ext_dyn_lin_rx_state[LIN_BUS_MAX] = {LIN_RX_IDLE};\r\n\r\nuint8_t ext_dyn_lin_rx_timeout[LIN_BUS_MAX] = {1};\r\nuint8_t ext_dyn_lin_tx_frame_data_counter[LIN_BUS_MAX] = {0};\r\nuint8_t ext_dyn_rx_lin_frame_index[LIN_BUS_MAX];\r\nuint8_t ext_dyn_rx_lin_diag_response[LIN_BUS_MAX] = {FALSE};\r\nuint8_t ext_dyn_tx_data_counter[LIN_BUS_MAX] = {0};\r\n\r\nstruct_lin_rx_msg_type ext_dyn_lin_rx_message[LIN_BUS_MAX];\r\n\r\nuint8_t ext_dyn_ary_lin_frame_req_rx_flag[LIN_ENUM_FRM_MAX] = {0};\r\n\r\nuint8_t *ext_dyn_mgl_lin_tx_data_ptr[LIN_BUS_MAX];\r\n\r\nuint16_t ext_dyn_crc_sum[LIN_BUS_MAX];\r\n\r\nuint32_t ext_dyn_lin_timer_rx_timeout[LIN_BUS_MAX];\r\n\r\n\r\n\r\n// ================================================================================\r\n// LIN receive message queue's\r\n// ================================================================================\r\nstruct_lin_rx_msg_type ");
            
            #line 76 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            // The WELRONIA_FAR qualifier, with its trailing space, is added only for the HCS12 target;
            // other targets get nothing.
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_msg_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];\r\n\r\nuint8_t ");
            
            #line 77 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_msg_queue_read[LIN_BUS_MAX] = {0};\r\nuint8_t ");
            
            #line 78 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_msg_queue_write[LIN_BUS_MAX] = {0};\r\n\r\n// Header Rx queue\r\nuint8_t ");
            
            #line 80 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_header_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];\r\n\r\nuint8_t ");
            
            #line 81 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_header_queue_read[LIN_BUS_MAX] = {0};\r\nuint8_t ");
            
            #line 82 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture( (target == HardwareTarget.HCS12) ? "WELRONIA_FAR " : "" ));
            
            #line default
            #line hidden
            this.Write("ext_dyn_lin_rx_header_queue_write[LIN_BUS_MAX] = {0};\r\n\r\n// ================================================================================\r\n// LIN transmit message queue\'s\r\n// ================================================================================\r\nstruct_lin_tx_msg_type ext_dyn_lin_tx_message[LIN_BUS_MAX];\r\n\r\n\r\n\r\n// ================================================================================\r\n// Schedule table\r\n// ================================================================================\r\nuint8_t ext_dyn_lin_bus_sleep_flag[LIN_BUS_MAX] = {TRUE};\r\nuint8_t ext_dyn_lin_schedule_line_index[LIN_BUS_MAX] = {0};\r\n\r\nuint32_t ext_dyn_lin_schedule_timer[LIN_BUS_MAX];\r\nuint32_t ext_dyn_lin_auto_sleep_timer[LIN_BUS_MAX];\r\n\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN frame data field\r\n// --------------------------------------------------------------------------------\r\n");
            
            #line 104 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Emits the per-frame data buffers first, because the frame table written further down takes the
// address of each buffer by name.
foreach (string s in GeneratLinFrameDataField())
{
    
            
            #line default
            #line hidden
            
            #line 107 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 108 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN signal initial data field\r\n// --------------------------------------------------------------------------------\r\n");
            
            #line 113 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Emits the signal initial values; the datapoint table written next points at these definitions,
// so they have to appear before it.
foreach (string s in GeneratLinFrameInitDataField())
{
    
            
            #line default
            #line hidden
            
            #line 116 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 117 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            // Opens the datapoint array; the rows come from Generat_lin_datapoint_db_const and the
            // closing brace is written right after the loop.
            this.Write("\r\n\r\nvolatile const struct_lin_datapoint_db_const_type lin_datapoint_db_const[LIN_DP_MAX] = \r\n{ // Array lin_....  with the dp of one LIN interface\r\n");
            
            #line 120 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

foreach (string s in Generat_lin_datapoint_db_const())
{
    
            
            #line default
            #line hidden
            
            #line 123 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 124 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("};\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN bus database description\r\n// --------------------------------------------------------------------------------\r\n// LIN-Node-Mode --> LIN_MASTER, LIN_SLAVE, LIN_SNIFFER --> enum_lin_mode_types\r\n// --------------------------------------------------------------------------------\r\nstruct_lin_bus_db_type ext_lin_bus_db[LIN_BUS_MAX] =\r\n{\r\n");
            
            #line 129 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Rows of the bus table, one per LDF, come from Generat_ext_lin_bus_db inside the braces written
// around this loop.
foreach (string s in Generat_ext_lin_bus_db())
{
    
            
            #line default
            #line hidden
            
            #line 132 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 133 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("};\r\n\r\n\r\n");
            
            #line 136 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Configurable frame address variables are placed before the frame table; the helper returns an
// empty list when no bus has configurable frames.
foreach (string s in GeneratConfigurableFrames())
{
    
            
            #line default
            #line hidden
            
            #line 139 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 140 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("\r\n// --------------------------------------------------------------------------------\r\n// LIN frame table declaration\r\n// --------------------------------------------------------------------------------\r\n// note: - the order in the frame array (ext_lin_frame_db)\r\n//         must be the same as in the enum (enum_lin_frames)\r\n//       - the column \"Enhanced-CRC\" is the type of the protected LIN identifier,\r\n//         LIN 1.x it is classic (FALSE) and LIN 2.x enhanced (TRUE)\r\n//       - max frames buffer size (maximum with all diagnostic frames) \"user_code.h\"\r\n// --------------------------------------------------------------------------------\r\nstruct_lin_frame_db_type ext_lin_frame_db[] =\r\n{\r\n");
            
            #line 148 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Frame table rows are emitted in the order GetRelevantFrames yields them per bus, followed by one
// terminating row per bus; the emitted note above the table requires this order to match the frame
// enum.
foreach (string s in Generate_ext_lin_frame_db())
{
    
            
            #line default
            #line hidden
            
            #line 151 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 152 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("};\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN frame sniffer database declaration\r\n// --------------------------------------------------------------------------------\r\n// needed for receive of known and unknown frames\r\n// --------------------------------------------------------------------------------\r\nvolatile struct_lin_frame_sniffer_type ext_lin_sniffed_rx_frame_db[LIN_BUS_MAX] = {0};\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN Product Identification\r\n// --------------------------------------------------------------------------------\r\n");
            
            #line 162 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Writes one five-byte product identification array per bus, named with the bus index and the
// lowercased self-node name.
for(int l = 0; l < ldfs.Count; l++)
{
    // Stays 0 when the LDF gives no function id, so the function id bytes are emitted as 0x00.
    Int16 prodID = 0;
    if (ldfs[l].SelfNode.function_id != null)
    {
        // Strips leading zeros and then an x or X, so "0x1E36" becomes "1E36" and is parsed as
        // hexadecimal; Int16 with HexNumber accepts at most four hex digits, so "8000" parses to
        // -32768 while its low and high bytes still come out as 0x00 and 0x80.
        prodID = Int16.Parse(ldfs[l].SelfNode.function_id.TrimStart('0').TrimStart('x', 'X'), System.Globalization.NumberStyles.HexNumber);
    }
    // Splits the 16-bit id into bytes; for 0x1E36 the low byte is 0x36 and the high byte is 0x1E,
    // which are written LSB first below.
    Byte prodIdLow = (Byte)(prodID & 0xFF);
    Byte prodIdHigh = (Byte)((prodID >> 8) & 0xFF);

    // Handled like the function id: 0 when missing, otherwise parsed from hex after stripping the
    // 0x prefix, then split into low and high bytes.
    Int16 supplierId = 0;
    if (ldfs[l].SelfNode.supplier_id != null)
    {
        supplierId = Int16.Parse(ldfs[l].SelfNode.supplier_id.TrimStart('0').TrimStart('x', 'X'), System.Globalization.NumberStyles.HexNumber);
    }
    Byte supplierIdLow = (Byte)(supplierId & 0xFF);
    Byte supplierIdHigh = (Byte)((supplierId >> 8) & 0xFF);
    
            
            #line default
            #line hidden
            
            #line 179 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
  // The array name built here and completed below must equal the one referenced by the pointer
  // table further down, which rebuilds it from the same bus index and node name.
  this.Write("const uint8_t lin_diag_product_id_lin");
            
            #line default
            #line hidden
            
            #line 179 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 this.Write(this.ToStringHelper.ToStringWithCulture(l.ToString()));
            
            #line default
            #line hidden
            
            #line 179 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
                    this.Write("_");
            
            #line default
            #line hidden
            
            #line 179 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
                       this.Write(this.ToStringHelper.ToStringWithCulture(ldfs[l].SelfNode.node_name.ToLower()));
            
            #line default
            #line hidden
            // The initializer order is supplier id LSB, supplier id MSB, function id LSB, function
            // id MSB and then the variant byte, five bytes to match the declared size.
            this.Write("[5] =\r\n{\r\n\t0x");
            
            #line 181 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
// X2 formatting gives two uppercase hex digits, so a byte value of 10 is written as 0A.
this.Write(this.ToStringHelper.ToStringWithCulture(supplierIdLow.ToString("X2")));
            
            #line default
            #line hidden
            this.Write(",  // SupplierID LSB\r\n\t0x");
            
            #line 182 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(supplierIdHigh.ToString("X2")));
            
            #line default
            #line hidden
            this.Write(",  // SupplierID MSB\r\n\t0x");
            
            #line 183 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prodIdLow.ToString("X2")));
            
            #line default
            #line hidden
            this.Write(",  // FunctionID LSB\r\n\t0x");
            
            #line 184 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(prodIdHigh.ToString("X2")));
            
            #line default
            #line hidden
            this.Write(",  // FunctionID MSB\r\n\t");
            
            #line 185 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

   // variant IDs can be Hex or Decimal format
   if (ldfs[l].SelfNode.variant != null)
   {
     // Int32 holds the parsed value, but both branches parse as Int16, so the variant text must
     // fit in 16 bits.
     Int32 variant;
     // A variant containing an x is treated as hexadecimal, for example "0x1A" gives 26; anything
     // else is read as a decimal number.
     if(ldfs[l].SelfNode.variant.ToLowerInvariant().Contains("x"))
     {
      variant = Int16.Parse(ldfs[l].SelfNode.variant.TrimStart('0').TrimStart('x', 'X'), System.Globalization.NumberStyles.HexNumber);
     }
     else
     {
      // Decimal path; "300" gives 300 here.
      variant = Convert.ToInt16(ldfs[l].SelfNode.variant);
     }
     // Only the low byte of the variant is kept, so 300 becomes 44 and is written as 0x2C.
     Byte variantId = (Byte)(variant & 0xFF );
     
            
            #line default
            #line hidden
            this.Write("0x");
            
            #line 200 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(variantId.ToString("X2")));
            
            #line default
            #line hidden
            this.Write("   // VariantID\r\n");
            
            #line 201 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

   }
   else
   {
   
            
            #line default
            #line hidden
            // With no variant in the LDF the fifth byte is written as 0x00, keeping the array at
            // five entries.
            this.Write("0x00\r\n");
            
            #line 206 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

   }
   
            
            #line default
            #line hidden
            this.Write("};\r\n");
            
            #line 208 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            
            #line 209 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 List<string> lines = new List<string>(); List<string> table = new List<string>(); 
            this.Write("\r\n// --------------------------------------------------------------------------------\r\n// LIN diagnose product id database declaration as pointer array\r\n// --------------------------------------------------------------------------------\r\n// one product id for each LIN bus\r\n// --------------------------------------------------------------------------------\r\nvolatile const uint8_t*  ext_ptr_ary_lin_diag_product_id[LIN_BUS_MAX] =\r\n{\r\n");
            
            #line 215 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Index 0 of table holds the column caption; entries from index 1 on are the pointer rows, one per
// bus.
table.Add("pointer to LIN product ID table");
for(int l = 0; l < ldfs.Count; l++)
{
    // Rebuilds the array names written above from the same bus index and lowercased node name, so
    // the pointer table lines up with the per-bus product id arrays.
    table.Add("&lin_diag_product_id_lin" + l.ToString() + "_" + ldfs[l].SelfNode.node_name.ToLower()+ "[0],");
}

// Padding to a common width makes the caption and every pointer row the same length, which the
// dashed rule lines below rely on.
table = FormatStringLength(table);
    
            
            #line default
            #line hidden
            this.Write("//--");
            
            #line 222 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
// The dash run is as long as the padded caption, so the rule above and below the caption matches
// the column width.
this.Write(this.ToStringHelper.ToStringWithCulture("-".PadRight(table[0].Length, '-')));
            
            #line default
            #line hidden
            this.Write("--\r\n//  ");
            
            #line 223 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(table[0]));
            
            #line default
            #line hidden
            this.Write("\r\n//--");
            
            #line 224 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture("-".PadRight(table[0].Length, '-')));
            
            #line default
            #line hidden
            this.Write("--\r\n");
            
            #line 225 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 // Starts at 1 to skip the caption row, writing one tab-indented pointer entry per bus.
 for(int i = 1; i < table.Count; i++){ 
            
            #line default
            #line hidden
            this.Write("\t");
            
            #line 226 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(table[i]));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 227 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 } 
            
            #line default
            #line hidden
            this.Write("};\r\n\r\n// --------------------------------------------------------------------------------\r\n// LIN Schedule tables from LDF\r\n// --------------------------------------------------------------------------------\r\n");
            
            #line 231 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// Schedule line arrays are written before the schedule table database because that table refers to
// each array by name.
foreach (var s in Generate_struct_lin_schedule_line())
{
    
            
            #line default
            #line hidden
            
            #line 234 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 235 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            this.Write("\r\n\r\n\r\n");
            
            #line 243 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

// The schedule table database comes last among the tables; it references the schedule line arrays
// emitted just above.
foreach (var s in Generate_lin_schedule_table_db_const())
{
    
            
            #line default
            #line hidden
            
            #line 246 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(s));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 247 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

}


            
            #line default
            #line hidden
            // The gateway table is always declared with one element; the initializer with the
            // master and slave bus numbers is added only when a gateway was supplied, otherwise a
            // bare declaration ends at the semicolon.
            this.Write("\r\n/// LIN route gateway\r\nstruct_lin_route_gateway_db_type ext_lin_route_gateway_db[1]");
            
            #line 250 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
if (gateway != null){ 
            
            #line default
            #line hidden
            this.Write(" =\r\n{\r\n   { LIN_BUS_");
            
            #line 252 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
// GatewayMasterBus and GatewaySlaveBus are written as suffixes of LIN_BUS_ names, so they must be
// the same bus indexes used elsewhere in this output.
this.Write(this.ToStringHelper.ToStringWithCulture(gateway.GatewayMasterBus));
            
            #line default
            #line hidden
            this.Write(", LIN_BUS_");
            
            #line 252 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
this.Write(this.ToStringHelper.ToStringWithCulture(gateway.GatewaySlaveBus));
            
            #line default
            #line hidden
            this.Write(" },\r\n}");
            
            #line 253 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 } 
            
            #line default
            #line hidden
            this.Write(";\r\n\r\n");
            
            #line 255 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 // Closes the warning suppression opened at the top for RH850 under the same condition.
 if(target == HardwareTarget.RH850){ 
            
            #line default
            #line hidden
            this.Write("#pragma ghs endnowarning");
            
            #line 256 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 } 
            
            #line default
            #line hidden
            // Returns all text accumulated by the Write calls made above as a single string.
            return this.GenerationEnvironment.ToString();
        }
    
    #line default
    #line hidden
    #line 260 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"
 /// <summary>
 /// Stores the inputs used by every helper; the list position of each LDF becomes its bus number,
 /// and a null gateway selects the non-gateway rules in GetLinX and in the schedule and bus tables.
 /// </summary>
 public LinDbTableC(List<Ldf> ldfs, HardwareTarget target, Gateway gateway) 
{
	this.ldfs = ldfs;
	this.target = target;
	this.gateway = gateway;
}

/// <summary>
/// Indexed by bus number throughout; every helper loops from 0 to ldfs.Count, and names such as
/// LIN0_FRM_MAX rely on this index.
/// </summary>
private List<Ldf> ldfs;
#line hidden

#line 265 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

private HardwareTarget target;
/// <summary>
/// Null means no gateway; otherwise its master and slave bus numbers decide directions, gateway
/// flags and schedule filtering.
/// </summary>
private Gateway gateway;


#line default
#line hidden

#line 268 "C:\Users\developer\Desktop\LIN 保養軟體\LinDbTableC.tt"

     /// <summary>
     /// Returns "T" or "R", which Generate_ext_lin_frame_db wraps as LIN_TX or LIN_RX. The
     /// diagnostic master request is T when the self node is master and R otherwise, and the slave
     /// response is the reverse; this holds both with and without a gateway. For other frames, the
     /// gateway case decides by bus and publisher, while the non-gateway case asks whether the self
     /// node publishes the frame.
     /// </summary>
     internal string GetLinX(Frames frame, Ldf ldf, int bus)
{
  // With a gateway, ordinary frames are decided by whether a master publishes them and by which
  // bus is the gateway master bus, not by the self node.
  if (gateway != null)
  {
    if (frame.frame_name == Frames.cDiagMasterRequest)
    {
	   if(ldf.SelfNode.master)
	   {
	    return "T";
	   }
	   else
	   {
	     return "R";
	   }
	}
	else if (frame.frame_name == Frames.cDiagSlaveResponse)
	{
	  if(ldf.SelfNode.master)
	  {
	    return "R";
	  }
	  else
	  {
	    return "T";
	  }
	}
 	//This is the gateway, always R in to, T in return 
	else if (bus == gateway.GatewayMasterBus)
	{
      // On the gateway master bus, frames published by a master node are sent (T) and all others
      // are received (R).
      if(frame.published_by.master)
	  {
	    return "T";
	  }
	  else
	  {
	    return "R";
	  }
	}  	
    else
	{ 
	  //On the slave side: R
      if(frame.published_by.master)
	  {
	    // On any other bus the direction is the reverse of the master bus: frames published by a
	    // master are received, others are sent.
	    return "R";
	  }
	  else
	  {
	    return "T";
	  }
	}
  }
  else
  {
    // Without a gateway, the two diagnostic frames follow the same master-dependent rule as above.
    if (frame.frame_name == Frames.cDiagMasterRequest)
    {
	   if(ldf.SelfNode.master)
	   {
	    return "T";
	   }
	   else
	   {
	     return "R";
	   }
	}
	else if (frame.frame_name == Frames.cDiagSlaveResponse)
	{
	  if(ldf.SelfNode.master)
	  {
	    return "R";
	  }
	  else
	  {
	    return "T";
	  }
	}
  	else if (frame.published_by == ldf.SelfNode)
	{
	  // Other frames are sent only when their publisher is the LDF's self node, compared with the
	  // == operator; every other frame is received.
	  return "T";
	}
    else
	{
	  return "R";
	}
  }
}


/// <summary>
/// Returns a new list in which every string is right-padded with spaces to the length of the
/// longest one, so ["ab", "abcd"] becomes ["ab  ", "abcd"]; the input list is not modified and an
/// empty list gives an empty list. Callers pad each column separately and then join columns with
/// fixed separators to get aligned tables.
/// </summary>
static private List<string> FormatStringLength(List<string> table)
{
  // Stays 0 when the table is empty, so no padding is applied.
  int column_width = 0;
  List<string> return_table = new List<string>();
  foreach(string s in table)
  {
    column_width = Math.Max(column_width, s.Length);
  }
  
  foreach(string s in table)
  {
    return_table.Add(s.PadRight(column_width));
  }
  
  return return_table;
}

/// <summary>
/// Produces the rows of the bus table, one per LDF, preceded by a caption block. Each column is a
/// separate list whose index 0 is the caption and whose index i holds the value for bus i - 1, so
/// all lists must receive exactly one entry per bus to keep rows aligned.
/// </summary>
List<string> Generat_ext_lin_bus_db()
{
   List<string> lines = new List<string>();
   List<string> BusNbr = new List<string>();
   List<string> BusActive = new List<string>();
   List<string> BusBaud = new List<string>();
   List<string> NodeMode = new List<string>();
   List<string> start_index = new List<string>();
   List<string> max_frm = new List<string>();
   List<string> routerenable = new List<string>();
   List<string> isgateway = new List<string>();

   BusNbr.Add("LIN-HW-Module");
   BusActive.Add("HW-Module-Active");
   BusBaud.Add("LIN-Baudrate");
   NodeMode.Add("LIN-Node-Mode");
   start_index.Add("LIN-Frame-Start-Index");
   max_frm.Add("Max-LIN-Frame-Counts");
   isgateway.Add("Is-LIN-Gateway-Input");
   routerenable.Add("LIN-Route-Enable");

  
   // For each bus the columns get the hardware module number, TRUE for active, the baud rate, the
   // node mode, the first frame index, the frame count macro, and the gateway and route flags.
   for(int l = 0; l < ldfs.Count; l++)
   {
       BusNbr.Add(ldfs[l].SciBusNumber.ToString() + ",");
       BusActive.Add("TRUE,");
       BusBaud.Add(ldfs[l].LinSpeed.ToString() + ",");
       if(ldfs[l].SelfNode.master) NodeMode.Add("LIN_MASTER,"); else NodeMode.Add("LIN_SLAVE,");
       // Bus 0 starts at frame index 0; bus l starts after the previous bus's last frame, so bus 2
       // gets "(LIN1_FRM_MAX + 1),".
       if(l == 0) start_index.Add("0,"); else start_index.Add("(LIN" + (l - 1).ToString() + "_FRM_MAX + 1),");
       max_frm.Add("LIN" + l.ToString() + "_FRM_MAX,");
	   // Both gateway columns are TRUE only for the gateway's master and slave buses, and FALSE
	   // for every bus when there is no gateway.
	   if(gateway != null && (gateway.GatewayMasterBus == l || gateway.GatewaySlaveBus == l))
	   {
         isgateway.Add("TRUE,");
		 routerenable.Add("TRUE,");
	   }
	   else
	   {
         isgateway.Add("FALSE,");
		 routerenable.Add("FALSE,");
	   }
       
       // Padding runs inside the loop after each bus, so the widths are final once the last bus
       // has been added; with no LDFs, only the captions exist and are left unpadded.
       BusNbr = FormatStringLength(BusNbr);
       BusActive = FormatStringLength(BusActive);
       BusBaud = FormatStringLength(BusBaud);
       NodeMode = FormatStringLength(NodeMode);
       start_index = FormatStringLength(start_index);
       max_frm = FormatStringLength(max_frm);
       isgateway = FormatStringLength(isgateway);
       routerenable =FormatStringLength(routerenable);           
   }


   // form the table in code ( the rows must have the same column

lines.Add("//----" + "-".PadRight(BusNbr[0].Length, '-') + "--" + "-".PadRight(BusActive[0].Length, '-') + "--" + "-".PadRight(BusBaud[0].Length, '-') + "--" + "-".PadRight(NodeMode[0].Length, '-') + "--" + "-".PadRight(start_index[0].Length, '-') + "--" + "-".PadRight(max_frm[0].Length, '-') + "--" + "-".PadRight(isgateway[0].Length, '-') + "--" + "-".PadRight(routerenable[0].Length, '-'));

   // The caption row uses index 0 of every column, padded to the same widths as the data rows that
   // follow.
   lines.Add("//    " + BusNbr[0] + "  " + BusActive[0] + "  " + BusBaud[0] + "  " + NodeMode[0] + "  " +  start_index[0] + "  " + max_frm[0] + "  " + isgateway[0] + "  "+ routerenable[0]);

// The rule lines are built from the caption widths, which after padding equal the widest entry of
// each column.
lines.Add("//----" + "-".PadRight(BusNbr[0].Length, '-') + "--" + "-".PadRight(BusActive[0].Length, '-') + "--" + "-".PadRight(BusBaud[0].Length, '-') + "--" + "-".PadRight(NodeMode[0].Length, '-') + "--" + "-".PadRight(start_index[0].Length, '-') + "--"+ "-".PadRight(max_frm[0].Length, '-') + "--" + "-".PadRight(isgateway[0].Length, '-') + "--" + "-".PadRight(routerenable[0].Length, '-'));

   // Starts at 1 to skip the captions; each row is written as a brace-enclosed initializer, and
   // the values already carry their trailing commas.
   for (int i = 1; i < BusNbr.Count; i++)
   {
       lines.Add("\t{ " + BusNbr[i] + "  " + BusActive[i] + "  " + BusBaud[i] + "  " + NodeMode[i] + "  " +  start_index[i] + "  " + max_frm[i] + "  " + isgateway[i] + "  "+ routerenable[i] + " },");
   }

return lines;
}
   
   
/// <summary>
/// Builds the rows of lin_datapoint_db_const, one per signal that can be placed in a relevant
/// frame, grouped by bus. Each column list holds two caption rows at indexes 0 and 1, followed by
/// data rows for all buses in one flat sequence; counter_dp_per_lin records how many rows each bus
/// added so the output pass can insert a bus heading before each group.
/// </summary>
List<string> Generat_lin_datapoint_db_const()
{
 List<string> lines = new List<string>();

List<string> LIN_FRM_IDX_width = new List<string>();
List<string> BitPosIdx_width = new List<string>();
List<string> Length_width = new List<string>();
List<string> InitValuePtr_width = new List<string>();
List<string> CommentDatapoint_width = new List<string>();

LIN_FRM_IDX_width.Add("LIN Frame index");
LIN_FRM_IDX_width.Add("(16 Bit)");

BitPosIdx_width.Add("Pos bit0");
BitPosIdx_width.Add("(0-63)");

Length_width.Add("Length");
Length_width.Add("(1-32)");

CommentDatapoint_width.Add("LineNr: datapoint-ID");
CommentDatapoint_width.Add("");

InitValuePtr_width.Add("Ptr to signal_init_value");
InitValuePtr_width.Add("");

// Maps a bus index to the number of datapoint rows it produced; the output loop reads it to know
// how many rows belong to that bus.
Dictionary<int, int> counter_dp_per_lin = new Dictionary<int,int>();

for(int current_bus = 0; current_bus < ldfs.Count; current_bus++) 
{
    counter_dp_per_lin.Add(current_bus, 0);
    // Iterates the LDF's signal dictionary, so the row order within a bus follows the order of
    // DSignals.Values.
    foreach(Signals sig in ldfs[current_bus].DSignals.Values)
	{
 	   Frames frame = null;
	   // Finds the first relevant frame whose signal list contains this signal; frames without a
	   // signal list are skipped.
	   foreach(KeyValuePair<string, Frames> p in ldfs[current_bus].GetRelevantFrames(current_bus, target, gateway))
         { var f = p.Value;

          if (f.signals != null && f.signals.Contains(sig))
		  {
		    frame = f; 
		    break; // only the first (and should be the only) 
		  } 
       }
  
      // Signals found in no relevant frame get no row and are not counted, so they do not appear
      // in the datapoint table.
      if (frame != null)
      {
       // The frame index is written as the frame's enum name, for example LIN0_FRM_ followed by
       // the uppercased frame name, with a trailing comma.
       LIN_FRM_IDX_width.Add("LIN" + current_bus.ToString() + "_FRM_" + frame.frame_name.ToUpper() + ",");
       // Bit position of the signal within the frame is taken from the frame's signals_offset
       // entry for this signal.
       BitPosIdx_width.Add(frame.signals_offset[sig] + ",");
       Length_width.Add(sig.signal_size + ",");
       // More than one initial value selects the array name with [0], otherwise the scalar name;
       // both are the names defined by GeneratLinFrameInitDataField, which applies the same test
       // on init_value.Count.
       if(sig.init_value.Count > 1) InitValuePtr_width.Add("(uint8_t*)&mgl_ary_lin" + current_bus.ToString() + "_" + frame.frame_name.ToLower() + "_" + sig.signal_name.ToLower() + "_init_data[0]");
       else InitValuePtr_width.Add("(uint8_t*)&mgl_lin" + current_bus.ToString() + "_" + frame.frame_name.ToLower() + "_" + sig.signal_name.ToLower() + "_init_data");
       // The last column is a C comment with the datapoint enum name, so it is written after the
       // closing brace of each row.
       CommentDatapoint_width.Add("//LIN" + current_bus.ToString() + "_DP_" + sig.signal_name.ToUpper());
       
       // Counted only for placed signals, so the count equals the rows added for this bus.
       counter_dp_per_lin[current_bus]++;
      }
   }

      // Padding after each bus keeps every column aligned; the widths after the last bus are the
      // ones used for all rows.
      LIN_FRM_IDX_width = FormatStringLength(LIN_FRM_IDX_width);
      BitPosIdx_width = FormatStringLength(BitPosIdx_width);
      Length_width = FormatStringLength(Length_width);
      InitValuePtr_width = FormatStringLength(InitValuePtr_width);
      CommentDatapoint_width = FormatStringLength(CommentDatapoint_width);

}

// First caption line, with the column names.
lines.Add("//  " + LIN_FRM_IDX_width[0] + "  " + BitPosIdx_width[0] + "  " + Length_width[0] + "  " + InitValuePtr_width[0] + "  " + CommentDatapoint_width[0]);
// The wider "----" gap before the last column matches the "},  " text that precedes the comment
// column in data rows.
lines.Add("//--" + "-".PadRight(LIN_FRM_IDX_width[0].Length, '-') + "--" + "-".PadRight(BitPosIdx_width[0].Length, '-') + "--" + "-".PadRight(Length_width[0].Length, '-') + "--" + "-".PadRight(InitValuePtr_width[0].Length, '-') + "----" + "-".PadRight(CommentDatapoint_width[0].Length, '-'));

// Second caption line, with the value ranges.
lines.Add("//  " + LIN_FRM_IDX_width[1] + "  " + BitPosIdx_width[1] + "  " + Length_width[1] + "  " + InitValuePtr_width[1] + "  " + CommentDatapoint_width[1]);

// Data rows start at index 2 because indexes 0 and 1 hold the two caption lines; c then walks
// through the rows of all buses in order.
int c = 2;
for(int current_bus = 0; current_bus < ldfs.Count; current_bus++)
{
  lines.Add("//--" + "-".PadRight(LIN_FRM_IDX_width[0].Length, '-') + "--" + "-".PadRight(BitPosIdx_width[0].Length, '-') + "--" + "-".PadRight(Length_width[0].Length, '-') + "--" + "-".PadRight(InitValuePtr_width[0].Length, '-') + "----" + "-".PadRight(CommentDatapoint_width[0].Length, '-'));
  lines.Add("//  LIN_BUS_" + current_bus.ToString());
  lines.Add("//--" + "-".PadRight(LIN_FRM_IDX_width[0].Length, '-') + "--" + "-".PadRight(BitPosIdx_width[0].Length, '-') + "--" + "-".PadRight(Length_width[0].Length, '-') + "--" + "-".PadRight(InitValuePtr_width[0].Length, '-') + "----" + "-".PadRight(CommentDatapoint_width[0].Length, '-'));
  // Takes exactly the number of rows recorded for this bus, so the flat lists are split back into
  // per-bus groups in the order they were filled.
  for( int p = 0; p < counter_dp_per_lin[current_bus]; p++)
  {
  // Each row is a brace-enclosed initializer; the comment column follows the closing brace so it
  // stays outside the initializer.
  lines.Add("{   " + LIN_FRM_IDX_width[c] + "  " + BitPosIdx_width[c] + "  " + Length_width[c] + "  " + InitValuePtr_width[c] + "},  " + CommentDatapoint_width[c]);
  c++;
  }
}


return lines;
}
   
   
/// <summary>
/// Emits one uint8_t variable per configurable frame, holding the frame id in hex, grouped under a
/// heading per bus. Names and ids of all buses are gathered into two flat lists, with counts per
/// bus, and cnt then walks those lists bus by bus in the same order.
/// </summary>
List<string> GeneratConfigurableFrames()
{
    List<string> tablefilling = new List<string>();
    List<string> framename = new List<string>();
    List<string> frameid = new List<string>();
    
    Dictionary<int, int> counter_dp_per_lin = new Dictionary<int,int>();
    for(int l = 0; l < ldfs.Count; l++)
    {
    counter_dp_per_lin.Add(l, 0);
    foreach(Frames f in ldfs[l].GetRelevantFrames(l, target, gateway).Values)
    { 
      if (f.ConfigurableFrame)
      {
        // they have a tolower in the name
	    framename.Add(f.frame_name.ToLower()); 
        // The frame id is parsed as a decimal string and rewritten in hex without a prefix, so
        // "50" becomes "32" and is emitted as 0x32.
        frameid.Add(Int32.Parse(f.frame_id).ToString("X"));             
        counter_dp_per_lin[l]++; 
      }
    }
    }
	
    // Padding pads names and ids to common widths, so the assignments line up; the padded id is
    // followed directly by the semicolon.
    framename = FormatStringLength(framename);
    frameid = FormatStringLength(frameid);    
   
	int cnt = 0;
	
    for(int l = 0; l < ldfs.Count; l++) 
    {
       // Buses without configurable frames get neither a heading nor variables.
       if (counter_dp_per_lin[l] != 0)
       {
		  // The general section heading is added only while handling bus 0.
		  if(l == 0)
	        {
	        tablefilling.Add("// --------------------------------------------------------------------------------");   
            tablefilling.Add("// Configurable Frames"); 
			}
			
	      tablefilling.Add("//--------------------------------------------------------------------------------"); 
	      tablefilling.Add("//  LIN_BUS_" + l.ToString()); 
          tablefilling.Add("//--------------------------------------------------------------------------------");
          for(int p = 0; p < counter_dp_per_lin[l]; p++)
          {
           // The id is written in hex, as in the frame table.
           tablefilling.Add("uint8_t var_frm_addr_lin" + l.ToString() + "_" + framename[cnt] + " = 0x" + frameid[cnt] + ";");     
           // cnt continues across buses, matching the order in which the flat lists were filled.
           cnt++;
          }
       }          
     }
     
     return tablefilling;
}


/// <summary>
/// Builds the rows of ext_lin_frame_db. For each bus, every relevant frame gets a row with its
/// module number, id, direction, CRC type, length, data pointer and an enum-name comment, and then
/// one extra terminating row named after LIN{bus}_FRM_MAX. Each column has a caption at index 0;
/// counter_frames_per_lin records how many rows each bus added, including the extra one, so the
/// output loop can regroup the flat lists by bus.
/// </summary>
List<string> Generate_ext_lin_frame_db()
{
   List<string> lines = new List<string>();
   
   List<string> BusNbr = new List<string>();
   List<string> frame_id = new List<string>();
   List<string> prot_frame_id = new List<string>();
   List<string> rx_tx_type = new List<string>();
   List<string> Enhanced_CRC = new List<string>();
   List<string> dlc = new List<string>();
   List<string> data_ptr = new List<string>();
   List<string> commentframe = new List<string>();
   
   BusNbr.Add("LIN-HW-Module");
   frame_id.Add("id");
   prot_frame_id.Add("protected-id");
   rx_tx_type.Add("rx_tx type");
   Enhanced_CRC.Add("Enhanced-CRC");
   dlc.Add("DLC");
   data_ptr.Add("Data_ptr (to LIN frame data field)");
   commentframe.Add("LIN frame");
   
   Dictionary<int, int> counter_frames_per_lin = new Dictionary<int, int>();
   for(int bus = 0 ; bus < ldfs.Count; bus++) 
   {
      counter_frames_per_lin.Add(bus, 0);

      foreach(KeyValuePair<string, Frames> p in ldfs[bus].GetRelevantFrames(bus, target, gateway))
      {
         var f = p.Value;
         BusNbr.Add(ldfs[bus].SciBusNumber.ToString() + ",");
         // Frame ids are parsed as decimal and written in hex with a 0x prefix, so "50" becomes
         // 0x32; the protected-id column receives the same value.
         frame_id.Add("0x" + Int32.Parse(f.frame_id).ToString("X")+ ",");
         prot_frame_id.Add("0x" + Int32.Parse(f.frame_id).ToString("X") + ",");
         // GetLinX yields T or R, giving LIN_TX, or LIN_RX, for the direction column.
         rx_tx_type.Add("LIN_" + GetLinX(f, ldfs[bus], bus) + "X,");
         // With subscribers listed, the CRC type depends on the protocol of the publisher and of
         // every subscriber; without them, it falls back to the self node's protocol in the LDF.
         if(f.subscribed_by!=null && f.subscribed_by.Count > 0)
         {
         Enhanced_CRC.Add(GetEnhancedCRC(f.published_by, f.subscribed_by) + ",");
         }
         else
         {
         Enhanced_CRC.Add(GetEnhancedCRCldf(ldfs[bus]) + ",");
         }
         dlc.Add(f.frame_size + ",");
         // Points at the buffer of this frame defined by GeneratLinFrameDataField, which builds
         // the same name from the bus index and lowercased frame name.
         data_ptr.Add("&ext_ary_lin" + bus.ToString() + "_" + f.frame_name.ToLower() + "_data[0],");
         commentframe.Add("// LIN" + bus.ToString() + "_FRM_" + f.frame_name.ToUpper());
         counter_frames_per_lin[bus]++;
      }
      
      // The two most recently added rows, which are the last two frames of this bus, always get
      // classic CRC regardless of the protocol checks above.
      Enhanced_CRC[Enhanced_CRC.Count-1] = "FALSE,";
      Enhanced_CRC[Enhanced_CRC.Count-2] = "FALSE,";
      
      // adding the LIN frame entry for the response
      BusNbr.Add(ldfs[bus].SciBusNumber.ToString() + ",");
      // Terminating row for the bus: id 0, received, classic CRC, length 0 and a null data
      // pointer; its comment names the bus's FRM_MAX enum entry.
      frame_id.Add("0x00,");
      prot_frame_id.Add("0x00,");
      rx_tx_type.Add("LIN_RX,");
      Enhanced_CRC.Add("FALSE,");
      dlc.Add("0,");
      data_ptr.Add("(uint8_t*)0,");
      commentframe.Add("// LIN" + bus.ToString() + "_FRM_MAX");
      
      // Counts the terminating row too, so each bus contributes frames plus one rows.
      counter_frames_per_lin[bus]++; 
      
   }
   
   // Padding happens once, after all buses, so every column has one width across the whole table.
   BusNbr = FormatStringLength(BusNbr);
   frame_id = FormatStringLength(frame_id);
   prot_frame_id = FormatStringLength(prot_frame_id);
   rx_tx_type = FormatStringLength(rx_tx_type);
   Enhanced_CRC = FormatStringLength(Enhanced_CRC);
   dlc = FormatStringLength(dlc);
   data_ptr = FormatStringLength(data_ptr);
   commentframe = FormatStringLength(commentframe);
   
   
   lines.Add("//----" + "-".PadRight(BusNbr[0].Length, '-') + "--" + "-".PadRight(frame_id[0].Length, '-') + "--" + "-".PadRight(prot_frame_id[0].Length, '-') + "--" + "-".PadRight(rx_tx_type[0].Length, '-') + "--" + "-".PadRight(Enhanced_CRC[0].Length, '-') + "--" + "-".PadRight(dlc[0].Length, '-') + "--" + "-".PadRight(data_ptr[0].Length, '-') + "--" + "-".PadRight(commentframe[0].Length, '-'));
   
   lines.Add("//  " + BusNbr[0] + "  " + frame_id[0] + "  " + prot_frame_id[0] + "  " + rx_tx_type[0] + "  " + Enhanced_CRC[0] + "  " + dlc[0] + "  " + data_ptr[0] + "  " + commentframe[0]);
   
   
   // Data rows start at 1 after the caption; c runs through all buses' rows in the order they were
   // added.
   int c = 1;
   for(int bus = 0; bus < ldfs.Count;bus++)
   {
      lines.Add("//----" + "-".PadRight(BusNbr[0].Length, '-') + "--" + "-".PadRight(frame_id[0].Length, '-') + "--" + "-".PadRight(prot_frame_id[0].Length, '-') + "--" + "-".PadRight(rx_tx_type[0].Length, '-') + "--" + "-".PadRight(Enhanced_CRC[0].Length, '-') + "--" + "-".PadRight(dlc[0].Length, '-') + "--" + "-".PadRight(data_ptr[0].Length, '-') + "--" + "-".PadRight(commentframe[0].Length, '-'));
      lines.Add("//    LIN_BUS_" + bus.ToString());
      lines.Add("//----" + "-".PadRight(BusNbr[0].Length, '-') + "--" + "-".PadRight(frame_id[0].Length, '-') + "--" + "-".PadRight(prot_frame_id[0].Length, '-') + "--" + "-".PadRight(rx_tx_type[0].Length, '-') + "--" + "-".PadRight(Enhanced_CRC[0].Length, '-') + "--" + "-".PadRight(dlc[0].Length, '-') + "--" + "-".PadRight(data_ptr[0].Length, '-') + "--" + "-".PadRight(commentframe[0].Length, '-'));
      
      // Writes exactly the rows counted for this bus, terminating row included, under that bus's
      // heading.
      for(int cnt = 0; cnt < counter_frames_per_lin[bus]; cnt++)
      {
          lines.Add("\t{ " + BusNbr[c] + "  " + frame_id[c] + "  " + prot_frame_id[c] + "  " + rx_tx_type[c] + "  " + Enhanced_CRC[c] + "  " + dlc[c] + "  " + data_ptr[c]  + " }, " + commentframe[c]);
          c++;
      }
   }
  
  return lines;
}


/// <summary>
/// Emits lin_schedule_table_db_const either as a filled table or, when no master role applies, as a
/// declaration without initializer. A master role applies when any LDF's self node is master, the
/// target is RH850 or S32K, or a gateway is present. Each row points at a schedule line array
/// emitted by Generate_struct_lin_schedule_line.
/// </summary>
List<string> Generate_lin_schedule_table_db_const()
{
   List<string> lines = new List<string>();
   
   bool IsMasterBus = false;
   for(int bus = 0; bus < ldfs.Count; bus++)
   {
     IsMasterBus |= ldfs[bus].SelfNode.master;
   }
   
   IsMasterBus |= (target == HardwareTarget.RH850);
   IsMasterBus |= (target == HardwareTarget.S32K);
   IsMasterBus |= (gateway != null);
   
   
   if (IsMasterBus)
   {
     lines.Add("// --------------------------------------------------------------------------------");
     lines.Add("// LIN schedule table database");
     lines.Add("// --------------------------------------------------------------------------------");
     lines.Add("volatile const struct_lin_schedule_table_db_const_type lin_schedule_table_db_const[LIN_ST_MAX] =");
     lines.Add("{");
   
     // st_names has no caption entry, unlike the other three lists, so row i of the other lists
     // pairs with st_names[i - 1].
     List<string> st_names = new List<string>();   
     List<string> busnbr = new List<string>();
     List<string> ssl = new List<string>();
     List<string> ptr_lst = new List<string>();
    
	busnbr.Add("lin_bus_index");
    ssl.Add("lin_schedule_table_length");
    ptr_lst.Add("ptr_lin_schedule_table (to start of the LIN schedule table)");
    
    for(int bus = 0; bus < ldfs.Count;bus++)
    { 
      foreach(var sch in ldfs[bus].GetRelevantSchedules(bus, target, gateway).Values)
      {
	     // Same bus filter as Generate_struct_lin_schedule_line; with no gateway every bus passes,
	     // and both places must stay in step so each pointer names an array that was emitted.
	     if(ldfs[bus].SelfNode.master || 
		 target == HardwareTarget.RH850 || target == HardwareTarget.S32K || 
		 gateway == null || bus == gateway.GatewayMasterBus)
		 {
          st_names.Add("LIN" + bus.ToString() + "_ST_" + sch.schedule_table_name.ToUpper());
          busnbr.Add("LIN_BUS_" + bus.ToString() + ",");
          // The table length is the number of schedule lines, the same count used as the size of
          // the matching schedule line array.
          ssl.Add(sch.lScheduleLine.Count.ToString() + ",");
          // Casts the address of the lin{bus}_schedule_{name} array written by
          // Generate_struct_lin_schedule_line to the line struct pointer type.
          ptr_lst.Add("(struct_lin_schedule_line*)lin" + bus.ToString() + "_schedule_"+ sch.schedule_table_name.ToLower() + ",");
     	 }
      }
    }
 
    busnbr = FormatStringLength(busnbr);
    ssl = FormatStringLength(ssl);
    ptr_lst = FormatStringLength(ptr_lst);

     
    lines.Add("//----" + "-".PadRight(busnbr[0].Length, '-') + "--" + "-".PadRight(ssl[0].Length, '-') + "--" + "-".PadRight(ptr_lst[0].Length, '-') + "--");
    lines.Add("//    " + busnbr[0] + "  " + ssl[0] + "  " + ptr_lst[0]);
    lines.Add("//----" + "-".PadRight(busnbr[0].Length, '-') + "--" + "-".PadRight(ssl[0].Length, '-') + "--" + "-".PadRight(ptr_lst[0].Length, '-') + "--");
     
     
     // Starts at 1 to skip the captions; the comment after each row is the uppercased schedule
     // enum name.
     for (int i = 1; i < ptr_lst.Count; i++)
     {
       lines.Add("    { " + busnbr[i] + "  " + ssl[i] + "  " + ptr_lst[i] + " }, " + "// " + st_names[i-1].ToUpper());
     }
     
     lines.Add("};");
   }
   else
   {
	 lines.Add("// --------------------------------------------------------------------------------");
     lines.Add("// LIN schedule table database");
     lines.Add("// --------------------------------------------------------------------------------");
     // Without a master role the table is only declared, with no initializer, so the name still
     // exists for the rest of the C code.
     lines.Add("volatile const struct_lin_schedule_table_db_const_type lin_schedule_table_db_const[LIN_ST_MAX];");
   }

return lines;
}   



/// <summary>
/// Emits one schedule line array per relevant schedule on each qualifying bus, each holding a frame
/// enum name and delay per line. The bus filter matches the one in
/// Generate_lin_schedule_table_db_const, which references these arrays by name.
/// </summary>
List<string> Generate_struct_lin_schedule_line()
{
List<string> lines = new List<string>();

for(int bus = 0; bus < ldfs.Count; bus++)
{
   // With no gateway every bus qualifies; with a gateway, a bus qualifies if its self node is
   // master, the target is RH850 or S32K, or it is the gateway master bus.
   if(ldfs[bus].SelfNode.master || 
      target == HardwareTarget.RH850 || target == HardwareTarget.S32K || 
	  gateway == null || bus == gateway.GatewayMasterBus)
   {
    foreach(Schedule sch in ldfs[bus].GetRelevantSchedules(bus, target, gateway).Values)
    {
   
      List<string> lin_frame_index = new List<string>();
      List<string> lst_delay = new List<string>();
      
      lin_frame_index.Add("LIN Frame index");
      lst_delay.Add("Delay time in ms");
      
      // Each schedule line is a pair of frame name and delay text; the delay is copied unchanged.
      foreach(Tuple<string, string> ss in sch.lScheduleLine)
      {    
       // The frame name becomes the frame enum name such as LIN0_FRM_ followed by the uppercased
       // name, which has to exist in the frame enum.
       lin_frame_index.Add("LIN" + bus.ToString() + "_FRM_" + ss.Item1.ToUpper() + ",");
       lst_delay.Add(ss.Item2 + ",");
      }
   
      lin_frame_index = FormatStringLength(lin_frame_index);
      lst_delay = FormatStringLength(lst_delay);

      // The array length is the number of schedule lines; for example, schedule Main on bus 1 with
      // three lines gives lin1_schedule_main[3].
      lines.Add("volatile const struct_lin_schedule_line lin" + bus.ToString() + "_schedule_" + sch.schedule_table_name.ToLower() + "[" + sch.lScheduleLine.Count.ToString() + "] =");
      lines.Add("{");
      lines.Add("//----" + "-".PadRight(lin_frame_index[0].Length, '-') + "--" + "-".PadRight(lst_delay[0].Length, '-') + "--");    
      lines.Add("//    LIN Schedule table LIN_BUS_" + bus.ToString() + " " + sch.schedule_table_name);
      
      lines.Add("//----" + "-".PadRight(lin_frame_index[0].Length, '-') + "--" + "-".PadRight(lst_delay[0].Length, '-') + "--");
      lines.Add("//  { " + lin_frame_index[0] + "  " + lst_delay[0] + " },");
      lines.Add("//----" + "-".PadRight(lin_frame_index[0].Length, '-') + "--" + "-".PadRight(lst_delay[0].Length, '-') + "--");
      
      // Starts at 1 to skip the caption in index 0, giving one initializer row per schedule line.
      for(int p = 1; p < lst_delay.Count; p++)
      {
        lines.Add("\t{ " + lin_frame_index[p] + "  " + lst_delay[p] + "  },");
      }
  
      lines.Add("};");
      lines.Add(" ");
      
    } 
   }
}

return lines;
}




/// <summary>
/// Emits one uint8_t data buffer per relevant frame on each bus, named
/// ext_ary_lin{bus}_{frame}_data and sized by frame_size, with every byte initialized to 0xFF. The
/// frame table points at these buffers by the same names.
/// </summary>
List<string> GeneratLinFrameDataField()
{
 List<string> lines = new List<string>();
 
 for(int lin_bus = 0; lin_bus < ldfs.Count; lin_bus++)
 {
 
  List<string> lin_ary_data_base = new List<string>();
  foreach(Frames f in ldfs[lin_bus].GetRelevantFrames(lin_bus, target, gateway).Values)
  {
    
   // The first 0xFF is written here unconditionally, so the loop below adds frame_size minus one
   // more.
   string line_ary_dlc_base = "ext_ary_lin" + lin_bus.ToString() + "_" + f.frame_name.ToLower() + "_data[" + f.frame_size + "] = { 0xFF"; 
   
   // For frame_size 4 the loop adds three more values, giving { 0xFF, 0xFF, 0xFF, 0xFF }.
   for (int i=1; i < System.Convert.ToInt16(f.frame_size); i++)
   {
    line_ary_dlc_base = line_ary_dlc_base + ", 0xFF";
   }
   
   line_ary_dlc_base = line_ary_dlc_base + " };";
   
   lin_ary_data_base.Add(line_ary_dlc_base); 
  }
  // Padding is per bus, so buffers of one bus are aligned with each other but not with other
  // buses; a blank line separates the buses.
  lin_ary_data_base = FormatStringLength(lin_ary_data_base);
  
  foreach(var s in lin_ary_data_base) lines.Add("uint8_t " + s);
  lines.Add("");
 }
   
return lines;
}


/// <summary>
/// Emits a const initial-value definition for every signal of every relevant frame, per bus.
/// Signals with several initial values become uint8_t arrays named mgl_ary_…_init_data, and single
/// values become scalars named mgl_…_init_data; the datapoint table refers to the same names and
/// uses the same test on init_value.Count.
/// </summary>
List<string> GeneratLinFrameInitDataField()
{
  List<string> lines = new List<string>();
 
 for(int lin_bus = 0; lin_bus < ldfs.Count; lin_bus++)
 {
 
  List<string> data = new List<string>();
  foreach(Frames f in ldfs[lin_bus].GetRelevantFrames(lin_bus, target, gateway).Values)
  {
    if(f.signals != null) 
    foreach(Signals s in f.signals)
    {
     string dp_names = "";
     
     // More than one initial value gives a byte array whose size is the number of values, each
     // value written as it appears in the LDF.
     if(s.init_value.Count > 1)
    {
     dp_names =  "uint8_t ";
     dp_names =  dp_names + "mgl_ary_lin" + lin_bus.ToString() + "_" + f.frame_name.ToLower() + "_" + s.signal_name.ToLower() + "_init_data[" + s.init_value.Count.ToString() + "] = { ";
     dp_names = dp_names + s.init_value[0];
     
        for (int i=1; i < s.init_value.Count; i++)
        {
          dp_names = dp_names + ", " + s.init_value[i];
        }
       
      dp_names = dp_names + " };"; 
    }
    else
    {
      // For a single value the C type follows the signal width: up to 8 bits uint8_t, up to 16
      // uint16_t, up to 32 uint32_t, wider uint64_t; a 12-bit signal therefore gets uint16_t.
      if (System.Convert.ToInt16(s.signal_size) <= 8) dp_names = "uint8_t "; 
      else if (System.Convert.ToInt16(s.signal_size) <= 16) dp_names = "uint16_t "; 
      else if (System.Convert.ToInt16(s.signal_size) <= 32) dp_names = "uint32_t "; 
      else dp_names = "uint64_t "; 
            
     // The name combines bus index, lowercased frame name and lowercased signal name, and the
     // value is written unchanged from the first initial value.
     dp_names =  dp_names + "mgl_lin" + lin_bus.ToString() + "_" + f.frame_name.ToLower() + "_" + s.signal_name.ToLower() + "_init_data = "; 
     dp_names = dp_names + s.init_value[0]; 
     dp_names = dp_names + ";"; 
    }
   
    data.Add(dp_names); 
  }
  
  }
  // Padding happens after the const-free text is built, so const is prepended afterward to every
  // line of this bus.
  data = FormatStringLength(data);
  
  foreach(var s in data) lines.Add("const " + s);
  lines.Add("");
  }


return lines;
}


/// <summary>
/// Returns FALSE (classic CRC) when the publisher or any subscriber has a protocol string
/// containing "1." that does not start with J2602, and TRUE (enhanced) otherwise. For example, a
/// publisher "2.1" with subscribers "2.0" and "1.3" gives FALSE because of the 1.3 subscriber.
/// </summary>
string GetEnhancedCRC(Nodes publishedNode, List<Nodes> subScribedNodes )
{
   if (publishedNode.lin_protocol.Contains("1.") && !(publishedNode.lin_protocol.StartsWith("J2602")))  
    return "FALSE";
    
    for (int nc=0; nc < subScribedNodes.Count; nc++)
    {
      if ( subScribedNodes[nc].lin_protocol.Contains("1.") && !(subScribedNodes[nc].lin_protocol.StartsWith("J2602")))
      {
        return "FALSE";
      }
    }

    return "TRUE";
}


/// <summary>
/// Fallback for frames without subscribers: TRUE when the self node's protocol contains "2." or
/// starts with J2602, so "2.0" gives TRUE and "1.3" gives FALSE.
/// </summary>
string GetEnhancedCRCldf(Ldf ldf )
{
  if (ldf.SelfNode.lin_protocol.Contains("2.") || 
  ldf.SelfNode.lin_protocol.StartsWith("J2602"))  
  {
    return "TRUE"; 
  }
  return "FALSE";
}
    }
}
