/*----------------------------------------------------------------------------*/
/** 
* \file         lin_db_tables.h
* \brief        LIN database dictionary
* \details      Empty tables: no LIN bus is configured.
* \author       LDF Interpreter
*
*/
/*----------------------------------------------------------------------------*/
###PRAGMASTART###
#ifndef LIN_DB_TABLES_H
#define LIN_DB_TABLES_H

#include "###HINCLUDE###"

// --------------------------------------------------------------------------------
// LIN buses
// --------------------------------------------------------------------------------
typedef enum
{
	LIN_BUS_MAX
} enum_lin_bus;

// --------------------------------------------------------------------------------
// LIN frames, in the order of ext_lin_frame_db
// --------------------------------------------------------------------------------
typedef enum
{
	LIN_ENUM_FRM_MAX
} enum_lin_frames;

// --------------------------------------------------------------------------------
// LIN data points, in the order of lin_datapoint_db_const
// --------------------------------------------------------------------------------
typedef enum
{
	LIN_DP_MAX
} enum_lin_datapoints;

// --------------------------------------------------------------------------------
// LIN schedule tables, in the order of lin_schedule_table_db_const
// --------------------------------------------------------------------------------
typedef enum
{
	LIN_ST_MAX
} enum_lin_schedule_tables;

#define LIN_GW_DB_MAX                   (0)
#define LIN_MSG_QUEUE_SIZE              (8)
#define LIN_HEADER_QUEUE_SIZE           (8)

// ================================================================================
// extern variables
// ================================================================================
extern uint8_t ext_dyn_lin_bux_max;
extern uint16_t ext_dyn_frame_counter_max;
extern uint16_t ext_dyn_dp_counter_max;
extern uint8_t ext_dyn_lin_msg_queue_size;
extern uint8_t ext_dyn_lin_header_queue_size;

extern uint8_t ext_lin_response_error_flag[LIN_BUS_MAX];
extern uint8_t ext_lin_tx_frame_index[LIN_BUS_MAX];
extern uint8_t ext_ary_lin_test_frame_flag[LIN_ENUM_FRM_MAX];
extern uint8_t ext_ary_lin_timeout_flags[];
extern uint8_t ext_current_slave_state[LIN_BUS_MAX];
extern uint8_t ext_pending_slave_response[LIN_BUS_MAX];

extern uint8_t ext_dyn_lin_route_gw_max;
extern uint8_t ext_dyn_lin_rx_len[LIN_BUS_MAX];
extern uint8_t ext_dyn_rx_lin_cnt[LIN_BUS_MAX];
extern uint8_t ext_dyn_lin_tx_state[LIN_BUS_MAX];
extern uint8_t ext_dyn_lin_rx_state[LIN_BUS_MAX];
extern uint8_t ext_dyn_lin_rx_timeout[LIN_BUS_MAX];
extern uint8_t ext_dyn_lin_tx_frame_data_counter[LIN_BUS_MAX];
extern uint8_t ext_dyn_rx_lin_frame_index[LIN_BUS_MAX];
extern uint8_t ext_dyn_rx_lin_diag_response[LIN_BUS_MAX];
extern uint8_t ext_dyn_tx_data_counter[LIN_BUS_MAX];
extern struct_lin_rx_msg_type ext_dyn_lin_rx_message[LIN_BUS_MAX];
extern uint8_t ext_dyn_ary_lin_frame_req_rx_flag[LIN_ENUM_FRM_MAX];
extern uint8_t *ext_dyn_mgl_lin_tx_data_ptr[LIN_BUS_MAX];
extern uint16_t ext_dyn_crc_sum[LIN_BUS_MAX];
extern uint32_t ext_dyn_lin_timer_rx_timeout[LIN_BUS_MAX];

extern struct_lin_rx_msg_type ###FAR###ext_dyn_lin_rx_msg_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];
extern uint8_t ###FAR###ext_dyn_lin_rx_msg_queue_read[LIN_BUS_MAX];
extern uint8_t ###FAR###ext_dyn_lin_rx_msg_queue_write[LIN_BUS_MAX];
extern uint8_t ###FAR###ext_dyn_lin_rx_header_queue[LIN_BUS_MAX][LIN_MSG_QUEUE_SIZE];
extern uint8_t ###FAR###ext_dyn_lin_rx_header_queue_read[LIN_BUS_MAX];
extern uint8_t ###FAR###ext_dyn_lin_rx_header_queue_write[LIN_BUS_MAX];
extern struct_lin_tx_msg_type ext_dyn_lin_tx_message[LIN_BUS_MAX];

extern uint8_t ext_dyn_lin_bus_sleep_flag[LIN_BUS_MAX];
extern uint8_t ext_dyn_lin_schedule_line_index[LIN_BUS_MAX];
extern uint32_t ext_dyn_lin_schedule_timer[LIN_BUS_MAX];
extern uint32_t ext_dyn_lin_auto_sleep_timer[LIN_BUS_MAX];

// ================================================================================
// LIN database tables
// ================================================================================
extern volatile const struct_lin_datapoint_db_const_type lin_datapoint_db_const[LIN_DP_MAX];
extern struct_lin_bus_db_type ext_lin_bus_db[LIN_BUS_MAX];
extern struct_lin_frame_db_type ext_lin_frame_db[];
extern volatile struct_lin_frame_sniffer_type ext_lin_sniffed_rx_frame_db[LIN_BUS_MAX];
extern volatile const uint8_t*  ext_ptr_ary_lin_diag_product_id[LIN_BUS_MAX];
extern volatile const struct_lin_schedule_table_db_const_type lin_schedule_table_db_const[LIN_ST_MAX];
extern struct_lin_route_gateway_db_type ext_lin_route_gateway_db[1];

#endif
###PRAGMAEND###
