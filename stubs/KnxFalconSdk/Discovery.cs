// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj).
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using Knx.Bus.Common.Configuration;
using Knx.Falcon.Sdk.Simulation;

namespace Knx.Bus.Common.KnxIp
{
    /// <summary>
    /// One KNXnet/IP device that answered a search request.
    /// </summary>
    public class DiscoveryResult
    {
        public string FriendlyName { get; internal set; }

        public IPAddress IpAddress { get; internal set; }

        public ushort IpPort { get; internal set; }

        public PhysicalAddress MacAddress { get; internal set; }

        public IndividualAddress IndividualAddress { get; internal set; }

        public bool SupportsTunneling { get; internal set; }

        public bool SupportsRouting { get; internal set; }

        public IPAddress MulticastAddress { get; internal set; }
    }

    /// <summary>
    /// The KNXnet/IP search: here, the IP interfaces of the simulated bus.
    /// </summary>
    public class DiscoveryClient
    {
        public DiscoveryResult[] Discover() =>
            SimulatedBus.IpInterfaces.Select(i => new DiscoveryResult
            {
                FriendlyName = i.Name,
                IpAddress = IPAddress.Parse(i.IpAddress),
                IpPort = i.IpPort,
                MacAddress = PhysicalAddress.Parse(i.MacAddress),
                IndividualAddress = new IndividualAddress(i.Address),
                SupportsTunneling = i.Tunneling,
                SupportsRouting = i.Routing,
                MulticastAddress = IPAddress.Parse(i.MulticastAddress)
            }).ToArray();
    }
}

namespace Knx.Falcon.ManufacturerSdk
{
    /// <summary>
    /// Lists the KNX USB interfaces: here, those of the simulated bus.
    /// </summary>
    public static class UsbDeviceEnumerator
    {
        public static IEnumerable<UsbConnectorParameters> GetAvailableInterfaces() =>
            SimulatedBus.UsbInterfaces.Select(i => new UsbConnectorParameters(new KnxUsbDeviceInfo(i.Name, i.SerialNumber))
            {
                PreferredAddressToOpen = i.Address
            }).ToList();
    }
}
