/*
 * Holds the shared constants: codes for log entry kinds, update modes, controller types and result
 * states, KNX interface object and property identifiers, byte patterns for load events and
 * hardware types, default addresses, and the column indices of a device grid. CUpdateFile uses the
 * controller type codes to choose where the mask, manufacturer and hardware fields sit in an
 * update file's header. It returns kiMaskVersionNotSupported as its rejection value and accepts
 * only the two restart codes as a restart request.
 */
using System;

namespace BrameNex
{
    static class CConstants
    {
        /// <summary>
        /// 1024 * 512 = 524288 bytes. CUpdateFile rejects a used size equal to its buffer length,
        /// so a buffer of this size accepts files from 266 up to 524287 bytes.
        /// </summary>
        public const Int32 kiMaxBufferSize = 1024 * 512; // buffer size in byte

        // Flag informing about type of write (info, error, warning) into log file
        public const UInt16 kuInfo      = 0;
        public const UInt16 kuError     = 1;
        public const UInt16 kuWarning   = 2;

        // Type of update - manual or automatic
        public const UInt16 kuManual    = 0;
        public const UInt16 kuAuto      = 1;
        public const UInt16 kuBoth      = 2;

        // Data types
        public const UInt16 kuUpdateTypeReadError   = 0;
        /// <summary>
        /// The controller type selects the header offsets in CUpdateFile. For XMEGA the mask is at
        /// bytes 0-1, the manufacturer at 2-3 and the hardware type at 4-9. For TM4C each field
        /// moves two bytes later. Any other value, such as kuUpdateTypeReadError, falls to the
        /// default branches of those methods.
        /// </summary>
        public const UInt16 kuControllerTypeXMEGA   = 1;
        public const UInt16 kuControllerTypeTM4C    = 2;
        public const UInt16 kuMaxAPDULengthXMEGA    = 55;
        public const UInt16 kuMaxAPDULengthTM4C     = 239; // according to KNX standard 239 is the maximum // Shall be 239 see ETS limitation ConnectionType=0
        /// <summary>
        /// Values repeat across groups (0 is both kuUpdateDownloadSuccess and kuVerifyFailure), so
        /// a code only has meaning together with the group it was taken from.
        /// </summary>
        public const UInt16 kuUpdateDownloadSuccess = 0;
        public const UInt16 kuUpdateDownloadFailure = 1;
        public const UInt16 kuUpdateDownloadInitialRelease = 2;
        public const UInt16 kuVerifyFailure         = 0;
        public const UInt16 kuVerifyCompletedSuccessfully = 1;

        public const UInt16 kuDefaultRetries            = 3;

        /// <summary>
        /// What CUpdateFile's mask version lookup returns for an unsupported mask.
        /// </summary>
        public const Int32 kiMaskVersionNotSupported    = 7;

        /// <summary>
        /// Interface objects and property IDs read and written during an update (KNX standard).
        /// </summary>
        public const byte kuObjectIndexDevice           = 0;
        public const byte kuObjectIndexApplication      = 3;
        public const byte kuPidLoadStateControl         = 5;
        public const byte kuPidSerialNumber             = 11;
        public const byte kuPidManufacturerId           = 12;
        public const byte kuPidOrderInfo                = 15;
        public const byte kuPidVersion                  = 25;
        public const byte kuPidHardwareType             = 78;

        /// <summary>
        /// Load events written to the load state control: unload, load completed.
        /// </summary>
        public static readonly byte[] kauLoadEventUnload        = new byte[] { 0x04 };
        public static readonly byte[] kauLoadEventLoadCompleted = new byte[] { 0x02 };

        /// <summary>
        /// How often and how far apart a restarted device is asked until it answers again.
        /// </summary>
        public const Int32 kiRestartWaitAttempts        = 30;
        /// <summary>
        /// 30 attempts at 1000 ms apart give a restarted device about 30 seconds, plus the time of
        /// the requests themselves, to answer.
        /// </summary>
        public const Int32 kiRestartWaitIntervalMs      = 1000;

        /// <summary>
        /// Update server: timeout of the connection check and the index of products by hardware type.
        /// </summary>
        public const Int32 kiServerTimeoutMs            = 5000;
        public const string kzUpdateIndexFile           = "UpdateIndex.json";

        /// <summary>
        /// Success is 0, and each failure code names the stage that failed, numbered in the order
        /// the stages run.
        /// </summary>
        public const UInt16 kuUpdateSuccess             = 0;
        public const UInt16 kuUpdatePreparationError    = 1;
        public const UInt16 kuUpdateTransmissionError   = 2;
        public const UInt16 kuUpdatePostProcessingError = 3;
        public const UInt16 kuUpdateInstallationError   = 4;
        public const UInt16 kuUpdateVerificationError   = 5;

