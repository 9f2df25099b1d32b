// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj).
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Knx.Bus.Cryptography;

namespace Knx.Bus.Common.Configuration
{
    public enum ConnectorTypes
    {
        Usb,
        Tunneling,
        SecureRouting
    }

    /// <summary>
    /// What a bus connection is opened with.
    /// </summary>
    public abstract class ConnectorParameters
    {
        public string Name { get; set; } = "";

        public abstract ConnectorTypes Type { get; }
    }

    /// <summary>
    /// A KNX USB interface as the enumerator found it.
    /// </summary>
    public class KnxUsbDeviceInfo
    {
        public KnxUsbDeviceInfo(string name, string serialNumber)
        {
            Name = name;
            SerialNumber = serialNumber;
        }

        public string Name { get; }

        public string SerialNumber { get; }
    }

    public class UsbConnectorParameters : ConnectorParameters
    {
        public UsbConnectorParameters()
        {
        }

        public UsbConnectorParameters(KnxUsbDeviceInfo deviceInfo)
        {
            DeviceInfo = deviceInfo;
            Name = deviceInfo?.Name ?? "";
        }

        public KnxUsbDeviceInfo DeviceInfo { get; }

        public IndividualAddress PreferredAddressToOpen { get; set; }

        public int DeviceIndex { get; set; }

        public override ConnectorTypes Type => ConnectorTypes.Usb;
    }

    public class KnxIpTunnelingConnectorParameters : ConnectorParameters
    {
        public KnxIpTunnelingConnectorParameters(string hostAddress, ushort ipPort, bool useNat)
        {
            HostAddress = hostAddress;
            IpPort = ipPort;
            UseNat = useNat;
        }

        public string HostAddress { get; set; }

        public IPAddress IpAddress => IPAddress.Parse(HostAddress);

        public ushort IpPort { get; set; }

        public bool UseNat { get; set; }

        /// <summary>
        /// The tunnel of a KNX IP Secure connection; null for a plain tunnel.
        /// </summary>
        public IndividualAddress? SecureTunnelAddress { get; private set; }

        /// <summary>
        /// Makes this a KNX IP Secure tunnel through the given tunnel of a keyring file. The
        /// keyring is read as XML for its tunnel addresses; nothing in it is decrypted.
        /// </summary>
        public void LoadSecurityData(string keyringFile, string password, IndividualAddress tunnelAddress)
        {
            var tunnels = XDocument.Load(keyringFile).Descendants()
                .Where(e => e.Name.LocalName == "Interface" && (string)e.Attribute("Type") == "Tunneling")
                .Select(e => new IndividualAddress((string)e.Attribute("IndividualAddress")));
            if (!tunnels.Contains(tunnelAddress))
            {
                throw new ArgumentException($"The keyring holds no tunnel {tunnelAddress}.");
            }

            SecureTunnelAddress = tunnelAddress;
        }

        public override ConnectorTypes Type => ConnectorTypes.Tunneling;
    }

    public class KnxIpSecureRoutingConnectorParameters : ConnectorParameters
    {
        public KnxIpSecureRoutingConnectorParameters(string multicastAddress, IndividualAddress individualAddress)
        {
            MulticastAddress = multicastAddress;
        }

        public string MulticastAddress { get; set; }

        public ushort IpPort { get; set; } = 3671;

        /// <summary>
        /// The group key of the secure routing multicast group; null when not secured.
        /// </summary>
        public EncryptedBuffer BackboneKey { get; set; }

        public override ConnectorTypes Type => ConnectorTypes.SecureRouting;
    }
}
