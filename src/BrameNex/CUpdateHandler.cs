/*
 * Carries out the bus side of both update modes on worker threads that the form starts. In manual
 * mode one update file is read, then ufnUpdateDevice sends it to a single address. In automatic
 * mode address ranges are scanned and each answering device is matched against the update server's
 * index. Files are downloaded into a local folder, and later the ticked devices are updated one
 * after another. All bus tasks share one lazily opened KnxBus, the scanned device list and the
 * last loaded update file, each failure leaves its text in zUpdateResultMessage, and the worker
 * loops stop early once bAbortKNXThread is set.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Knx.Bus.Common;
using Knx.Bus.Common.Configuration;
using Knx.Bus.Common.KnxIp;
using Knx.Falcon;
using Knx.Falcon.ManufacturerSdk;
using Knx.Falcon.Sdk;
using Newtonsoft.Json;

namespace BrameNex
{
    /// <summary>
    /// Bus work of both modes: reads update files, keeps the bus connection and updates, scans
    /// and refreshes devices. The thread methods reach the form only through CMainForm's public
    /// members, touching controls through Invoke.
    /// </summary>
    public class CUpdateHandler
    {
        /// <summary>
        /// A supported device found by the line scan, in the order of the device table columns.
        /// </summary>
        public struct SCalrelioDevice
        {
            public bool bInstalUpdate;
            public string zAddress;
            public string zDeviceName;
            public string zOrderNumber;
            public string zSerialNumber;
            public string zDeviceVersionAndRevision;
            public string zOnlineUpdateVersionAndRevision;
            public string zLoadstate;
            public string zStatus;
            /// <summary>
            /// Cleared only when the scan downloaded a file whose version is newer than the
            /// device's; every other outcome keeps it set.
            /// </summary>
            public bool bBlockUpdate;
            /// <summary>
            /// Local path of the product's downloaded file. It stays null when the index has no
            /// entry for the hardware type or the download failed. It is set but still blocked when
            /// the device is already current.
            /// </summary>
            public string zUpdateFilePath;
        }

        /// <summary>
        /// One product of the update server's index (UpdateIndex.json), filled by Newtonsoft.Json
        /// by name. HardwareType is written as six hex bytes, e.g. "00 00 00 15 00 01".
        /// </summary>
        public struct SUpdateIndexJson
        {
            public string HardwareType;
            public string ProductName;
            public string Version;
            /// <summary>
            /// UpdateFile and Changelog are file names: each is appended to the server base address
            /// to download it and combined with the product folder to store it.
            /// </summary>
            public string UpdateFile;
            public string Changelog;
        }

        /// <summary>
        /// Transfer settings of one update: the expert controls, or the defaults of the update type.
        /// </summary>
        internal struct STransferSettings
        {
            public UInt16 uApduLength;
            /// <summary>
            /// Counts extra attempts after the first write of a piece, so 3 means up to 4 writes.
            /// </summary>
            public UInt16 uRetries;
            public bool bFastMode;
            public bool bUnloadDevice;
        }

        /// <summary>
        /// Set outside the worker thread and polled between transfer pieces, restart probes and
        /// scanned addresses; volatile so each poll sees the latest value.
        /// </summary>
        public volatile bool bAbortKNXThread;
        public bool bExpertModeActivated;
        public bool bSecureActivated;
        public bool bValidUpdate;
        public Thread tKNXThread;

        /// <summary>
        /// The fifteen hardware types a scan accepts. Each is compared byte by byte with the
        /// device's hardware type property, and the device must also carry one of the two accepted
        /// manufacturer IDs.
        /// </summary>
        private static readonly byte[][] aauSupportedHardwareTypes = new byte[][]
        {
            CConstants.kauHardwareTypeKNXnetIPRouter, CConstants.kauHardwareTypeKNXnetIPInterface, CConstants.kauHardwareTypePS960HW1,
            CConstants.kauHardwareTypeMeTa, CConstants.kauHardwareTypeRita, CConstants.kauHardwareTypeSecureRouter,
            CConstants.kauHardwareTypeSecureInterface, CConstants.kauHardwareTypeSecureRouterFennorio, CConstants.kauHardwareTypeSecureInterfaceFennorio,
            CConstants.kauHardwareTypeFennorioKombiPsInterface, CConstants.kauHardwareTypeFennorioKombiPsLogic, CConstants.kauHardwareTypeFennorioEnergiesensor,
            CConstants.kauHardwareTypeSecureCoupler, CConstants.kauHardwareTypeFennorioRas, CConstants.kauHardwareTypeTimeServer
        };

        private CMainForm tMainForm;
        private CUpdateFile tUpdateFile;
        /// <summary>
        /// Starts as the read-error code and is replaced by every ufnReadUpdateFile call that gets
        /// past the dialog, including a failed read. ufnUpdateDevice uses it for all file
        /// comparisons and for the APDU limit.
        /// </summary>
        private UInt16 uUpdateType = CConstants.kuUpdateTypeReadError;
        private string zKnxkeysFilePath = "";
        /// <summary>
        /// Opened by the first bus task through tfnGetBusConnection and kept for all later tasks
        /// until vfnResetBusConnection disposes it.
        /// </summary>
        private KnxBus tKnxBus;
        private string zUpdateResultMessage = "";
        /// <summary>
        /// Only vfnClearCalrelioDeviceArray empties this list. ufnDownloadUpdate looks in it to
        /// skip downloads already made, and vfnInstalSelectedUpdates finds the file of each ticked
        /// device here.
        /// </summary>
        private List<SCalrelioDevice> atCalrelioDevices = new List<SCalrelioDevice>();

        public CUpdateHandler(CMainForm tForm)
        {
            tMainForm = tForm;
        }

        #region UPDATE FILE & KEYRING
        /// <summary>
        /// Reads an update file: an empty path asks for it (manual mode), otherwise the given file
        /// is read (automatic mode). Decides bValidUpdate and enables Transmit only for a valid file.
        /// </summary>
        /// <returns>update type 1 (XMEGA) or 2 (TM4C), kuUpdateTypeReadError when unreadable</returns>
        public UInt16 ufnReadUpdateFile(string zPath)
        {
            // The empty string, not null, selects the dialog. A cancelled dialog returns the
            // read-error code before tUpdateFile, the labels or bValidUpdate change.
            if (zPath == "")
            {
                OpenFileDialog tDialog = new OpenFileDialog();
                tDialog.Title = "Select update file";
                if (tDialog.ShowDialog() != DialogResult.OK)
                {
                    return CConstants.kuUpdateTypeReadError;
                }
                zPath = tDialog.FileName;
            }

            // A new buffer is created for each read. A file longer than kiMaxBufferSize keeps only
            // its first kiMaxBufferSize bytes, and the copied bytes decide the type and validity.
            tUpdateFile = new CUpdateFile(CConstants.kiMaxBufferSize);
            try
            {
                byte[] auFile = File.ReadAllBytes(zPath);
                tUpdateFile.IUsedBufferSize = Math.Min(auFile.Length, tUpdateFile.aiBuffer.Length);
                Array.Copy(auFile, tUpdateFile.aiBuffer, tUpdateFile.IUsedBufferSize);
                // Type detection runs first because the validity check depends on the detected
                // type.
                uUpdateType = ufnGetUpdateType(tUpdateFile);
                bValidUpdate = tUpdateFile.bfnValidUpdate(uUpdateType);
            }
            catch (Exception tException)
            {
                uUpdateType = CConstants.kuUpdateTypeReadError;
                bValidUpdate = false;
                // The message box is shown on the calling thread, which is why the automatic mode
                // calls this method through Invoke.
                tMainForm.vfnShowMessageBox(CConstants.kuError, "Update file " + zPath + " could not be read:\n" + tException.Message);
            }

            // The path label and the Transmit button are updated on every outcome except a
            // cancelled dialog, so reading an invalid file disables Transmit.
            tMainForm.tfnGettLabelManualModeUpdatepath().Text = zPath;
            tMainForm.tfnGettButtonManualModeTransmit().Enabled = bValidUpdate;
            if (bValidUpdate)
            {
                tMainForm.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuManual, "Update file " + Path.GetFileName(zPath) + " (type " + uUpdateType + ") selected. Enter the individual address and click 'Transmit ...'.");
            }
            // A file whose type was detected but that fails the validity check still returns the
            // read-error code.
            return bValidUpdate ? uUpdateType : CConstants.kuUpdateTypeReadError;
        }

        /// <summary>
        /// Type 2 files start with a two-byte tool version, so their mask version is in bytes 2-3;
        /// type 1 files have it in bytes 0-1 and the manufacturer ID in bytes 2-3.
        /// </summary>
        internal static UInt16 ufnGetUpdateType(CUpdateFile tFile)
        {
            // TM4C is tried first. A file is tried as XMEGA only when its bytes give no supported
            // mask version in the TM4C layout, and a file that fits neither layout yields the
            // read-error code.
            if (tFile.ifnGetMaskVersion(CConstants.kuControllerTypeTM4C) != CConstants.kiMaskVersionNotSupported)
            {
                return CConstants.kuControllerTypeTM4C;
            }
            if (tFile.ifnGetMaskVersion(CConstants.kuControllerTypeXMEGA) != CConstants.kiMaskVersionNotSupported)
            {
                return CConstants.kuControllerTypeXMEGA;
            }
            return CConstants.kuUpdateTypeReadError;
        }

        /// <summary>
        /// Asks for the .knxkeys keyring of secure mode and shows its path.
        /// </summary>
        public void vfnReadKnxkeysFile()
        {
            OpenFileDialog tDialog = new OpenFileDialog();
            tDialog.Title = "Select knxkeys file";
            tDialog.Filter = "KNX keyring (*.knxkeys)|*.knxkeys|All files (*.*)|*.*";
            if (tDialog.ShowDialog() == DialogResult.OK)
            {
                zKnxkeysFilePath = tDialog.FileName;
                tMainForm.tfnGettLabelManualModeKnxkeysPath().Text = zKnxkeysFilePath;
            }
        }
        #endregion

        #region BUS CONNECTION
        /// <summary>
        /// Opens the bus connection on first use: the first KNX USB interface, or in secure mode a
        /// KNX IP Secure tunnel with the keyring, its password and the tunnel address of the form.
        /// </summary>
        /// <returns>the connection, or null with the reason in zUpdateResultMessage</returns>
        private KnxBus tfnGetBusConnection()
        {
            // Once connected, the same bus is returned to every caller. A failed attempt leaves
            // the field null, so the next call tries again.
            if (tKnxBus != null)
            {
                return tKnxBus;
            }
            try
            {
                ConnectorParameters tParameters;
                if (bSecureActivated)
                {
                    // Checked before discovery, so secure mode without a keyring fails without
                    // touching the network.
                    if (zKnxkeysFilePath == "")
                    {
                        zUpdateResultMessage = "Secure mode: please select a knxkeys file first.";
                        return null;
                    }
                    // This runs on worker threads, so the password and the tunnel address are read
                    // from the controls through one Invoke call.
                    string[] azSecure = (string[])tMainForm.Invoke(new Func<string[]>(() => new string[] { tMainForm.tfnGettTextBoxManualModeSecurePassword().Text, tMainForm.zfnGetDotSeparatedSecureTunnelAddress() }));
                    // Uses the first discovered interface that reports tunnelling support, in
                    // discovery order.
                    DiscoveryResult tInterface = new DiscoveryClient().Discover().FirstOrDefault(t => t.SupportsTunneling);
                    if (tInterface == null)
                    {
                        zUpdateResultMessage = "Secure mode: no KNX IP interface found for tunnelling.";
                        return null;
                    }
                    KnxIpTunnelingConnectorParameters tTunneling = new KnxIpTunnelingConnectorParameters(tInterface.IpAddress.ToString(), tInterface.IpPort, false);
                    // Any exception from loading the keyring data here, or from Connect below, is
                    // turned into the connection-failed message by the catch.
                    tTunneling.LoadSecurityData(zKnxkeysFilePath, azSecure[0], new IndividualAddress(azSecure[1]));
                    tParameters = tTunneling;
                }
                else
                {
                    // Without secure mode, the first USB interface the enumerator lists is used.
                    tParameters = UsbDeviceEnumerator.GetAvailableInterfaces().FirstOrDefault();
                    if (tParameters == null)
                    {
                        zUpdateResultMessage = "No KNX USB interface found.";
                        return null;
                    }
                }
                KnxBus tBus = new KnxBus(tParameters);
                tBus.Connect();
                // The field is stored only after Connect succeeds, so a bus that failed to connect
                // is never cached.
                tKnxBus = tBus;
                return tKnxBus;
            }
            catch (Exception tException)
            {
                zUpdateResultMessage = "Bus connection failed: " + tException.Message;
                return null;
            }
        }

        /// <summary>
        /// Closes the bus connection; the next bus task opens it with the current settings.
        /// </summary>
        public void vfnResetBusConnection()
        {
            // Disposing and clearing the bus makes the next tfnGetBusConnection build a fresh
            // connection from the current secure settings and keyring.
            if (tKnxBus != null)
            {
                tKnxBus.Dispose();
                tKnxBus = null;
            }
        }
        #endregion

        #region UPDATE OF ONE DEVICE
        /// <summary>
        /// Transfer settings: without expert mode the defaults of the update type (fast mode,
        /// unload), with it the expert controls, the APDU length capped at the type's maximum.
        /// Runs on the UI thread.
        /// </summary>
        internal STransferSettings tfnGetTransferSettings(UInt16 uType)
        {
            STransferSettings tSettings;
            // The type's APDU maximum serves as the default in normal mode and as a cap in expert
            // mode, where a larger control value is cut down to it.
            UInt16 uMaxApduLength = (uType == CConstants.kuControllerTypeTM4C) ? CConstants.kuMaxAPDULengthTM4C : CConstants.kuMaxAPDULengthXMEGA;
            if (bExpertModeActivated)
            {
                // NumericUpDown.Value is decimal, so Math.Min compares decimals. The result fits
                // UInt16 because it never exceeds a UInt16 maximum.
                tSettings.uApduLength = (UInt16)Math.Min(uMaxApduLength, tMainForm.tfnGettNumUpDownExpertModeAPDULength().Value);
                tSettings.uRetries = (UInt16)tMainForm.tfnGettNumUpDownExpertModeRetries().Value;
                // Selecting extended memory write turns on fast mode, which makes the transfer use
                // WriteMemoryExtended instead of WriteUserMemory.
                tSettings.bFastMode = tMainForm.tfnGettRadioButtonExpertModeExtendedMemoryWrite().Checked;
                tSettings.bUnloadDevice = tMainForm.tfnGettCheckBoxExpertModeUnloadDevice().Checked;
            }
            else
            {
                tSettings.uApduLength = uMaxApduLength;
                tSettings.uRetries = CConstants.kuDefaultRetries;
                tSettings.bFastMode = true;
                tSettings.bUnloadDevice = true;
            }
            return tSettings;
        }

        /// <summary>
        /// Sends the loaded update file to one device in five phases: preparation, transmission,
        /// post-processing, installation, verification.
        /// </summary>
        /// <returns>kuUpdateSuccess or the kuUpdate… code of the phase that failed; the message
        /// is in zUpdateResultMessage</returns>
        private UInt16 ufnUpdateDevice(string zAddress, UInt16 uMode)
        {
            // Settings are read once, through Invoke because they come from controls. Changing the
            // form during an update therefore does not affect that update.
            STransferSettings tSettings = (STransferSettings)tMainForm.Invoke(new Func<STransferSettings>(() => tfnGetTransferSettings(uUpdateType)));
            IndividualAddress tAddress = new IndividualAddress(zAddress);
            byte[][] aauIdentity;

            // 1. Preparation
            vfnReportPhase(uMode, zAddress, "Preparation: checking device " + zAddress + " ...");
            KnxBus tBus = tfnGetBusConnection();
            if (tBus == null)
            {
                // tfnGetBusConnection has already put the reason into zUpdateResultMessage, so
                // ufnFail is not needed here.
                return CConstants.kuUpdatePreparationError;
            }
            try
            {
                // This identity is kept and compared with a second read during verification.
                aauIdentity = aaufnReadIdentity(tBus, tAddress);
            }
            catch (Exception tException)
            {
                return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: device " + zAddress + " does not answer (" + tException.Message + ").");
            }
            byte[] auMaskVersion = aauIdentity[0], auManufacturer = aauIdentity[1], auHardwareType = aauIdentity[2];
            // The two descriptor bytes are joined as unpadded decimal strings. For example, 0x57
            // and 0x0B give "87" + "11" = "8711".
            if (!tUpdateFile.bfnCompareMaskVersion(uUpdateType, auMaskVersion[0].ToString() + auMaskVersion[1].ToString()))
            {
                return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: the mask version of device " + zAddress + " (" + BitConverter.ToString(auMaskVersion) + ") does not match the update file.");
            }
            if (!tUpdateFile.bfnCompareManufacturer(uUpdateType, auManufacturer))
            {
                return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: the manufacturer of device " + zAddress + " does not match the update file.");
            }
            if (!tUpdateFile.bfnCompareHardwareType(uUpdateType, auHardwareType))
            {
                return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: the hardware type of device " + zAddress + " does not match the update file.");
            }
            // Unloading happens only for this one mask version and only when the settings ask for
            // it. The load state is read back and must equal the unloaded state before any byte is
            // sent.
            if (auMaskVersion[0] == 0x07 && auMaskVersion[1] == 0x05 && tSettings.bUnloadDevice)
            {
                try
                {
                    tBus.WritePropertyValue(tAddress, CConstants.kuObjectIndexApplication, CConstants.kuPidLoadStateControl, CConstants.kauLoadEventUnload);
                    if (!tBus.ReadPropertyValue(tAddress, CConstants.kuObjectIndexApplication, CConstants.kuPidLoadStateControl).SequenceEqual(CConstants.kauLoadStateUnloaded))
                    {
                        return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: device " + zAddress + " could not be unloaded.");
                    }
                }
                catch (Exception tException)
                {
                    return ufnFail(CConstants.kuUpdatePreparationError, "Preparation failed: device " + zAddress + " could not be unloaded (" + tException.Message + ").");
                }
            }

            // 2. Transmission
            vfnReportPhase(uMode, zAddress, "Transmission: sending " + tUpdateFile.IUsedBufferSize + " bytes to device " + zAddress + " ...");
            // The transfer writes its own failure or abort text.
            if (!bfnTransmitUpdateFile(tBus, tAddress, tSettings, zAddress, uMode))
            {
                return CConstants.kuUpdateTransmissionError;
            }

            // 3. Post-processing
            vfnReportPhase(uMode, zAddress, "Post-processing: setting the load state of device " + zAddress + " to loaded ...");
            try
            {
                // Writing the load-completed event is the only post-processing step. When it
                // succeeds, the installation column moves to 33 %.
                tBus.WritePropertyValue(tAddress, CConstants.kuObjectIndexApplication, CConstants.kuPidLoadStateControl, CConstants.kauLoadEventLoadCompleted);
            }
            catch (Exception tException)
            {
                return ufnFail(CConstants.kuUpdatePostProcessingError, "Post-processing failed: the load state of device " + zAddress + " could not be set (" + tException.Message + ").");
            }
            vfnReportProgress(uMode, zAddress, CConstants.kuIndexInstallationProgress, 33);

            // 4. Installation
            vfnReportPhase(uMode, zAddress, "Installation: restarting device " + zAddress + " ...");
            // The update file decides how the device restarts: a factory reset, a confirmed
            // restart, or a plain restart for any other value.
            UInt16 uRestartBehaviour = tUpdateFile.ufnGetUpdateDeviceRestartBehaviour();
            try
            {
                if (uRestartBehaviour == CConstants.kuRestartWithFactoryReset)
                {
                    tBus.MasterReset(tAddress, EraseCode.FactoryReset);
                    // After a factory reset the device answers at the default address for its
                    // hardware type. Every later step and message uses the new tAddress, while the
                    // grid row stays keyed by zAddress.
                    tAddress = new IndividualAddress(zfnGetDefaultAddress(auHardwareType));
                }
                else if (uRestartBehaviour == CConstants.kuRestartWithoutFactoryReset)
                {
                    tBus.MasterReset(tAddress, EraseCode.ConfirmedRestart);
                }
                else
                {
                    tBus.RestartDevice(tAddress);
                }
            }
            catch (Exception tException)
            {
                return ufnFail(CConstants.kuUpdateInstallationError, "Installation failed: device " + zAddress + " could not be restarted (" + tException.Message + ").");
            }
            // Polls until the device answers or the attempts run out. An abort during the wait
            // also counts as a failure.
            if (!bfnWaitForDevice(tBus, tAddress))
            {
                return ufnFail(CConstants.kuUpdateInstallationError, "Installation failed: device " + tAddress + " does not answer after the restart.");
            }
            vfnReportProgress(uMode, zAddress, CConstants.kuIndexInstallationProgress, 66);

            // 5. Verification
            vfnReportPhase(uMode, zAddress, "Verification: checking device " + tAddress + " ...");
            try
            {
                // The device must report the loaded state and the same three identity parts as
                // before. Zip pairs mask version, manufacturer and hardware type in order.
                if (!tBus.ReadPropertyValue(tAddress, CConstants.kuObjectIndexApplication, CConstants.kuPidLoadStateControl).SequenceEqual(CConstants.kauLoadStateLoaded) ||
                    !aaufnReadIdentity(tBus, tAddress).Zip(aauIdentity, (auNow, auBefore) => auNow.SequenceEqual(auBefore)).All(bSame => bSame))
                {
                    return ufnFail(CConstants.kuUpdateVerificationError, "Verification failed: device " + tAddress + " is not loaded or reports another identity.");
                }
            }
            catch (Exception tException)
            {
                return ufnFail(CConstants.kuUpdateVerificationError, "Verification failed: device " + tAddress + " does not answer (" + tException.Message + ").");
            }
            vfnReportProgress(uMode, zAddress, CConstants.kuIndexInstallationProgress, 100);

            zUpdateResultMessage = "Update of device " + zAddress + " completed successfully.";
            // Only the factory-reset path mentions the address, because it is the only path that
            // changes it.
            if (uRestartBehaviour == CConstants.kuRestartWithFactoryReset)
            {
                zUpdateResultMessage += " After the factory reset it answers at its default address " + tAddress + ".";
            }
            return CConstants.kuUpdateSuccess;
        }

        /// <summary>
        /// Writes the used bytes of the update file to the device memory in APDU-length pieces,
        /// each retried up to the retry count; abort is checked between pieces.
        /// </summary>
        private bool bfnTransmitUpdateFile(KnxBus tBus, IndividualAddress tAddress, STransferSettings tSettings, string zAddress, UInt16 uMode)
        {
            // Only the used part of the buffer is sent. Writing starts at device memory offset 0
            // and advances by the APDU length.
            Int32 iSize = tUpdateFile.IUsedBufferSize;
            for (Int32 iOffset = 0; iOffset < iSize; iOffset += tSettings.uApduLength)
            {
                if (bAbortKNXThread)
                {
                    zUpdateResultMessage = "Transmission aborted.";
                    return false;
                }
                // The last piece is shorter when the size is not a multiple of the length. For
                // example, 1000 bytes with length 300 are sent as pieces of 300, 300, 300 and 100.
                byte[] auPiece = new byte[Math.Min(tSettings.uApduLength, iSize - iOffset)];
                Array.Copy(tUpdateFile.aiBuffer, iOffset, auPiece, 0, auPiece.Length);
                // uTry counts failed writes, and the write is repeated until uTry reaches
                // uRetries. A piece therefore gets uRetries + 1 attempts, with no pause between
                // them.
                for (UInt16 uTry = 0; ; uTry++)
                {
                    try
                    {
                        if (tSettings.bFastMode)
                        {
                            tBus.WriteMemoryExtended(tAddress, iOffset, auPiece);
                        }
                        else
                        {
                            tBus.WriteUserMemory(tAddress, iOffset, auPiece);
                        }
                        break;
                    }
                    catch (Exception tException)
                    {
                        if (uTry >= tSettings.uRetries)
                        {
                            zUpdateResultMessage = "Transmission failed: byte " + iOffset + " could not be written to device " + zAddress + " after " + tSettings.uRetries + " retries (" + tException.Message + ").";
                            return false;
                        }
                    }
                }
                // Shows the percentage of bytes written so far. After the second 300-byte piece of
                // 1000 bytes it is 600 * 100 / 1000 = 60 %.
                vfnReportProgress(uMode, zAddress, CConstants.kuIndexTransmissionProgress, (iOffset + auPiece.Length) * 100 / iSize);
            }
            return true;
        }

        /// <summary>
        /// Mask version, manufacturer ID and hardware type of a device; throws when it does not answer.
        /// </summary>
        private static byte[][] aaufnReadIdentity(KnxBus tBus, IndividualAddress tAddress)
        {
            // The three reads run in this order, and the first that throws ends the whole identity
            // read. Verification depends on the same order when it pairs old and new parts.
            return new byte[][]
            {
                tBus.ReadDeviceDescriptor(tAddress),
                tBus.ReadPropertyValue(tAddress, CConstants.kuObjectIndexDevice, CConstants.kuPidManufacturerId),
                tBus.ReadPropertyValue(tAddress, CConstants.kuObjectIndexDevice, CConstants.kuPidHardwareType)
            };
        }

        /// <summary>
        /// Asks the restarted device for its mask version until it answers.
        /// </summary>
        private bool bfnWaitForDevice(KnxBus tBus, IndividualAddress tAddress)
        {
            // Gives up after kiRestartWaitAttempts failed reads spaced kiRestartWaitIntervalMs
            // apart, or at once when abort is set. The first successful read ends the wait.
            for (Int32 i = 0; i < CConstants.kiRestartWaitAttempts && !bAbortKNXThread; i++)
            {
                try
                {
                    tBus.ReadDeviceDescriptor(tAddress);
                    return true;
                }
                catch (Exception)
                {
                    Thread.Sleep(CConstants.kiRestartWaitIntervalMs);
                }
            }
            return false;
        }

        /// <summary>
        /// Default address a device answers at after a factory reset, by its hardware type.
        /// </summary>
        internal static string zfnGetDefaultAddress(byte[] auHardwareType)
        {
            byte[][] aauInterfaces = { CConstants.kauHardwareTypeKNXnetIPInterface, CConstants.kauHardwareTypeSecureInterface, CConstants.kauHardwareTypeSecureInterfaceFennorio, CConstants.kauHardwareTypeFennorioKombiPsInterface };
            byte[][] aauRoutersAndCouplers = { CConstants.kauHardwareTypeKNXnetIPRouter, CConstants.kauHardwareTypeSecureRouter, CConstants.kauHardwareTypeSecureRouterFennorio, CConstants.kauHardwareTypeSecureCoupler };
            // Four interface types and four router or coupler types have their own defaults. Any
            // other hardware type gets the general default.
            if (aauInterfaces.Any(t => t.SequenceEqual(auHardwareType)))
            {
                return CConstants.zDefaultPaInterface;
            }
            if (aauRoutersAndCouplers.Any(t => t.SequenceEqual(auHardwareType)))
            {
                return CConstants.zDefaultPaRouterAndCoupler;
            }
            return CConstants.zDefaultPaOtherDevices;
        }

        /// <summary>
        /// Stores the text for the caller and passes the code through, so each failure fits in one
        /// return statement.
        /// </summary>
        private UInt16 ufnFail(UInt16 uResult, string zMessage)
        {
            zUpdateResultMessage = zMessage;
            return uResult;
        }

        private void vfnReportPhase(UInt16 uMode, string zAddress, string zMessage)
        {
            // After an abort, no further phase messages reach the form.
            if (!bAbortKNXThread)
            {
                tMainForm.vfnUpdateInfoLabel(CConstants.kuInfo, uMode, zMessage);
                if (uMode == CConstants.kuAuto)
                {
                    tMainForm.vfnDataGridViewUpdateCell(zAddress, CConstants.kuIndexStatus, zMessage);
                }
            }
        }

        private void vfnReportProgress(UInt16 uMode, string zAddress, UInt16 uColumn, Int32 iPercent)
        {
            // Only transmission progress drives the shared progress bar. Every progress column
            // appears in the grid in automatic mode only.
            if (uColumn == CConstants.kuIndexTransmissionProgress)
            {
                tMainForm.vfnUpdateProgressBar(iPercent);
            }
            if (uMode == CConstants.kuAuto)
            {
                tMainForm.vfnDataGridViewUpdateCell(zAddress, uColumn, iPercent + " %");
            }
        }

        /// <summary>
        /// Shows the result of an update as message box and status, then logs it.
        /// </summary>
        private void vfnReportResult(UInt16 uResult, UInt16 uMode)
        {
            // Success maps to info; every other result code maps to error.
            ushort uType = uResult == CConstants.kuUpdateSuccess ? CConstants.kuInfo : CConstants.kuError;
            // Invoke waits until vfnShowMessageBox returns on the UI thread, and only then is the
            // status label updated.
            tMainForm.Invoke(new Action(() => tMainForm.vfnShowMessageBox(uType, zUpdateResultMessage, false)));
            tMainForm.vfnUpdateInfoLabel(uType, uMode, zUpdateResultMessage);
        }
        #endregion

        #region MANUAL MODE
        /// <summary>
        /// Thread of the Transmit button: updates the device at the address of the form.
        /// </summary>
        public void vfnKNXTasksManualMode()
        {
            // The address is read from the form's controls through Invoke; the whole update then
            // runs on this worker thread.
            string zAddress = (string)tMainForm.Invoke(new Func<string>(tMainForm.zfnGetDotSeparatedAddress));
            UInt16 uResult = ufnUpdateDevice(zAddress, CConstants.kuManual);
            // An aborted update shows no result.
            if (!bAbortKNXThread)
            {
                vfnReportResult(uResult, CConstants.kuManual);
            }
            // The Abort button is turned off and the manual controls are re-enabled whatever the
            // outcome, also after an abort.
            tMainForm.Invoke(new Action(() => tMainForm.tfnGettButtonManualModeAbort().Enabled = false));
            tMainForm.vfnEnableAllControlsInManualMode();
        }
        #endregion

        #region AUTOMATIC MODE
        public void vfnClearCalrelioDeviceArray()
        {
            // Emptying the list also makes ufnDownloadUpdate fetch every product again on the next
            // scan.
            atCalrelioDevices.Clear();
        }

        /// <summary>
        /// Addresses of a list box line "area.line (from - to)".
        /// </summary>
        internal static List<string> tfnGetLineAddresses(string zLine)
        {
            // Only the exact form "area.line (from - to)" with single spaces is accepted; any
            // other line gives an empty list. "1.1 (1 - 3)" yields 1.1.1, 1.1.2 and 1.1.3, and a
            // range whose from is above its to yields nothing.
            Match tMatch = Regex.Match(zLine, @"^(\d+)\.(\d+) \((\d+) - (\d+)\)$");
            List<string> azAddresses = new List<string>();
            if (tMatch.Success)
            {
                for (Int32 i = Int32.Parse(tMatch.Groups[3].Value); i <= Int32.Parse(tMatch.Groups[4].Value); i++)
                {
                    azAddresses.Add(tMatch.Groups[1].Value + "." + tMatch.Groups[2].Value + "." + i);
                }
            }
            return azAddresses;
        }

        /// <summary>
        /// Thread of "Scan line(s) ...": lists every supported device of the lines with the
        /// version the update server offers for it.
        /// </summary>
        public void vfnScanLineForCalrelioDevices()
        {
            // The list box items are copied on the UI thread, and the addresses of all lines are
            // then expanded in list order.
            string[] azLines = (string[])tMainForm.Invoke(new Func<string[]>(() => tMainForm.tfnGettListBoxLines().Items.Cast<object>().Select(t => t.ToString()).ToArray()));
            List<string> azAddresses = azLines.SelectMany(t => tfnGetLineAddresses(t)).ToList();
            KnxBus tBus = tfnGetBusConnection();
            if (tBus == null)
            {
                // Without a bus, the scan ends here with the connection error and re-enabled
                // controls.
                tMainForm.vfnUpdateInfoLabel(CConstants.kuError, CConstants.kuAuto, zUpdateResultMessage);
                vfnEnableAutomaticModeControls();
                return;
            }
            // Read once per scan. It is null when the server cannot be reached, and devices are
            // then listed without update information.
            SUpdateIndexJson[] atIndex = atfnReadUpdateIndex();

            for (Int32 i = 0; i < azAddresses.Count && !bAbortKNXThread; i++)
            {
                // Shows the share done before the current address; with 250 addresses, i = 125
                // shows 50 %.
                tMainForm.vfnUpdateProgressBar(i * 100 / azAddresses.Count);
                tMainForm.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, "Scanning " + azAddresses[i] + " ...", false);
                SCalrelioDevice tDevice;
                if (bfnReadCalrelioDevice(tBus, azAddresses[i], atIndex, out tDevice))
                {
                    // A product name joins the changelog box only once, and only when a file path
                    // was set. The check is against devices found earlier, including those from
                    // previous scans still in the list.
                    if (tDevice.zUpdateFilePath != null && !atCalrelioDevices.Any(t => t.zDeviceName == tDevice.zDeviceName))
                    {
                        tMainForm.vfnAddItemTotComboBoxChangelogs(tDevice.zDeviceName);
                    }
                    atCalrelioDevices.Add(tDevice);
                    tMainForm.vfnDataGridViewAddDevice(tDevice);
                }
            }
            // After an abort, the scan leaves the progress bar, the message and the controls as
            // they are.
            if (bAbortKNXThread)
            {
                return;
            }
            tMainForm.vfnUpdateProgressBar(100);
            // The count covers the whole list, including devices kept from earlier scans.
            tMainForm.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, "Scan finished: " + atCalrelioDevices.Count + " supported device(s) found." + (atIndex == null ? " Update server not reachable: " + zUpdateResultMessage : ""));
            vfnEnableAutomaticModeControls();
        }

        /// <summary>
        /// Reads one address; a device that does not answer or is not supported is left out.
        /// </summary>
        private bool bfnReadCalrelioDevice(KnxBus tBus, string zAddress, SUpdateIndexJson[] atIndex, out SCalrelioDevice tDevice)
        {
            // tDevice is an out parameter, so it is assigned on every path; the caller lists only
            // devices for which this returns true.
            tDevice = new SCalrelioDevice();
            IndividualAddress tAddress = new IndividualAddress(zAddress);
            byte[][] aauIdentity;
            try
            {
                aauIdentity = aaufnReadIdentity(tBus, tAddress);
            }
            catch (Exception)
            {
                return false;
            }
            byte[] auManufacturer = aauIdentity[1], auHardwareType = aauIdentity[2];
            // A device is listed only with one of the two manufacturer IDs and a hardware type
            // from aauSupportedHardwareTypes.
            if (!(auManufacturer.SequenceEqual(CConstants.kauManufacturerIDCalrelio) || auManufacturer.SequenceEqual(CConstants.kauManufacturerIDFennorio)) ||
                !aauSupportedHardwareTypes.Any(t => t.SequenceEqual(auHardwareType)))
            {
                return false;
            }

            // Optional properties fall back to default bytes, so one failed read does not drop the
            // device.
            byte[] auSerialNumber = aufnReadProperty(tBus, tAddress, CConstants.kuObjectIndexDevice, CConstants.kuPidSerialNumber, new byte[0]);
            tDevice.zAddress = zAddress;
            // The order info bytes are read as ASCII, with NULs and spaces trimmed from both ends.
            tDevice.zOrderNumber = Encoding.ASCII.GetString(aufnReadProperty(tBus, tAddress, CConstants.kuObjectIndexDevice, CConstants.kuPidOrderInfo, new byte[0])).Trim('\0', ' ');
            // Hex digits with a colon after the fourth digit: bytes 00 C5 01 02 03 04 become
            // "00C5:01020304". An empty read gives just ":", and a one-byte read puts the colon
            // after its two digits.
            tDevice.zSerialNumber = BitConverter.ToString(auSerialNumber).Replace("-", "").Insert(Math.Min(4, auSerialNumber.Length * 2), ":");
            tDevice.zDeviceVersionAndRevision = zfnReadDeviceVersion(tBus, tAddress);
            tDevice.zLoadstate = zfnReadLoadState(tBus, tAddress);
            // Until an index entry matches, the order number is used as the name and the device
            // stays blocked.
            tDevice.zDeviceName = tDevice.zOrderNumber;
            tDevice.zOnlineUpdateVersionAndRevision = "-";
            tDevice.zStatus = "No update offered";
            tDevice.bBlockUpdate = true;

            // Formatted like the index's HardwareType, with spaces between hex pairs, and matched
            // ignoring case, so "0a 1b" in the index matches bytes 0A 1B.
            string zHardwareType = BitConverter.ToString(auHardwareType).Replace("-", " ");
            // No match returns the default struct, whose null ProductName shows that no entry was
            // found.
            SUpdateIndexJson tEntry = (atIndex ?? new SUpdateIndexJson[0]).FirstOrDefault(t => zHardwareType.Equals(t.HardwareType, StringComparison.OrdinalIgnoreCase));
            if (tEntry.ProductName != null)
            {
                string zUpdateFilePath;
                UInt16 uDownload = ufnDownloadUpdate(tEntry, tDevice.zDeviceVersionAndRevision, out zUpdateFilePath);
                tDevice.zDeviceName = tEntry.ProductName;
                tDevice.zOnlineUpdateVersionAndRevision = tEntry.Version;
                // Only a successful download of a newer version unblocks the device. An up-to-date
                // device keeps its file path but stays blocked.
                tDevice.bBlockUpdate = (uDownload != CConstants.kuUpdateDownloadSuccess);
                if (uDownload == CConstants.kuUpdateDownloadFailure)
                {
                    tDevice.zStatus = "Download failed";
                }
                else
                {
                    tDevice.zUpdateFilePath = zUpdateFilePath;
                    tDevice.zStatus = (uDownload == CConstants.kuUpdateDownloadSuccess) ? "Update available" : "Up to date";
                }
            }
            return true;
        }

        /// <summary>
        /// Downloads update file and changelog of a product into RecentUpdates\&lt;ProductName&gt;-Dir
        /// beside the program, once per scan: a device of a product already downloaded reuses its file.
        /// </summary>
        private UInt16 ufnDownloadUpdate(SUpdateIndexJson tEntry, string zDeviceVersion, out string zUpdateFilePath)
        {
            // Uses one folder per product beside the program, so all devices of the same product
            // share one file.
            string zDirectory = Path.Combine(Path.Combine(Application.StartupPath, "RecentUpdates"), tEntry.ProductName + "-Dir");
            string zFilePath = Path.Combine(zDirectory, tEntry.UpdateFile);
            zUpdateFilePath = zFilePath;
            // The download is skipped when an earlier listed device already holds this path. A
            // failed download sets no path, so the next device of that product tries again.
            if (!atCalrelioDevices.Any(t => t.zUpdateFilePath == zFilePath))
            {
                try
                {
                    Directory.CreateDirectory(zDirectory);
                    using (WebClient tWebClient = new WebClient())
                    {
                        // The changelog is fetched first, and if it fails the update file is not
                        // fetched. File names are appended directly to the base address, so the
                        // address needs its trailing separator.
                        tWebClient.DownloadFile(zfnGetUpdateServerUrl() + tEntry.Changelog, Path.Combine(zDirectory, tEntry.Changelog));
                        tWebClient.DownloadFile(zfnGetUpdateServerUrl() + tEntry.UpdateFile, zFilePath);
                    }
                }
                catch (Exception tException)
                {
                    tMainForm.vfnWriteToLogFile(CConstants.kuError, "Download of " + tEntry.ProductName + " " + tEntry.Version + " failed: " + tException.Message);
                    return CConstants.kuUpdateDownloadFailure;
                }
            }
            // The version comparison runs whether or not this call downloaded anything.
            return bfnIsNewerVersion(tEntry.Version, zDeviceVersion) ? CConstants.kuUpdateDownloadSuccess : CConstants.kuUpdateDownloadInitialRelease;
        }

        /// <summary>
        /// Whether the online "version.revision" is newer than the device's.
        /// </summary>
        internal static bool bfnIsNewerVersion(string zOnlineVersion, string zDeviceVersion)
        {
            Version tOnline, tDevice;
            // Both strings need at least two numeric parts; if either fails to parse, the result
            // is false, meaning not newer. Parts compare as numbers, so 5.10 is newer than 5.9.
            return Version.TryParse(zOnlineVersion, out tOnline) && Version.TryParse(zDeviceVersion, out tDevice) && tOnline > tDevice;
        }

        /// <summary>
        /// The product index of the update server, or null with the reason in zUpdateResultMessage.
        /// </summary>
        private SUpdateIndexJson[] atfnReadUpdateIndex()
        {
            try
            {
                using (WebClient tWebClient = new WebClient())
                {
                    // The whole index is fetched and parsed in one call; any network or JSON error
                    // lands in the catch.
                    return JsonConvert.DeserializeObject<SUpdateIndexJson[]>(tWebClient.DownloadString(zfnGetUpdateServerUrl() + CConstants.kzUpdateIndexFile));
                }
            }
            catch (Exception tException)
            {
                zUpdateResultMessage = tException.Message;
                return null;
            }
        }

        /// <summary>
        /// Thread of "Update selected devices": updates every ticked device from its downloaded file.
        /// </summary>
        public void vfnInstalSelectedUpdates()
        {
            string[] azAddresses = (string[])tMainForm.Invoke(new Func<string[]>(() =>
            {
                DataGridView tGrid = tMainForm.tfnGettDataGridView();
                // EndEdit commits a checkbox that is still being edited so its tick counts.
                // true.Equals also treats empty cells as not ticked.
                tGrid.EndEdit();
                return tGrid.Rows.Cast<DataGridViewRow>().Where(t => true.Equals(t.Cells[CConstants.kuIndexInstalUpdate].Value))
                    .Select(t => t.Cells[CConstants.kuIndexAddress].Value.ToString()).ToArray();
            }));
            Int32 iSuccessful = 0;
            foreach (string zAddress in azAddresses)
            {
                // The scanned entry supplies the downloaded file for this address.
                SCalrelioDevice tDevice = atCalrelioDevices.Find(t => t.zAddress == zAddress);
                // Reading the file updates labels and buttons, so it runs on the UI thread. It
                // sets bValidUpdate, tUpdateFile and uUpdateType, which are used next.
                tMainForm.Invoke(new Func<UInt16>(() => ufnReadUpdateFile(tDevice.zUpdateFilePath)));
                UInt16 uResult = bValidUpdate ? ufnUpdateDevice(zAddress, CConstants.kuAuto) : ufnFail(CConstants.kuUpdatePreparationError, "Update file invalid");
                // An abort ends the loop without the summary and without re-enabling the controls.
                if (bAbortKNXThread)
                {
                    return;
                }
                // Each row ends with either the success text or the failure message, and the
                // message is also logged.
                tMainForm.vfnDataGridViewUpdateCell(zAddress, CConstants.kuIndexStatus, (uResult == CConstants.kuUpdateSuccess) ? "Update successful" : zUpdateResultMessage);
                tMainForm.vfnWriteToLogFile(uResult == CConstants.kuUpdateSuccess ? CConstants.kuInfo : CConstants.kuError, zUpdateResultMessage);
                iSuccessful += (uResult == CConstants.kuUpdateSuccess) ? 1 : 0;
            }
            // The summary is info only when every selected device succeeded; with none selected it
            // reads "0 of 0" as info.
            tMainForm.vfnUpdateInfoLabel(iSuccessful == azAddresses.Length ? CConstants.kuInfo : CConstants.kuError, CConstants.kuAuto, "Update of selected devices finished: " + iSuccessful + " of " + azAddresses.Length + " successful.");
            vfnEnableAutomaticModeControls();
        }

        public void vfnRefreshDeviceVersions()
        {
            vfnRefreshColumn(CConstants.kuIndexDeviceVersion, zfnReadDeviceVersion, "Device versions");
        }

        public void vfnRefreshLoadStates()
        {
            vfnRefreshColumn(CConstants.kuIndexLoadState, zfnReadLoadState, "Load states");
        }

        /// <summary>
        /// Reads each listed device again into one column; only the grid's own addresses are passed.
        /// </summary>
        private void vfnRefreshColumn(UInt16 uColumn, Func<KnxBus, IndividualAddress, string> tfnRead, string zWhat)
        {
            // Every grid row is refreshed in grid order, whether ticked or not.
            string[] azAddresses = (string[])tMainForm.Invoke(new Func<string[]>(() => tMainForm.tfnGettDataGridView().Rows.Cast<DataGridViewRow>()
                .Select(t => t.Cells[CConstants.kuIndexAddress].Value.ToString()).ToArray()));
            KnxBus tBus = tfnGetBusConnection();
            if (tBus == null)
            {
                tMainForm.vfnUpdateInfoLabel(CConstants.kuError, CConstants.kuAuto, zUpdateResultMessage);
                return;
            }
            foreach (string zAddress in azAddresses)
            {
                // Each reader returns text even when the device does not answer, built from its
                // fallback bytes. The loop therefore never stops early, and it has no abort check.
                tMainForm.vfnDataGridViewUpdateCell(zAddress, uColumn, tfnRead(tBus, new IndividualAddress(zAddress)));
            }
            tMainForm.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, zWhat + " of " + azAddresses.Length + " device(s) read again.");
        }

        /// <summary>
        /// PID_VERSION as "version.revision" (5 bits version, 6 bits revision).
        /// </summary>
        private static string zfnReadDeviceVersion(KnxBus tBus, IndividualAddress tAddress)
        {
            byte[] auVersion = aufnReadProperty(tBus, tAddress, CConstants.kuObjectIndexDevice, CConstants.kuPidVersion, CConstants.kauDefaultDeviceVersion);
            // Reads a big-endian 16-bit value. For example, 0x01 0x42 gives 322, version (322 >>
            // 6) & 31 = 5 and revision 322 & 63 = 2, so "5.2".
            Int32 iVersion = (auVersion[0] << 8) | auVersion[1];
            return ((iVersion >> 6) & 0x1f) + "." + (iVersion & 0x3f);
        }

        private static string zfnReadLoadState(KnxBus tBus, IndividualAddress tAddress)
        {
            byte[] auLoadState = aufnReadProperty(tBus, tAddress, CConstants.kuObjectIndexApplication, CConstants.kuPidLoadStateControl, CConstants.kauPropertyReadError);
            string[] azLoadStates = { "Unloaded", "Loaded", "Loading", "Error" };
            // Only the first byte counts: values 0 to 3 map to the four names and anything higher
            // to Unknown.
            return (auLoadState[0] < azLoadStates.Length) ? azLoadStates[auLoadState[0]] : "Unknown";
        }

        private static byte[] aufnReadProperty(KnxBus tBus, IndividualAddress tAddress, byte uObjectIndex, byte uPropertyId, byte[] auOnError)
        {
            try
            {
                // Any exception, including a timeout, returns the caller's fallback bytes instead.
                return tBus.ReadPropertyValue(tAddress, uObjectIndex, uPropertyId);
            }
            catch (Exception)
            {
                return auOnError;
            }
        }

        private void vfnEnableAutomaticModeControls()
        {
            // Re-enables the line scan, update and secure controls when a scan or install
            // finishes.
            tMainForm.vfnEnableAllLineScanControls();
            tMainForm.vfnEnableAllUpdateControls();
            tMainForm.vfnEnableSecureControls();
        }
        #endregion

        #region UPDATE SERVER
        /// <summary>
        /// Base address of the update server (setting UpdateServerUrl); also the folder of the versions log.
        /// </summary>
        public static string zfnGetUpdateServerUrl()
        {
            // Returns null when the setting is missing. Download addresses are built by appending
            // file names to this value.
            return ConfigurationManager.AppSettings["UpdateServerUrl"];
        }

        /// <summary>
        /// Whether the update server named in the settings answers.
        /// </summary>
        public bool bCheckInternetConnection()
        {
            try
            {
                // Any response within kiServerTimeoutMs counts as reachable.
                WebRequest tRequest = WebRequest.Create(zfnGetUpdateServerUrl());
                tRequest.Timeout = CConstants.kiServerTimeoutMs;
                using (tRequest.GetResponse())
                {
                    return true;
                }
            }
            catch (WebException tException)
            {
                // A WebException that carries a response means the server answered, even with an
                // error status such as 404, so it counts as reachable. Timeouts and name
                // resolution errors carry no response.
                return tException.Response != null;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
