/*
 * Holds the gateway setup parsed from the -g2 option: the master bus, the slave bus and the slave
 * node names.
 */
using System.Collections.Generic;

namespace LdfInterpreterShell
{
    public class GatwayInfo
    {
        public int           GatewayMasterBus { get; set; }
        public int           GatewaySlaveBus  { get; set; }
        public List<string>  Slaves           { get; set; }
    }
}
