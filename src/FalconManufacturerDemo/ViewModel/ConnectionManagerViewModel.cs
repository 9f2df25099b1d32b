using Knx.Bus.Common;
using Knx.Bus.Common.Configuration;
using Knx.Bus.Common.KnxIp;
using Knx.Falcon.ManufacturerSdk;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Input;
using static FalconManufacturerDemo.Model.DemoParameter;
using FalconManufacturerDemo.Model;
using System.Collections.ObjectModel;
using Knx.Bus.Cryptography;

namespace FalconManufacturerDemo.ViewModel
{
    /// <summary>
    /// ViewModel for the Connection Manager, responsible for managing connection configurations.
    /// </summary>
        public class ConnectionManagerViewModel : ViewModelBase
        {
        /// <summary>
        /// Represents the selected connector parameter.
        /// </summary>
        private DemoParameter? _selectedConnectorParameter;

        /// <summary>
        /// Represents a list of connector parameters.
        /// </summary>
        private ObservableCollection<DemoParameter>? _connectorParameterList;

        /// <summary>
        /// Represents a collection of USB devices.
        /// </summary>
        private ObservableCollection<DemoParameter>? _usbDevices;

        /// <summary>
        /// Represents the parameters related to routing connectors.
        /// </summary>
        private ObservableCollection<DemoParameter>? _routingConnectorParameters;

        /// <summary>
        /// Represents the collection of tunneling connector parameters.
        /// </summary>
        private ObservableCollection<DemoParameter>? _tunnelingConnectorParameters;

        /// <summary>
        /// Represents the result of a discovery operation.
        /// </summary>
        private DiscoveryResult[]? _discoveryResult;

        /// <summary>
        /// Represents a new connection command.
        /// </summary>
        private DelegateCommand? _newConnectionCommand;

        /// <summary>
        /// Represents a delegate command for deleting a connection.
        /// </summary>
        private DelegateCommand? _deleteConnectionCommand;

        /// <summary>
        /// Represents a command object for saving the current state.
        /// </summary>
        private DelegateCommand? _saveCommand;

        /// <summary>
        /// Represents a delegate command that can be used to cancel a connection.
        /// </summary>
        private DelegateCommand? _cancelCommand;

        /// <summary>
        /// Represents a delegate command used for rescanning.
        /// </summary>
        private DelegateCommand? _rescanCommand;
        /// <summary>
        /// Represents the view model for managing connections.
        /// </summary>
            public ConnectionManagerViewModel()
            {

            // With nothing stored, one secure routing entry is seeded so that First() below has an
            // element to select. Reading ConnectorParameterList here also loads the stored
            // connections into the list.
            if (ConfiguredConnections.GetConfiguredConnections().Count == 0)
            {
                var parameter = new KnxIpSecureRoutingConnectorParameters(
                    "224.0.23.12", new IndividualAddress("0.0.1"));
                parameter.Name = "New connection";
                ConnectorParameterList.Add(new DemoParameter(parameter, "New connection"));
            }

            // Setting SelectedConnection runs UpdateValues, which pushes the entry's values into
            // the bound properties.
            SelectedConnection = ConnectorParameterList.First();
        }

        /// <summary>
        /// Represents an ICommand that performs a new connection action.
        /// </summary>
        public ICommand DoNewConnectionCommand
        {
            get
            {
                // Each command is created on first read and the same instance is returned
                // afterwards.
                if (_newConnectionCommand == null)
                {
                    _newConnectionCommand = new DelegateCommand(NewConnectionExecuted, true);
                }

                return _newConnectionCommand;
            }
        }

        /// <summary>
        /// Gets the DoRescanCommand.
        /// </summary>
        /// <returns>The DoRescanCommand.</returns>
        public ICommand DoRescanCommand
        {
            get
            {
                if (_rescanCommand == null)
                {
                    _rescanCommand = new DelegateCommand(RescanExecuted, true);
                }

                return _rescanCommand;
            }
        }

        /// <summary>
        /// Gets the command for saving a connection.
        /// </summary>
        /// <returns>The command for saving a connection.</returns>
        public ICommand DoSaveConnectionCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new DelegateCommand(SaveConnectionExecuted, true);
                }

