/*
 * Exercises the connection-manager view model through its commands and properties, with its stored
 * connections redirected through XDG_CONFIG_HOME to a fresh temporary folder. What one instance
 * saves is checked by building a second instance, which reads the stored list as it is
 * constructed. Names turns the entry list into display names for comparison. The last test covers
 * the USB device list and the tunneling and routing parameters taken from Discovery results.
 */
using System;
using System.IO;
using System.Linq;
using FalconManufacturerDemo;
using FalconManufacturerDemo.Model;
using FalconManufacturerDemo.ViewModel;
using Knx.Bus.Common.Configuration;
using Xunit;

namespace KnxUpdate.Tests
{
    /// <summary>
    /// The view model as its view drives it, with the stored connections in a folder of its own.
    /// </summary>
    public class ConnectionManagerViewModelTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own GUID folder; xUnit builds one instance per test, so no test
        /// sees another's saved connections.
        /// </summary>
        private readonly string _configHome = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public ConnectionManagerViewModelTests()
        {
            // Set before any view model exists, since the tests' view models load the stored
            // connections as they are built.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _configHome);
        }

        public void Dispose()
        {
            // Null removes the variable for the rest of the process.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            // The folder exists only once something has been saved.
            if (Directory.Exists(_configHome))
            {
                Directory.Delete(_configHome, true);
            }
        }

        private static string[] Names(ConnectionManagerViewModel viewModel) => viewModel.ConnectorParameterList!.Select(p => p.DisplayName).ToArray();

        [Fact]
        public void NothingStoredSeedsASecureRoutingEntry()
        {
            var viewModel = new ConnectionManagerViewModel();

            // With nothing stored, a single seeded entry appears. It is set to secure routing on
            // the KNXnet/IP multicast address and port, with security off.
            Assert.Equal(new[] { "New connection" }, Names(viewModel));
            Assert.Equal(ConnectorTypes.SecureRouting, viewModel.SelectedConnectorType);
            Assert.Equal(("224.0.23.12", "3671", false), (viewModel.MulticastAddress, viewModel.Port, viewModel.IsSecureEnabled));
        }

        [Fact]
        public void SavedConnectionIsReadBackByANewViewModel()
        {
            var editor = new ConnectionManagerViewModel();
            // A second entry is added and edited; saving writes it so that a new instance can list
            // it.
            editor.DoNewConnectionCommand.Execute(null);
            editor.ConnectionName = "Workshop USB";
            editor.IndividualAddress = "1.1.250";
            editor.DoSaveConnectionCommand.Execute(null);

            var reader = new ConnectionManagerViewModel();
            Assert.Equal(new[] { "New connection", "Workshop USB" }, Names(reader));
            reader.SelectedConnection = reader.ConnectorParameterList!.Last();
            // The saved entry reads back as USB with the individual address that was typed in.
            Assert.Equal((ConnectorTypes.Usb, "1.1.250"), (reader.SelectedConnectorType, reader.IndividualAddress));
        }

        [Fact]
        public void StoredTunnelingKeepsIpPortNatAndMac()
        {
            // Stored straight through ConfiguredConnections, without the view model; the third
            // constructor argument turns NAT on, and the MAC is set on the DemoParameter wrapper.
            ConfiguredConnections.SetConfiguredConnections(new[]
            {
                new DemoParameter(new KnxIpTunnelingConnectorParameters("127.0.0.1", 3671, true) { Name = "Office" }, "Office") { MacAddress = "00246D000001" }
            });

            var editor = new ConnectionManagerViewModel();
            Assert.Equal(("127.0.0.1", "3671", true, "00246D000001"), (editor.IpAddress, editor.Port, editor.UseNat, editor.MacAddress));
            // The port is edited as text; saving and reading back must keep the changed port and
            // NAT off.
            editor.Port = "3700";
            editor.UseNat = false;
            editor.DoSaveConnectionCommand.Execute(null);

            var reader = new ConnectionManagerViewModel();
            Assert.Equal(("Office", "3700", false), (reader.ConnectionName, reader.Port, reader.UseNat));
        }

