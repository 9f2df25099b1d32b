// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj): the plain
// simulated bus behind it. Its interfaces and devices come from SimulatedBus.json (the path in
// the environment variable KNX_SIMULATED_BUS, else the copy beside the program) and live in
// memory from then on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Knx.Bus.Common;
using Newtonsoft.Json;

namespace Knx.Falcon.Sdk.Simulation
{
    public static class SimulatedBus
    {
        internal static readonly object Sync = new object();
        private static State _state;

        public static List<SimulatedUsbInterface> UsbInterfaces => Current.UsbInterfaces;

        public static List<SimulatedIpInterface> IpInterfaces => Current.IpInterfaces;

        public static List<SimulatedDevice> Devices => Current.Devices;

        /// <summary>
        /// Drops every change and reads the data file again.
        /// </summary>
        public static void Reset()
        {
            lock (Sync)
            {
                var path = Environment.GetEnvironmentVariable("KNX_SIMULATED_BUS");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SimulatedBus.json");
                }

                _state = JsonConvert.DeserializeObject<State>(File.ReadAllText(path));
            }
        }

        /// <summary>
        /// The device that answers at an address; a missing device does not answer.
        /// </summary>
        internal static SimulatedDevice Find(IndividualAddress address)
        {
            return Devices.FirstOrDefault(d => new IndividualAddress(d.Address).Equals(address))
                   ?? throw new TimeoutException($"Device {address} does not answer.");
        }

        private static State Current
        {
            get
            {
                lock (Sync)
                {
                    if (_state == null)
                    {
                        Reset();
                    }

                    return _state;
                }
            }
        }

        private class State
        {
            public List<SimulatedUsbInterface> UsbInterfaces = new List<SimulatedUsbInterface>();
            public List<SimulatedIpInterface> IpInterfaces = new List<SimulatedIpInterface>();
            public List<SimulatedDevice> Devices = new List<SimulatedDevice>();
        }
    }

    public class SimulatedUsbInterface
    {
        public string Name;
        public string SerialNumber;
        public string Address;
    }

    public class SimulatedIpInterface
    {
        public string Name;
        public string IpAddress;
        public ushort IpPort;
        public string MacAddress;
        public string Address;
        public bool Tunneling;
        public bool Routing;
        public string MulticastAddress;
    }

    /// <summary>
    /// One device: byte fields are written as hex in the data file ("00 A6"), Version as
    /// "version.revision".
    /// </summary>
    public class SimulatedDevice
    {
        public const byte PropertyLoadStateControl = 5;

        public string Address;
        public string DefaultAddress;
        public string MaskVersion;
        public string ManufacturerId;
        public string HardwareType;
        public string SerialNumber;
        public string OrderNumber;
        public string Version;
        public byte LoadState;
        public byte[] Memory = new byte[0];

        internal byte[] ReadProperty(byte objectIndex, byte propertyId)
        {
            if (propertyId == PropertyLoadStateControl)
            {
                return new[] { LoadState };
            }

            if (objectIndex == 0)
            {
                switch (propertyId)
                {
                    case 11: return Hex(SerialNumber);
                    case 12: return Hex(ManufacturerId);
                    case 15: return Encoding.ASCII.GetBytes(OrderNumber.PadRight(10, '\0'));
                    case 25:
                        var parts = Version.Split('.');
                        var value = (int.Parse(parts[0]) << 6) | int.Parse(parts[1]);
                        return new[] { (byte)(value >> 8), (byte)value };
                    case 78: return Hex(HardwareType);
                }
            }

            throw new InvalidOperationException($"Device {Address} has no property {objectIndex}/{propertyId}.");
        }

        /// <summary>
        /// Only the load state machine is writable: 1 start loading, 2 load completed, 4 unload.
        /// </summary>
        internal void WriteProperty(byte propertyId, byte[] value)
        {
            var states = new Dictionary<byte, byte> { { 1, 2 }, { 2, 1 }, { 4, 0 } };
            if (propertyId != PropertyLoadStateControl || value.Length == 0 || !states.ContainsKey(value[0]))
            {
                throw new InvalidOperationException($"Device {Address} refuses the write of property {propertyId}.");
            }

            LoadState = states[value[0]];
        }

        /// <summary>
        /// A mask 0705 device protects its memory while its application is loaded.
        /// </summary>
        internal void WriteMemory(int memoryAddress, byte[] data)
        {
            if (MaskVersion == "07 05" && LoadState == 1)
            {
                throw new InvalidOperationException($"Device {Address} refuses the memory write while its application is loaded.");
            }

            if (Memory.Length < memoryAddress + data.Length)
            {
                Array.Resize(ref Memory, memoryAddress + data.Length);
            }

            Array.Copy(data, 0, Memory, memoryAddress, data.Length);
        }

        internal static byte[] Hex(string text) =>
            text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToArray();
    }
}
