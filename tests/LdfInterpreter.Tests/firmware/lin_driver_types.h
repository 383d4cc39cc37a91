/* Test stand-in for the firmware's LIN driver types and constants, for gcc -fsyntax-only only. */
#include <stdint.h>
#define TRUE 1
#define FALSE 0
#define WELRONIA_FAR
enum { LIN_TX_IDLE, LIN_RX_IDLE, SLAVE_STATE_IDLE, SLAVE_RESP_NO_RESPONSE, LIN_MASTER, LIN_SLAVE, LIN_TX, LIN_RX };
typedef struct { uint8_t data[8]; } struct_lin_rx_msg_type;
typedef struct { uint8_t data[8]; } struct_lin_tx_msg_type;
typedef struct { uint8_t id; } struct_lin_frame_sniffer_type;
typedef struct { uint16_t frame; uint8_t pos; uint8_t len; uint8_t *init; } struct_lin_datapoint_db_const_type;
typedef struct { uint8_t hw, active; uint32_t baud; uint8_t mode; uint16_t start, max; uint8_t gw, route; } struct_lin_bus_db_type;
typedef struct { uint8_t hw, id, pid, rx_tx, crc, dlc; uint8_t *data; } struct_lin_frame_db_type;
typedef struct { uint16_t frame; uint16_t delay; } struct_lin_schedule_line;
typedef struct { uint8_t bus; uint8_t length; struct_lin_schedule_line *lines; } struct_lin_schedule_table_db_const_type;
typedef struct { uint8_t master_bus, slave_bus; } struct_lin_route_gateway_db_type;
