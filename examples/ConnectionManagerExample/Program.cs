using System;
using FalconManufacturerDemo.ViewModel;
using Knx.Bus.Common.Configuration;

namespace ConnectionManagerExample
{
    /// <summary>
    /// Drives the connection manager view model as its view would: a new connection is renamed,
    /// given an address and saved; a second view model reads the stored connections back.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var editor = new ConnectionManagerViewModel();
            editor.DoNewConnectionCommand.Execute(null);
            editor.ConnectionName = "Workshop USB";
            editor.IndividualAddress = "1.1.250";
            editor.DoSaveConnectionCommand.Execute(null);

            var reader = new ConnectionManagerViewModel();
            foreach (var connection in reader.ConnectorParameterList!)
            {
                reader.SelectedConnection = connection;
                var address = reader.SelectedConnectorType == ConnectorTypes.Usb ? reader.IndividualAddress
                    : reader.SelectedConnectorType == ConnectorTypes.Tunneling ? $"{reader.IpAddress}:{reader.Port}"
                    : $"{reader.MulticastAddress}:{reader.Port}";
                Console.WriteLine($"{reader.ConnectionName}: {reader.SelectedConnectorType} {address}");
            }
        }
    }
}