        /// <summary>
        /// bfnCompareHardwareType compares only byte 3 for this case. A pair where one side has
        /// this value and the other has kauHardwareTypePS960HW1[3] counts as a match in either
        /// direction, whatever the other five bytes hold.
        /// </summary>
        public const byte kuSerialNumberPowerSupply960HW2 = 0x11; // ProductSerialNumber = 17 = PS960HW2 Red Plastic Box

        public static readonly string kzToolManufacturer = "";

        public static readonly byte[] kauLoadStateLoaded    = new byte[] { 0x01 };
        public static readonly byte[] kauLoadStateUnloaded  = new byte[1];

        public static readonly byte[] kauPropertyReadError = new byte[] {0xff};
        public static readonly byte[] kauMemoryReadError = new byte[1];

        /// <summary>
        /// Manufacturer IDs are two bytes, high byte first. ifnGetManufacturer checks the same two
        /// pairs, and bfnCompareManufacturer compares such an array with SequenceEqual against the
        /// two header bytes.
        /// </summary>
        public static readonly byte[] kauManufacturerIDCalrelio = new byte[] { 0x00, 0xa6 };
        public static readonly byte[] kauManufacturerIDFennorio = new byte[] { 0x00, 0x04 };

        public static readonly byte[] kauDefaultDeviceVersion = new byte[2];
        public static readonly byte[] kauHardwareTypeKNXnetIPRouter = new byte[6];
        public static readonly byte[] kauHardwareTypeKNXnetIPInterface = new byte[6];
        /// <summary>
        /// Each hardware type must be six bytes long, because CUpdateFile copies six header bytes
        /// and compares them whole. ufnGetHardwareTypeUpdateFile returns only byte 3, the byte in
        /// which these patterns differ.
        /// </summary>
        public static readonly byte[] kauHardwareTypePS960HW1 = { 0x00, 0x00, 0x00, 0x03, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeMeTa = new byte[] { 0x00, 0x00, 0x00, 0x0b, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeRita = new byte[] { 0x00, 0x00, 0x00, 0x04, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeSecureRouter = new byte[] { 0x00, 0x00, 0x00, 0x13, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeSecureInterface = new byte[] { 0x00, 0x00, 0x00, 0x14, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeSecureRouterFennorio = new byte[] { 0x00, 0x00, 0x00, 0x15, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeSecureInterfaceFennorio = new byte[] { 0x00, 0x00, 0x00, 0x16, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeFennorioKombiPsInterface = new byte[] { 0x00, 0x00, 0x00, 0x22, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeFennorioKombiPsLogic = new byte[] { 0x00, 0x00, 0x00, 0x21, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeFennorioEnergiesensor = new byte[] { 0x00, 0x00, 0x00, 0x0e, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeSecureCoupler = new byte[] { 0x00, 0x00, 0x00, 0x23, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeFennorioRas = new byte[] { 0x00, 0x00, 0x00, 0x24, 0x00, 0x01 };
        public static readonly byte[] kauHardwareTypeTimeServer = new byte[] { 0x00, 0x00, 0x00, 0x25, 0x00, 0x01 };

        /// <summary>
        /// Default individual addresses in dotted area.line.device form, one each for interfaces,
        /// for routers and couplers, and for all other devices.
        /// </summary>
        public const string zDefaultPaInterface = "15.15.1";
        public const string zDefaultPaRouterAndCoupler = "15.15.0";
        public const string zDefaultPaOtherDevices = "15.15.255";

        /// <summary>
        /// ufnGetUpdateDeviceRestartBehaviour returns header byte 42 only when it equals one of
        /// these two codes. The file must also not come from a tool version with first byte 0 and
        /// second byte below 3. Otherwise it returns 0.
        /// </summary>
        public const UInt16 kuRestartWithoutFactoryReset = 3; // = 0x03
        public const UInt16 kuRestartWithFactoryReset = 4;    // = 0x04

        public const UInt16 kuDataGridViewNumberOfColumns = 11; // must be one above maximum kuIndexx

        /// <summary>
        /// Indices run from 0 to 10 without gaps, one per grid column. Adding a column needs the
        /// next free index and an increase of kuDataGridViewNumberOfColumns.
        /// </summary>
        public const UInt16 kuIndexInstalUpdate = 0;
        public const UInt16 kuIndexAddress = 1;
        public const UInt16 kuIndexProductName = 2;
        public const UInt16 kuIndexOrderNumber = 3;
        public const UInt16 kuIndexSerialNumber = 4;
        public const UInt16 kuIndexDeviceVersion = 5;
        public const UInt16 kuIndexAvailableVersion = 6;
        public const UInt16 kuIndexLoadState = 7;
        public const UInt16 kuIndexStatus = 8;
        public const UInt16 kuIndexTransmissionProgress = 9;
        public const UInt16 kuIndexInstallationProgress = 10;
    }
}
