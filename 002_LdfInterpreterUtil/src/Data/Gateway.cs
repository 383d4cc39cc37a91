using System.Collections.Generic;
using System.Linq;

namespace LdfInterpreterUtil.Data
{
    /// <summary>
    /// Class that connects the data structures of the master and slave nodes
    /// </summary>
    public class Gateway
    {
        /// <summary>
        /// Bus on which the master node communicates with the gateway on the master node side
        /// </summary>
        public int GatewayMasterBus { get; set; }

        /// <summary>
        /// Bus on which the slave node communicates with the gateway on the slave node side
        /// </summary>
        public int GatewaySlaveBus { get; set; }

        /// <summary>
        /// DataStructure for LDF File used by the master node on the gateway
        /// </summary>
        public Ldf Ldf { get; set; }

        /// <summary>
        /// DataStructure for the master node on the gateway
        /// </summary>
        public Nodes Master { get; set; }

        /// <summary>
        /// DataStructures for the slave nodes on the gateway
        /// </summary>
        public List<Nodes> Slaves { get; set; }


        /// <summary>
        /// correctly generate and set data structure for gateway
        /// </summary>
        /// <param name="ldfs"> list of ldf data structures (used for frames from master communication interface in gateway)</param>
        /// <param name="gatewayMasterBus">bus from the master to the gateway</param>
        /// <param name="gatewaySlaveBus">bus from the gateway to the slave</param>
        /// <param name="master">name of the master node used in gateway</param>
        /// <param name="slaves">list of names of the slave nodes</param>
        /// <returns></returns>
        internal static Gateway Parse(List<Ldf> ldfs, int gatewayMasterBus, int gatewaySlaveBus, string master,
            List<string> slaves)
        {
            // Bus numbers are stored exactly as given. No range check is made, so zero, negative
            // or equal master and slave bus numbers are accepted.
            var gateway = new Gateway {GatewayMasterBus = gatewayMasterBus, GatewaySlaveBus = gatewaySlaveBus};

            return gateway;
        }
    }
}
