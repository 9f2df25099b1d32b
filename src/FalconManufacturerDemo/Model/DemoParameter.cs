using Knx.Bus.Common.Configuration;

namespace FalconManufacturerDemo.Model
{
    /// <summary>
    /// A connection as the connection manager lists it: the connector parameters with the name
    /// the user gave it and, for KNX IP, the interface's MAC address.
    /// </summary>
    public class DemoParameter
    {
        public DemoParameter(ConnectorParameters parameter, string displayName)
        {
            Parameter = parameter;
            DisplayName = displayName;
        }

        public ConnectorParameters? Parameter { get; }

        public string DisplayName { get; set; }

        public string Name => Parameter?.Name ?? "";

        public ConnectorTypes Type => Parameter!.Type;

        public string MacAddress { get; set; } = "";
    }
}
