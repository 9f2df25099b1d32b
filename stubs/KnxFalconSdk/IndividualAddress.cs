// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj).
using System;

namespace Knx.Bus.Common
{
    /// <summary>
    /// A KNX individual address "area.line.device" (4, 4 and 8 bits).
    /// </summary>
    public struct IndividualAddress : IEquatable<IndividualAddress>
    {
        private readonly ushort _value;

        public IndividualAddress(string address)
        {
            var parts = address.Split('.');
            if (parts.Length != 3)
            {
                throw new FormatException($"'{address}' is not an individual address (area.line.device).");
            }

            int area = int.Parse(parts[0]), line = int.Parse(parts[1]), device = int.Parse(parts[2]);
            if (area > 15 || line > 15 || device > 255 || area < 0 || line < 0 || device < 0)
            {
                throw new FormatException($"'{address}' is out of range.");
            }

            _value = (ushort)((area << 12) | (line << 8) | device);
        }

        public static implicit operator IndividualAddress(string address) => new IndividualAddress(address);

        public bool Equals(IndividualAddress other) => _value == other._value;

        public override bool Equals(object obj) => obj is IndividualAddress other && Equals(other);

        public override int GetHashCode() => _value;

        public override string ToString() => $"{_value >> 12}.{(_value >> 8) & 0x0f}.{_value & 0xff}";
    }
}