        [Fact]
        public void CancelDropsUnsavedEditsAndDeleteRemovesTheSelection()
        {
            var viewModel = new ConnectionManagerViewModel();
            // Saving first makes the seeded entry the stored state; the rename and the entry added
            // after it stay unsaved.
            viewModel.DoSaveConnectionCommand.Execute(null);
            viewModel.ConnectionName = "Renamed";
            viewModel.DoNewConnectionCommand.Execute(null);

            // Cancel reloads the stored state, so both the new entry and the rename are gone.
            viewModel.DoCancelConnectionCommand.Execute(null);
            Assert.Equal(new[] { "New connection" }, Names(viewModel));

            viewModel.DoNewConnectionCommand.Execute(null);
            var added = viewModel.SelectedConnection;
            // Delete acts on the selection, which here is the entry just added.
            viewModel.DoDeleteConnectionCommand.Execute(null);
            Assert.DoesNotContain(added, viewModel.ConnectorParameterList!);
        }

        [Fact]
        public void GroupKeyRoundTripsBetweenTextAndStoredBytes()
        {
            var viewModel = new ConnectionManagerViewModel();
            // Turning security on fills in a default sixteen-byte key, shown as space-separated
            // uppercase hex.
            viewModel.IsSecureEnabled = true;
            Assert.Equal("01 02 03 04 05 06 07 08 09 0A 0B 0C 0D 0E 0F 10", viewModel.GroupKey);

            viewModel.GroupKey = "A0 A1 A2 A3 A4 A5 A6 A7 A8 A9 AA AB AC AD AE FF";
            // The key is saved as bytes and shown again as the same text by a fresh instance.
            viewModel.DoSaveConnectionCommand.Execute(null);
            var reader = new ConnectionManagerViewModel();
            Assert.Equal("A0 A1 A2 A3 A4 A5 A6 A7 A8 A9 AA AB AC AD AE FF", reader.GroupKey);

            // Clearing the key text switches security off, and switching security off sets the key
            // to null.
            viewModel.GroupKey = "";
            Assert.False(viewModel.IsSecureEnabled);

            reader.IsSecureEnabled = false;
            Assert.Null(reader.GroupKey);
        }

        [Fact]
        public void NewConnectionNamesSkipStoredAndUnsavedNames()
        {
            var viewModel = new ConnectionManagerViewModel();
            // Trace: the seeded name is stored first. The next new entry becomes "(0)" and is
            // saved, and two unsaved entries then take "(1)" and "(2)", so numbering skips both
            // stored and pending names.
            viewModel.DoSaveConnectionCommand.Execute(null);

            viewModel.DoNewConnectionCommand.Execute(null);
            viewModel.DoSaveConnectionCommand.Execute(null);
            viewModel.DoNewConnectionCommand.Execute(null);
            viewModel.DoNewConnectionCommand.Execute(null);

            Assert.Equal(new[] { "New connection", "New connection (0)", "New connection (1)", "New connection (2)" }, Names(viewModel));
        }

        [Fact]
        public void UsbAndDiscoveredInterfacesBecomeEntries()
        {
            var viewModel = new ConnectionManagerViewModel();
            // Each USB interface is listed as its individual address followed by its name.
            Assert.Equal(new[] { "15.15.250 KNX USB Interface" }, viewModel.UsbDevices!.Select(d => d.DisplayName));

            viewModel.SelectedConnectorType = ConnectorTypes.Usb;
            // Switching to USB keeps the connection name and takes the individual address from the
            // USB interface.
            Assert.Equal(("New connection", "15.15.250"), (viewModel.ConnectionName, viewModel.IndividualAddress));

            // The discovery results must give exactly one tunneling and one routing parameter;
            // Single fails the test on any other count.
            var results = Discovery.Discover();
            var tunnel = Discovery.GetTunnelingParameters(results).Single();
            var routing = Discovery.GetRoutingParameters(results).Single();
            Assert.Equal(("KNX IP Secure Interface", "127.0.0.1", "00246D000001"), (tunnel.DisplayName, ((KnxIpTunnelingConnectorParameters)tunnel.Parameter!).HostAddress, tunnel.MacAddress));
            Assert.Equal("224.0.23.12", ((KnxIpSecureRoutingConnectorParameters)routing.Parameter!).MulticastAddress);
        }
    }
}
