// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj).
using System;
using System.Linq;
using Knx.Bus.Common;
using Knx.Bus.Common.Configuration;
using Knx.Falcon.Sdk.Simulation;

namespace Knx.Falcon
{
    /// <summary>
    /// What a master reset does beside the restart.
    /// </summary>
    public enum EraseCode
    {
        ConfirmedRestart = 1,
        FactoryReset = 2
    }
}

namespace Knx.Falcon.Sdk
{
    /// <summary>
    /// A connection to the bus through one interface, with the device management services the
    /// update needs. A device that does not answer raises a TimeoutException.
    /// </summary>
    public sealed class KnxBus : IDisposable
    {
        private readonly ConnectorParameters _parameters;
        private bool _connected;
        private bool _disposed;

        public KnxBus(ConnectorParameters parameters)
        {
            _parameters = parameters ?? throw new ArgumentNullException(nameof(parameters));
        }

        public void Connect()
        {
            Check(false);
            var found = _parameters is UsbConnectorParameters usb
                ? SimulatedBus.UsbInterfaces.Any(i => usb.DeviceInfo == null || i.SerialNumber == usb.DeviceInfo.SerialNumber)
                : _parameters is KnxIpTunnelingConnectorParameters ip
                    && SimulatedBus.IpInterfaces.Any(i => i.Tunneling && i.IpAddress == ip.HostAddress && i.IpPort == ip.IpPort);
            if (!found)
            {
                throw new InvalidOperationException($"The interface '{_parameters.Name}' does not answer.");
            }

            _connected = true;
        }

        /// <summary>
        /// Reads the mask version (device descriptor type 0), two bytes.
        /// </summary>
        public byte[] ReadDeviceDescriptor(IndividualAddress address) =>
            OnDevice(address, d => SimulatedDevice.Hex(d.MaskVersion));

        public byte[] ReadPropertyValue(IndividualAddress address, byte objectIndex, byte propertyId) =>
            OnDevice(address, d => d.ReadProperty(objectIndex, propertyId));

        public void WritePropertyValue(IndividualAddress address, byte objectIndex, byte propertyId, byte[] value) =>
            OnDevice(address, d => { d.WriteProperty(propertyId, value); return value; });

        /// <summary>
        /// MemoryWrite over a transport connection (normal mode).
        /// </summary>
        public void WriteUserMemory(IndividualAddress address, int memoryAddress, byte[] data) =>
            OnDevice(address, d => { d.WriteMemory(memoryAddress, data); return data; });

        /// <summary>
        /// ExtendedMemoryWrite without a transport connection (fast mode).
        /// </summary>
        public void WriteMemoryExtended(IndividualAddress address, int memoryAddress, byte[] data) =>
            OnDevice(address, d => { d.WriteMemory(memoryAddress, data); return data; });

        public void RestartDevice(IndividualAddress address) => OnDevice(address, d => new byte[0]);

        /// <summary>
        /// Restarts the device; a factory reset also gives it back its default address.
        /// </summary>
        public void MasterReset(IndividualAddress address, EraseCode eraseCode) =>
            OnDevice(address, d =>
            {
                if (eraseCode == EraseCode.FactoryReset)
                {
                    d.Address = d.DefaultAddress;
                }

                return new byte[0];
            });

        public void Dispose()
        {
            _disposed = true;
            _connected = false;
        }

        private byte[] OnDevice(IndividualAddress address, Func<SimulatedDevice, byte[]> action)
        {
            Check(true);
            lock (SimulatedBus.Sync)
            {
                return action(SimulatedBus.Find(address));
            }
        }

        private void Check(bool mustBeConnected)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(KnxBus));
            }

            if (mustBeConnected && !_connected)
            {
                throw new InvalidOperationException("The bus is not connected.");
            }
        }
    }
}
