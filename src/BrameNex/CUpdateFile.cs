using System;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace BrameNex
{
    /// <summary>
    /// Holds a loaded update file in a fixed buffer and checks its header against the target
    /// device. Type 1 headers start at byte 0 and type 2 headers at byte 2, so every field is
    /// shifted by 2 for type 2.
    /// </summary>
    class CUpdateFile
    {
        // Public variables
        public byte[] aiBuffer;

        // Local variables
        private Int32 iUsedBufferSize;


        // Constructor
        public CUpdateFile(Int32 iBufferSize)
        {
            aiBuffer = new byte[iBufferSize];
        }

        // Public methods
        public Int32 IUsedBufferSize
        {
            get
            {
                return iUsedBufferSize;
            }

            set
            {
                // Sizes outside 1..buffer length are stored as 0, which bfnValidUpdate then
                // rejects because it is below 266.
                if ((value > 0) && (value <= aiBuffer.GetLength(0)))
                {
                    iUsedBufferSize = value;
                }
                else
                {
                    iUsedBufferSize = 0;
                }
            }
        }

        /// <summary>
        /// Gets the mask version index of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <returns></returns>
        internal Int32 ifnGetMaskVersion(UInt16 uUpdateType)
        {
            UInt16 uIndex = 0;
            UInt16 uIndexVersion = 0;

            // Type 1 reads the mask version from bytes 0-1, type 2 from bytes 2-3; any other type
            // compares byte 0 with itself, which never matches a pair with different bytes.
            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {
                uIndex = 0;
                uIndexVersion = 1;

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {
                uIndex = 2;
                uIndexVersion = 3;

            }
            else
            {
                uIndex = 0;
                uIndexVersion = 0;
            }

            if ((aiBuffer[uIndex] == 0x07) && (aiBuffer[uIndexVersion] == 0x05)) // 07 05
            {
                return 1;
            }

            if ((aiBuffer[uIndex] == 0x00) && (aiBuffer[uIndexVersion] == 0x21)) // 0x21 = 0033
            {
                return 0;
            }

            if ((aiBuffer[uIndex] == 0x09) && (aiBuffer[uIndexVersion] == 0x1a)) // 09 1a
            {
                return 2;
            }

            if ((aiBuffer[uIndex] == 0x09) && (aiBuffer[uIndexVersion] == 0xa1)) // 09 a1
            {
                return 3;
            }

            if ((aiBuffer[uIndex] == 0x09) && (aiBuffer[uIndexVersion] == 0x12)) // 09 12
            {
                return 4;
            }
            if ((aiBuffer[uIndex] == 0x71) && (aiBuffer[uIndexVersion] == 0x76)) // 71 76
            {
                return 5;
            }

            if ((aiBuffer[uIndex] == 0x07) && (aiBuffer[uIndexVersion] == 0xb0)) // 07 B0
            {
                return 6;
            }


            // kiMaskVersionNotSupported (7) is the sentinel that bfnValidUpdate tests for, so new
            // masks need a different return value.
            return CConstants.kiMaskVersionNotSupported; // Mask version not supported!

        }

        /// <summary>
        /// Gets the manufacturer index of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <returns></returns>
        private Int32 ifnGetManufacturer(UInt16 uUpdateType)
        {
            UInt16 uIndexHI = 0;
            UInt16 uIndexLO = 0;

            // Manufacturer ID sits right after the mask version: bytes 2-3 for type 1, bytes 4-5
            // for type 2.
            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {
                uIndexHI = 2;
                uIndexLO = 3;

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {
                uIndexHI = 4;
                uIndexLO = 5;

            }

            else
            {
                uIndexHI = 0;
                uIndexLO = 0;
            }


            if ((aiBuffer[uIndexHI] == 0x00) && (aiBuffer[uIndexLO] == 0xA6))
            {
                return 0; // Calrelio
            }

            if ((aiBuffer[uIndexHI] == 0x00) && (aiBuffer[uIndexLO] == 0x04))
            {
                return 1; // Fennorio
            }

            if ((aiBuffer[uIndexHI] == 0x01) && (aiBuffer[uIndexLO] == 0x98))
            {
                return 2; // all other
            }

            // 3 is the sentinel bfnValidUpdate rejects; 0-2 are accepted.
            return 3; // Manufacturer not supported
        }

        /// <summary>
        /// Gets the update tool version of the update file.
        /// </summary>
        /// <returns></returns>
        private byte[] ufnGetUpdateToolVersion()
        {

            byte[] auUpdateToolVersion = new byte[2];

            // The first two bytes are read as a tool version for every update type, with no type-2
            // offset.
            Array.Copy(aiBuffer, 0, auUpdateToolVersion, 0, 2);

            return auUpdateToolVersion;
        }


        /// <summary>
        /// Gets the device restart behaviour requested by the update file.
        /// </summary>
        /// <returns></returns>
        public UInt16 ufnGetUpdateDeviceRestartBehaviour()
        {
            
            byte[] auToolVersion = ufnGetUpdateToolVersion() ;
            // Tool versions 0.0 to 0.2 carry no restart field, so byte 42 is ignored for them;
            // e.g. version {0x00, 0x02} gives 0.
            if (auToolVersion[0] == 0 && auToolVersion[1] < 3)
            {
                return 0;
            }
            else
            {
                if (aiBuffer[42] == CConstants.kuRestartWithoutFactoryReset || aiBuffer[42] == CConstants.kuRestartWithFactoryReset)
                {
                    return aiBuffer[42];
                }
                else
                {
                    return 0;
                }
            }
        }


        /// <summary>
        /// Checks whether the update file is valid.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <returns></returns>
        public bool bfnValidUpdate(UInt16 uUpdateType)
        {
            // Check size of update file
            if ((iUsedBufferSize < 266) || (iUsedBufferSize == aiBuffer.GetLength(0)))
            {
                // File size incorrect
                MessageBox.Show("Wrong file size. Please select other update file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Check mask version
            if (ifnGetMaskVersion(uUpdateType) == CConstants.kiMaskVersionNotSupported)
            {
               // Mask version not supported
                MessageBox.Show("Mask version not supported. Please select other update file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // Check manufacturer
            Int32 iManufactur = ifnGetManufacturer(uUpdateType);
            if (iManufactur == 3)
            {
                // Manufacturer not supported
                MessageBox.Show("Manufacturer not supported. Please select other update file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // return true
            return true;
        }


        /// <summary>
        /// Compares the mask version of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <param name="zMaskVersion">The z mask version.</param>
        /// <returns></returns>
        public bool bfnCompareMaskVersion(UInt16 uUpdateType, string zMaskVersion)
        {

            // For any type other than 1 or 2 this stays {0, 0}.
            byte[] auMaskVersion = new byte[2];

            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {

                Array.Copy(aiBuffer, 0, auMaskVersion, 0, 2);

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {

                Array.Copy(aiBuffer, 2, auMaskVersion, 0, 2);
            }

            try
            {
                // Compares decimal digit strings without separators or padding; e.g. bytes 0x07
                // 0x05 become "75", and 0x00 0x21 becomes "033".
                if (zMaskVersion.Equals(auMaskVersion[0].ToString() + auMaskVersion[1].ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// Compares the manufacturer of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <param name="aiManufacturer">The ai manufacturer.</param>
        /// <returns></returns>
        public bool bfnCompareManufacturer(UInt16 uUpdateType, byte[] aiManufacturer)
        {
            // For any type other than 1 or 2 this stays {0, 0}.
            byte[] auManufacturer = new byte[2];


            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {
                Array.Copy(aiBuffer, 2, auManufacturer, 0, 2);

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {
                Array.Copy(aiBuffer, 4, auManufacturer, 0, 2);
            }

            try
            {
                if (aiManufacturer.SequenceEqual(auManufacturer))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }
        


        /// <summary>
        /// Compares the hardware type of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <param name="aiHardwareType">Type of the ai hardware.</param>
        /// <returns></returns>
        public bool bfnCompareHardwareType(UInt16 uUpdateType, byte[] aiHardwareType)
        {
            byte[] auHardwareType = new byte[6];
            // This preset keeps the type-1 offset (bytes 4-9) for any type other than 1 or 2; type
            // 2 overwrites it with bytes 6-11.
            Array.Copy(aiBuffer, 4, auHardwareType, 0, 6);

            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {
                Array.Copy(aiBuffer, 4, auHardwareType, 0, 6);

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {
                Array.Copy(aiBuffer, 6, auHardwareType, 0, 6);
            }


            try
            {
                // Check if hardware type is the same
                if (aiHardwareType.SequenceEqual(auHardwareType))
                {
                    // Return true
                    return true;
                }
                // hardware type is not exactly the same; maybe PowerSupply960HW1 or HW2
                if ((aiHardwareType[3] == CConstants.kauHardwareTypePS960HW1[3] && auHardwareType[3] == CConstants.kuSerialNumberPowerSupply960HW2) || 
                    (aiHardwareType[3] == CConstants.kuSerialNumberPowerSupply960HW2 && auHardwareType[3] == CConstants.kauHardwareTypePS960HW1[3]))
                {
                    // Hardware type is not exatly the same -> PowerSupply960HW1 and PowerSupply960HW2
                    return true;
                }
                else
                {
                    // Return false
                    return false;
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Gets the hardware type of the update file.
        /// </summary>
        /// <param name="uUpdateType">Type of the u update.</param>
        /// <returns></returns>
        public UInt16 ufnGetHardwareTypeUpdateFile(UInt16 uUpdateType)
        {
            byte[] auHardwareType = new byte[6];
            // Same offsets as bfnCompareHardwareType: bytes 4-9 by default and for type 1, bytes
            // 6-11 for type 2.
            Array.Copy(aiBuffer, 4, auHardwareType, 0, 6);

            if (uUpdateType == CConstants.kuControllerTypeXMEGA)
            {
                Array.Copy(aiBuffer, 4, auHardwareType, 0, 6);

            }
            else if (uUpdateType == CConstants.kuControllerTypeTM4C)
            {
                Array.Copy(aiBuffer, 6, auHardwareType, 0, 6);
            }

            // Only byte 3 is returned; it is the byte that tells the device kinds in CConstants
            // apart.
            return auHardwareType[3];
        }
    }
}