                return _saveCommand;
            }
        }

        /// <summary>
        /// Gets the ICommand used to cancel a connection.
        /// </summary>
        /// <returns>
        /// The ICommand used to cancel a connection.
        /// </returns>
        public ICommand DoCancelConnectionCommand
        {
            get
            {
                if (_cancelCommand == null)
                {
                    _cancelCommand = new DelegateCommand(CancelConnectionExecuted, true);
                }

                return _cancelCommand;
            }
        }

        /// <summary>
        /// Gets the delete connection command.
        /// </summary>
        /// <returns>The delete connection command.</returns>
        public ICommand DoDeleteConnectionCommand
        {
            get
            {
                if (_deleteConnectionCommand == null)
                {
                    _deleteConnectionCommand = new DelegateCommand(DeleteConnectionExecuted, true);
                }

                return _deleteConnectionCommand;
            }
        }

        /// <summary>
        /// Saves the list of configured connections.
        /// </summary>
        public void SaveConnectionExecuted()
        {
            if (ConnectorParameterList != null)
            {
                // The whole list is persisted, including entries that were not edited.
                ConfiguredConnections.SetConfiguredConnections(ConnectorParameterList);
            }
        }

        /// <summary>
        /// Executes the rescan operation and updates the tunneling and routing connector parameters.
        /// </summary>
        public void RescanExecuted()
        {
            // Rescanning refreshes the cached discovery result, which the tunneling and routing
            // getters otherwise reuse.
            Discover();

            TunnelingConnectorParameters = Discovery.GetTunnelingParameters(_discoveryResult);
            RoutingConnectorParameters = Discovery.GetRoutingParameters(_discoveryResult);
        }

        /// <summary>
        /// Executes a new connection.
        /// </summary>
        public void NewConnectionExecuted()
        {
            // A new connection starts as USB with a unique name and is appended and selected so
            // that the editor shows it.
            var parameter = new UsbConnectorParameters(default(KnxUsbDeviceInfo));
            parameter.Name = SearchUniqueName();
            parameter.PreferredAddressToOpen = "15.15.255";
            parameter.DeviceIndex = 0;
            var demoParameter = new DemoParameter(parameter, parameter.Name);
            ConnectorParameterList.Add(demoParameter);
            SelectedConnection = demoParameter;
        }

        /// <summary>
        /// Searches for a unique name for a connection.
        /// </summary>
        /// <returns>A unique name for the connection.</returns>
        private string SearchUniqueName()
        {
            string baseName = "New connection";
            string name = baseName;
            int countNewConnection = 0;
            // The counter is used before it is incremented, so the names tried are "New
            // connection", then "New connection (0)", "New connection (1)" and so on. Stored
            // connections are checked, and so are entries added to the list since the last save.
            while (ConfiguredConnections.GetSpecifiedConnection(name) != null || ConnectorParameterList.Any(p => p.DisplayName == name))
            {
                name = string.Format("{0} ({1})", baseName, countNewConnection);
                countNewConnection++;
            }

            return name;
        }

        /// <summary>
        /// Executes the deletion of the selected connection.
        /// </summary>
        public void DeleteConnectionExecuted()
        {
            if (SelectedConnection != null)
            {
                // Only the first entry equal to the selection is removed.
                ConnectorParameterList.Remove(SelectedConnection);
            }
        }

        /// <summary>
        /// Executes the cancel connection action.
        /// </summary>
        public void CancelConnectionExecuted()
        {
            // Unsaved edits are discarded by reloading the stored configuration into a new list.
            ConnectorParameterList.Clear();
            ConnectorParameterList = ConfiguredConnections.GetConfiguredConnections();
            OnPropertyChanged("ConnectorParameterList");
        }

        /// <summary>
        /// Gets or sets the name of the connection.
        /// </summary>
        /// <value>
        /// The name of the connection.
        /// </value>
        public string ConnectionName
        {
            get
            {
                if (SelectedConnection != null)
                {
                    // If the display name of the selected connection is not null or empty, return it
                    if (!string.IsNullOrEmpty(SelectedConnection.DisplayName))
                    {
                        return SelectedConnection.DisplayName;
                    }

                    // Setting both name and displayed name equal
                    SelectedConnection.DisplayName = SelectedConnection.Name;

                    return SelectedConnection.Name;
                }

                return "";
            }

            set
            {
                if (SelectedConnection != null)
                {
                    // If a new connection is being added, _connectorParameterList is null
                    if (_connectorParameterList == null)
                    {
                        _connectorParameterList = ConnectorParameterList;
                    }

                    DemoParameter? foundConnection =
                        _connectorParameterList!.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        foundConnection.DisplayName = value;
                        // Reassigning the same list raises PropertyChanged for
                        // ConnectorParameterList so that the list view refreshes.
                        ConnectorParameterList = _connectorParameterList;
                    }

                    SelectedConnection.DisplayName = value;
                    OnPropertyChanged("ConnectionName");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IndividualAddress property.
        /// </summary>
        /// <value>
        /// The IndividualAddress representing the preferred address to open.
        /// </value>
        public string IndividualAddress
        {
            get
            {
                if ((SelectedConnection != null) && (SelectedConnection.Parameter is UsbConnectorParameters))
                {
                    return ((UsbConnectorParameters)SelectedConnection.Parameter).PreferredAddressToOpen.ToString();
                }

                return "";
            }

            set
            {
                // For a non-USB selection the value is ignored, but the change notification is
                // still raised.
                if ((SelectedConnection != null) && (SelectedConnection.Parameter is UsbConnectorParameters))
                {
                    ((UsbConnectorParameters)SelectedConnection.Parameter).PreferredAddressToOpen =
                        new IndividualAddress(value);
                }

                OnPropertyChanged("IndividualAddress");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use NAT (Network Address Translation).
        /// </summary>
        /// <value>
        ///   <c>true</c> if NAT is used; otherwise, <c>false</c>.
        /// </value>
        public bool UseNat
        {
            get
            {
                return SelectedConnection != null && SelectedConnection.Parameter is KnxIpTunnelingConnectorParameters
                       && ((KnxIpTunnelingConnectorParameters)SelectedConnection.Parameter).UseNat;
            }

            set
            {
                if (SelectedConnection != null)
                {
                    // This relies on _connectorParameterList having been loaded, which the
                    // constructor does through ConnectorParameterList.
                    DemoParameter? foundConnection =
                        _connectorParameterList!.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        ((KnxIpTunnelingConnectorParameters)foundConnection.Parameter!).UseNat = value;
                        ConnectorParameterList = _connectorParameterList;
                    }

                    ((KnxIpTunnelingConnectorParameters)SelectedConnection.Parameter).UseNat = value;
                    OnPropertyChanged("UseNat");
                }
            }
        }

        /// <summary>
        /// Gets or sets the multicast address for KnxIpSecureRoutingConnectorParameters.
        /// </summary>
        public string MulticastAddress
        {
            get
            {
                if ((SelectedConnection != null) && (SelectedConnection.Parameter is KnxIpSecureRoutingConnectorParameters))
                {
                    return ((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).MulticastAddress;
                }

                // Connections that are not secure routing show the same multicast address that new
                // routing parameters are created with.
                return "224.0.23.12";
            }

            set
            {
                if (SelectedConnection != null)
                {
                    DemoParameter? foundConnection =
                        _connectorParameterList!.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        ((KnxIpSecureRoutingConnectorParameters)foundConnection.Parameter!).MulticastAddress = value;
                        ConnectorParameterList = _connectorParameterList;
                    }

                    ((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).MulticastAddress = value;
                    OnPropertyChanged("MulticastAddress");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether security is available.
        /// </summary>
        public bool IsSecurityAvailable
        {
            get
            {
                // Only secure routing connections carry a group key, so the security options apply
                // only to them.
                return SelectedConnection != null &&
                       SelectedConnection.Parameter is KnxIpSecureRoutingConnectorParameters;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the secure connection is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if the secure connection is enabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsSecureEnabled
        {
            get
            {
                return SelectedConnection != null &&
                       SelectedConnection.Parameter is KnxIpSecureRoutingConnectorParameters && (((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).BackboneKey != null);
            }

            set
            {
                if (SelectedConnection != null)
                {
                    DemoParameter? foundConnection = _connectorParameterList.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        var param = (KnxIpSecureRoutingConnectorParameters)foundConnection.Parameter;
                        if (value)
                        {
                            // Turning security on keeps any group key already set and only falls
                            // back to the default key when there is none.
                            param.BackboneKey ??= new EncryptedBuffer(GetDefaultKey());
                        }
                        else
                        {
                            // A null key is what IsSecureEnabled and GroupKey read as "not
                            // secure", so both notifications below are raised.
                            param.BackboneKey = null;
                        }

                        ConnectorParameterList = _connectorParameterList!;
                    }

                    OnPropertyChanged(nameof(IsSecureEnabled));
                    OnPropertyChanged(nameof(GroupKey));
                }
            }
        }

        /// <summary>
        /// Creates the default group key.
        /// </summary>
        /// <returns>
        /// A 16 byte key holding the values 1 to 16.
        /// </returns>
        internal static byte[] GetDefaultKey()
        {
            // The result is 01 02 03 … 0F 10. As text it reads "01 02 … 0F 10" via
            // GroupKeyByteToString.
            var key = new byte[16];
            for (var i = 0; i < key.Length; i++)
                key[i] = (byte)(i + 1);

            return key;
        }

        /// <summary>
        /// Gets or sets the group key.
        /// </summary>
        public string? GroupKey
        {
            get
            {
                if (SelectedConnection != null && SelectedConnection.Parameter is KnxIpSecureRoutingConnectorParameters && (((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter ).BackboneKey != null))
                {
                    // The decrypted buffer is disposed when the getter returns. Only the hex
                    // string built from it leaves this scope.
                    using var secureBuffer = ((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).BackboneKey.Decrypt();
                    return GroupKeyByteToString((byte[])secureBuffer);
                }

                return null;
            }

            set
            {
                if (SelectedConnection != null)
                {
                    DemoParameter? foundConnection = _connectorParameterList.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        ((KnxIpSecureRoutingConnectorParameters)foundConnection.Parameter).BackboneKey = !string.IsNullOrEmpty(value) ? new EncryptedBuffer(GroupKeyStringToByte(value)) : null;
                        ConnectorParameterList = _connectorParameterList!;
                    }

                    OnPropertyChanged(nameof(IsSecureEnabled));
                    OnPropertyChanged(nameof(GroupKey));
                }
            }
        }

        /// <summary>
        /// Convert the group key string to a byte array.
        /// </summary>
        /// <param name="groupKey">
        /// The group key string to be converted.
        /// </param>
        /// <returns>
        /// A byte array representing the group key.
        /// </returns>
        private byte[]? GroupKeyStringToByte(string groupKey)
        {
            if (string.IsNullOrEmpty(groupKey))
            {
                return null;
            }

            // Tokens are split on single spaces and parsed as hex. Fewer than 16 tokens leave the
            // trailing bytes at zero. More than 16 throw IndexOutOfRangeException, and a token
            // that is not hex throws FormatException.
            var stringArray = groupKey.Split(' ');
            var key = new byte[16];
            for (var i = 0; i < stringArray.Length; i++)
            {
                key[i] = byte.Parse(stringArray[i], System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            return key;
        }

        /// <summary>
        /// Convert a byte array of group key to a string representation.
        /// </summary>
        /// <param name="multicastGroupKey">The byte array of group key to convert.</param>
        /// <returns>A string representation of the group key.</returns>
        private string? GroupKeyByteToString(byte[] multicastGroupKey)
        {
            if (multicastGroupKey == null)
            {
                return null;
            }

            // Example: { 0x01, 0xAB } becomes "01 AB", the same format GroupKeyStringToByte reads
            // back.
            return string.Join(" ", multicastGroupKey.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public string Port
        {
            get
            {
                if (SelectedConnection != null)
                {
                    if (SelectedConnection.Parameter is KnxIpSecureRoutingConnectorParameters)
                    {
                        return ((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).IpPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }

                    if (SelectedConnection.Parameter is KnxIpTunnelingConnectorParameters)
                    {
                        return ((KnxIpTunnelingConnectorParameters)(SelectedConnection.Parameter)).IpPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    }
                }

                return "";
            }

            set
            {
                // With no selection, nothing in the list matches and the setter does nothing.
                DemoParameter? foundConnection = _connectorParameterList!.FirstOrDefault(p => p.Equals(SelectedConnection));

                if (foundConnection != null)
                {
                    if (foundConnection.Parameter is KnxIpTunnelingConnectorParameters)
                    {
                        ((KnxIpTunnelingConnectorParameters)foundConnection.Parameter).IpPort = Convert.ToUInt16(value);
                        ((KnxIpTunnelingConnectorParameters)SelectedConnection.Parameter).IpPort = Convert.ToUInt16(value);
                    }

                    if (foundConnection.Parameter is KnxIpSecureRoutingConnectorParameters)
                    {
                        ((KnxIpSecureRoutingConnectorParameters)foundConnection.Parameter).IpPort = Convert.ToUInt16(value);
                        ((KnxIpSecureRoutingConnectorParameters)SelectedConnection.Parameter).IpPort = Convert.ToUInt16(value);
                    }

                    ConnectorParameterList = _connectorParameterList;
                    OnPropertyChanged("Port");
                }
            }
        }

        /// <summary>
        /// Gets or sets the IP address of the KnxIpTunnelingConnectorParameters object.
        /// </summary>
        public string IpAddress
        {
            get
            {
                if ((SelectedConnection != null) && (SelectedConnection.Parameter is KnxIpTunnelingConnectorParameters))
                {
                    return ((KnxIpTunnelingConnectorParameters)SelectedConnection.Parameter).HostAddress;
                }

                return "";
            }

            set
            {
                if (SelectedConnection != null)
                {
                    DemoParameter? foundConnection =
                        _connectorParameterList!.FirstOrDefault(p => p.Equals(SelectedConnection));

                    if (foundConnection != null)
                    {
                        ((KnxIpTunnelingConnectorParameters)foundConnection.Parameter!).HostAddress = value;
                        ConnectorParameterList = _connectorParameterList;
                    }

                    ((KnxIpTunnelingConnectorParameters)SelectedConnection.Parameter).HostAddress = value;
                    OnPropertyChanged("IpAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the MAC address of the selected connection.
        /// </summary>
        public string MacAddress
        {
            get
            {
                if (SelectedConnection != null)
                {
                    return SelectedConnection.MacAddress;
                }

                return "";
            }

            set
            {
                if (SelectedConnection != null)
                {
                    SelectedConnection.MacAddress = value;
                    OnPropertyChanged("MacAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected connector type.
        /// </summary>
        public ConnectorTypes SelectedConnectorType
        {
            get
            {
                if (SelectedConnection != null)
                {
                    return SelectedConnection.Type;
                }

                return default(ConnectorTypes);
            }

            set
            {
                if (SelectedConnection != null)
                {
                    ChangeSelectedConnection(value);
                    OnPropertyChanged("SelectedConnectorType");
                }
            }
        }

        /// <summary>
        /// Changes the selected connection based on the specified connector type.
        /// </summary>
        /// <param name="value">The connector type to change the selected connection to.</param>
        private void ChangeSelectedConnection(ConnectorTypes value)
        {
            // Switching type replaces the entry rather than converting it, so every type-specific
            // setting of the old entry is dropped and only the display name is carried over.
            if (SelectedConnection.Type != value)
            {
                DemoParameter? foundParameter = ConnectorParameterList.FirstOrDefault(p => p.Equals(SelectedConnection));

                if (foundParameter != null)
                {
                    ConnectorParameters? newParameter = null;

                    switch (value)
                    {
                        case ConnectorTypes.Usb:
                            // Each read of UsbDevices enumerates the interfaces anew, so the check
                            // and the First() call below each run a separate enumeration.
                            if (UsbDevices != null && UsbDevices.Count > 0)
                            {
                                // The first discovered device or interface serves as the template
                                // for the new type. Without one, the defaults below are used.
                                newParameter = UsbDevices.First().Parameter;
                            }
                            else
                            {
                                newParameter = new UsbConnectorParameters();
                            }

                            break;
                        case ConnectorTypes.SecureRouting:
                            if (RoutingConnectorParameters != null && RoutingConnectorParameters.Count > 0)
                            {
                                newParameter = RoutingConnectorParameters.First().Parameter;
                            }
                            else
                            {
                                newParameter = new KnxIpSecureRoutingConnectorParameters("224.0.23.12", new IndividualAddress("0.0.1"));
                            }

                            break;
                        case ConnectorTypes.Tunneling:
                            if (TunnelingConnectorParameters != null && TunnelingConnectorParameters.Count > 0)
                            {
                                newParameter = TunnelingConnectorParameters.First().Parameter;
                            }
                            else
                            {
                                // Tunneling falls back to these values when discovery found no
                                // interface.
                                newParameter = new KnxIpTunnelingConnectorParameters("0.0.0.0", 0, true);
                            }

                            break;
                    }

                    if (newParameter != null)
                    {
                        // The new entry goes to the end of the list, so a changed connection moves
                        // to the last position.
                        var demoParameter = new DemoParameter(newParameter, foundParameter.DisplayName);
                        ConnectorParameterList.Remove(foundParameter);
                        ConnectorParameterList.Add(demoParameter);
                        SelectedConnection = demoParameter;
                    }
                }

            }
        }

        /// <summary>
        /// Represents the connector parameters list.
        /// </summary>
        public ObservableCollection<DemoParameter>? ConnectorParameterList
        {
            get
            {
                if (_connectorParameterList == null)
                {
                    _connectorParameterList = ConfiguredConnections.GetConfiguredConnections();
                }

                return _connectorParameterList;
            }
            set
            {
                _connectorParameterList = value;
                OnPropertyChanged("ConnectorParameterList");
            }
        }

        /// <summary>
        /// Gets or sets the collection of USB devices.
        /// </summary>
        /// <value>
        /// The collection of USB devices.
        /// </value>
        public ObservableCollection<DemoParameter>? UsbDevices
        {
            get
            {
                InitializeUsbDevices();
                return _usbDevices;
            }
            set
            {
                _usbDevices = value;
                OnPropertyChanged("UsbDevices");
            }
        }

        /// <summary>
        /// Gets or sets the collection of DemoParameter objects representing the tunneling connector parameters.
        /// </summary>
        public ObservableCollection<DemoParameter>? TunnelingConnectorParameters
        {
            get
            {
                // Discovery runs only once, on first read. Later reads rebuild the collection from
                // the cached result until RescanExecuted discovers again.
                if (_discoveryResult == null)
                {
                    Discover();
                }

                _tunnelingConnectorParameters = Discovery.GetTunnelingParameters(_discoveryResult);

                return _tunnelingConnectorParameters;
            }
            set
            {
                _tunnelingConnectorParameters = value;
                OnPropertyChanged("TunnelingConnectorParameters");
            }
        }

        /// <summary>
        /// Discovers the devices and assigns the result to the _discoveryResult variable.
        /// </summary>
        private void Discover()
        {
            try
            {
                // The finally block restores the arrow cursor even when discovery throws.
                Mouse.OverrideCursor = Cursors.Wait;
                _discoveryResult = Discovery.Discover();
            }
            finally
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Gets or sets the routing connector parameters.
        /// </summary>
        public ObservableCollection<DemoParameter>? RoutingConnectorParameters
        {
            get
            {
                if (_discoveryResult == null)
                {
                    Discover();
                }

                _routingConnectorParameters = Discovery.GetRoutingParameters(_discoveryResult);
                return _routingConnectorParameters;
            }
            set
            {
                _routingConnectorParameters = value;
                OnPropertyChanged("RoutingConnectorParameters");
            }
        }

        /// <summary>
        /// Initializes the USB devices and adds them to the _usbDevices collection.
        /// </summary>
        private void InitializeUsbDevices()
        {
            // The collection is rebuilt on every read of UsbDevices. Each entry is shown as the
            // preferred address, then a space, then the device name.
            _usbDevices = new ObservableCollection<DemoParameter>();
            foreach (var usbConnectorParameter in UsbDeviceEnumerator.GetAvailableInterfaces())
            {
                _usbDevices.Add(new DemoParameter(usbConnectorParameter,
                    $"{usbConnectorParameter.PreferredAddressToOpen} {usbConnectorParameter.Name}"));
            }
        }

        /// <summary>
        /// Gets or sets the selected connection.
        /// </summary>
        public DemoParameter? SelectedConnection
        {
            get
            {
                return _selectedConnectorParameter;
            }
            set
            {
                _selectedConnectorParameter = value;
                UpdateValues();
                OnPropertyChanged("SelectedConnection");
            }
        }

        /// <summary>
        /// Gets or sets the selected connection and replaces the previous selection in the list.
        /// </summary>
        public DemoParameter? SelectedConnectionChange
        {
            get
            {
                return _selectedConnectorParameter;
            }
            set
            {
                // Every entry equal to the old selection is replaced by the new value. Nothing is
                // replaced when either side is null or both are equal.
                if (_selectedConnectorParameter != null && value != null && !_selectedConnectorParameter.Equals(value))
                {
                    for (int i = 0; i < ConnectorParameterList!.Count; i++)
                    {
                        if (ConnectorParameterList[i].Equals(_selectedConnectorParameter))
                        {
                            ConnectorParameterList[i] = value;
                        }
                    }
                }

                // Going through SelectedConnection also refreshes the bound values via
                // UpdateValues.
                SelectedConnection = value;
                OnPropertyChanged("SelectedConnectionChange");
            }
        }

        /// <summary>
        /// Updates the values of the properties based on the selected connector type.
        /// </summary>
        private void UpdateValues()
        {
            // Setting SelectedConnectorType here takes the same type the switch was entered with,
            // so ChangeSelectedConnection finds no difference and does nothing. Each setter below
            // writes back the value it reads, which mainly raises PropertyChanged for the bound
            // fields.
            switch (SelectedConnectorType)
            {
                case ConnectorTypes.Usb:
                    var usbParameters = SelectedConnection.Parameter as UsbConnectorParameters;
                    if (usbParameters != null)
                    {
                        UpdateConnectionName(usbParameters);
                        SelectedConnectorType = usbParameters.Type;
                        IndividualAddress = usbParameters.PreferredAddressToOpen.ToString();
                    }

                    break;
                case ConnectorTypes.SecureRouting:
                    var secureRoutingParameters = SelectedConnection.Parameter as KnxIpSecureRoutingConnectorParameters;

                    if (secureRoutingParameters != null)
                    {
                        UpdateConnectionName(secureRoutingParameters);
                        SelectedConnectorType = secureRoutingParameters.Type;
                        Port = secureRoutingParameters.IpPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        MulticastAddress = secureRoutingParameters.MulticastAddress;
                        if (secureRoutingParameters.BackboneKey != null)
                        {
                            using var secureBuffer = secureRoutingParameters.BackboneKey.Decrypt();
                            GroupKey = GroupKeyByteToString((byte[])secureBuffer);
                        }
                        else
                        {
                            GroupKey = null;
                        }
                    }

                    break;
                case ConnectorTypes.Tunneling:
                    var tunnelingParameters = SelectedConnection.Parameter as KnxIpTunnelingConnectorParameters;

                    if (tunnelingParameters != null)
                    {
                        UpdateConnectionName(tunnelingParameters);
                        SelectedConnectorType = tunnelingParameters.Type;
                        Port = tunnelingParameters.IpPort.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        IpAddress = tunnelingParameters.IpAddress.ToString();
                        UseNat = tunnelingParameters.UseNat;
                        MacAddress = SelectedConnection.MacAddress;
                    }

                    break;
            }
        }

        /// <summary>
        /// Updates the connection name based on the selected connection.
        /// </summary>
        /// <param name="selectedConnection">The selected connection.</param>
        private void UpdateConnectionName(ConnectorParameters selectedConnection)
        {
            // The display name wins over the parameter's own name. Writing through ConnectionName
            // also updates the matching list entry.
            if (!string.IsNullOrEmpty(SelectedConnection.DisplayName))
            {
                ConnectionName = SelectedConnection.DisplayName;
            }
            else
            {
                ConnectionName = selectedConnection.Name;
            }
        }
    }
}
