/*
 * Saves and loads the user's list of bus connections as an XML file, with one Connection element
 * per entry; its Type attribute decides which further attributes are written and read.
 * SetConfiguredConnections replaces the whole file with the list it is given.
 * GetConfiguredConnections builds new connector parameters from the file on every call, so changes
 * to the returned objects are kept only once the list is saved again. GetSpecifiedConnection reads
 * the file again and picks the first entry with a matching display name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using FalconManufacturerDemo.Model;
using Knx.Bus.Common;
using Knx.Bus.Common.Configuration;
using Knx.Bus.Cryptography;

namespace FalconManufacturerDemo
{
    /// <summary>
    /// The stored connections, kept as XML under the user's application data.
    /// </summary>
    public static class ConfiguredConnections
    {
        /// <summary>
        /// The path is worked out on each access, inside a folder of its own under the current
        /// user's application data folder.
        /// </summary>
        private static string FilePath => Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
            "FalconManufacturerDemo", "ConfiguredConnections.xml");

        public static ObservableCollection<DemoParameter> GetConfiguredConnections()
        {
            var connections = new ObservableCollection<DemoParameter>();
            // When nothing has been saved yet, the result is an empty list rather than an error.
            if (!File.Exists(FilePath))
            {
                return connections;
            }

            // Only direct Connection children of the root are read, and a file that is not
            // well-formed XML makes Load throw.
            foreach (var element in XDocument.Load(FilePath).Root!.Elements("Connection"))
            {
                ConnectorParameters parameter;
                // Type holds the enum name written by SetConfiguredConnections, for example
                // "Tunneling". If the attribute is missing, Enum.Parse gets null and throws.
                switch ((ConnectorTypes)Enum.Parse(typeof(ConnectorTypes), (string)element.Attribute("Type")))
                {
                    case ConnectorTypes.Usb:
                        // The stored address text is assigned to PreferredAddressToOpen unchanged.
                        parameter = new UsbConnectorParameters { PreferredAddressToOpen = (string)element.Attribute("IndividualAddress") };
                        break;
                    case ConnectorTypes.Tunneling:
                        // The port goes through int to ushort, so "3671" becomes 3671. UseNat
                        // reads back the "true" or "false" that was written. A missing Port or
                        // UseNat attribute throws.
                        parameter = new KnxIpTunnelingConnectorParameters(
                            (string)element.Attribute("IpAddress"), (ushort)(int)element.Attribute("Port"), (bool)element.Attribute("UseNat"));
                        break;
                    // Every type other than Usb and Tunneling is loaded as secure routing.
                    default:
                        var groupKey = (string?)element.Attribute("GroupKey");
                        // The file stores no individual address for routing, so every loaded
                        // routing entry gets the same fixed address 0.0.1.
                        parameter = new KnxIpSecureRoutingConnectorParameters((string)element.Attribute("MulticastAddress"), new IndividualAddress("0.0.1"))
                        {
                            IpPort = (ushort)(int)element.Attribute("Port"),
                            BackboneKey = groupKey == null ? null : new EncryptedBuffer(groupKey.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray())
                        };
                        break;
                }

                // The name is set after construction because the tunneling and routing
                // constructors take none.
                parameter.Name = (string)element.Attribute("Name");
                connections.Add(new DemoParameter(parameter, (string)element.Attribute("DisplayName"))
                {
                    MacAddress = (string)element.Attribute("MacAddress")
                });
            }

            return connections;
        }

        public static void SetConfiguredConnections(IEnumerable<DemoParameter> connections)
        {
            var root = new XElement("Connections");
            foreach (var connection in connections)
            {
                // A null display name is stored as the connector name, and a null MAC address as
                // an empty attribute.
                var element = new XElement("Connection",
                    new XAttribute("Type", connection.Type),
                    new XAttribute("Name", connection.Name),
                    new XAttribute("DisplayName", connection.DisplayName ?? connection.Name),
                    new XAttribute("MacAddress", connection.MacAddress ?? ""));
                // Parameters of any other type keep only the four shared attributes.
                switch (connection.Parameter)
                {
                    case UsbConnectorParameters usb:
                        element.Add(new XAttribute("IndividualAddress", usb.PreferredAddressToOpen));
                        break;
                    case KnxIpTunnelingConnectorParameters tunneling:
                        element.Add(new XAttribute("IpAddress", tunneling.HostAddress),
                            new XAttribute("Port", tunneling.IpPort), new XAttribute("UseNat", tunneling.UseNat));
                        break;
                    case KnxIpSecureRoutingConnectorParameters routing:
                        element.Add(new XAttribute("MulticastAddress", routing.MulticastAddress), new XAttribute("Port", routing.IpPort));
                        if (routing.BackboneKey != null)
                        {
                            // The decrypted buffer lives only to the end of this if block, and it
                            // is disposed after the key's bytes have been copied into the
                            // attribute text.
                            using var key = routing.BackboneKey.Decrypt();
                            // The key is written as hyphen-separated hex pairs, such as "0A-FF",
                            // which the loader splits again.
                            element.Add(new XAttribute("GroupKey", BitConverter.ToString((byte[])key)));
                        }

                        break;
                }

                root.Add(element);
            }

            // Save needs the folder to exist, and the first save is the one that creates it.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // The file is overwritten, so entries left out of the list are lost.
            new XDocument(root).Save(FilePath);
        }

        /// <summary>
        /// The stored connection shown under this name, or null.
        /// </summary>
        public static DemoParameter? GetSpecifiedConnection(string name) =>
            GetConfiguredConnections().FirstOrDefault(c => c.DisplayName == name);
    }
}
