/*
 * Runs a KNXnet/IP search and turns the answering interfaces into tunneling and routing connection
 * entries. A device that supports both appears in both lists. Each entry uses the device's
 * friendly name as both its connector name and its display name.
 */
using System.Collections.ObjectModel;
using System.Linq;
using FalconManufacturerDemo.Model;
using Knx.Bus.Common.Configuration;
using Knx.Bus.Common.KnxIp;

namespace FalconManufacturerDemo
{
    /// <summary>
    /// Finds the KNX IP interfaces on the network and turns them into connection entries.
    /// </summary>
    public static class Discovery
    {
        public static DiscoveryResult[] Discover() => new DiscoveryClient().Discover();

        /// <summary>
        /// Null results give an empty collection. Every entry starts as a tunnel without NAT.
        /// </summary>
        public static ObservableCollection<DemoParameter> GetTunnelingParameters(DiscoveryResult[]? results) =>
            new ObservableCollection<DemoParameter>((results ?? new DiscoveryResult[0]).Where(r => r.SupportsTunneling).Select(r =>
                new DemoParameter(new KnxIpTunnelingConnectorParameters(r.IpAddress.ToString(), r.IpPort, false) { Name = r.FriendlyName }, r.FriendlyName)
                {
                    // PhysicalAddress.ToString gives bare hex digits with no separators, such as
                    // "001122334455".
                    MacAddress = r.MacAddress.ToString()
                }));

        /// <summary>
        /// The port found by the search replaces the constructor's default. No backbone key is set,
        /// so the entry starts unsecured.
        /// </summary>
        public static ObservableCollection<DemoParameter> GetRoutingParameters(DiscoveryResult[]? results) =>
            new ObservableCollection<DemoParameter>((results ?? new DiscoveryResult[0]).Where(r => r.SupportsRouting).Select(r =>
                new DemoParameter(new KnxIpSecureRoutingConnectorParameters(r.MulticastAddress.ToString(), r.IndividualAddress)
                {
                    Name = r.FriendlyName,
                    IpPort = r.IpPort
                }, r.FriendlyName)
                {
                    MacAddress = r.MacAddress.ToString()
                }));
    }
}
