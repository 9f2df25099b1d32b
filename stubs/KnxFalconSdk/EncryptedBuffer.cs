// Stand-in for the KNX Falcon SDK (see stubs/KnxFalconSdk/KnxFalconSdk.csproj).
using System;
using System.Security.Cryptography;

namespace Knx.Bus.Cryptography
{
    /// <summary>
    /// A key kept masked in memory; Decrypt hands out a plain copy that is wiped on Dispose.
    /// </summary>
    public sealed class EncryptedBuffer
    {
        private static readonly byte[] Mask = NewMask();
        private readonly byte[] _masked;

        public EncryptedBuffer(byte[] plain)
        {
            _masked = Apply(plain);
        }

        public SecureBuffer Decrypt() => new SecureBuffer(Apply(_masked));

        private static byte[] Apply(byte[] data)
        {
            var result = new byte[data.Length];
            for (var i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ Mask[i % Mask.Length]);
            }

            return result;
        }

        private static byte[] NewMask()
        {
            var mask = new byte[32];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(mask);
            }

            return mask;
        }
    }

    public sealed class SecureBuffer : IDisposable
    {
        private readonly byte[] _plain;

        internal SecureBuffer(byte[] plain)
        {
            _plain = plain;
        }

        public static explicit operator byte[](SecureBuffer buffer) => (byte[])buffer._plain.Clone();

        public void Dispose() => Array.Clear(_plain, 0, _plain.Length);
    }
}
