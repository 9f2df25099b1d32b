/*
 * Drives the manual-mode tab. An update file is built with UpdateFile and queued for the file
 * dialog, then loaded through the file button. A target address is set in three spinners, and the
 * transmission runs on the bus thread. Results are read from the captured message boxes, the info
 * label, the progress bar and the buttons, and from the memory and load state of the simulated
 * devices. The last tests call CUpdateFile, CUpdateHandler and the handler's transfer settings
 * directly.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrameNex;
using Xunit;

namespace KnxUpdate.Tests
{
    public class ManualModeTests : FormTestBase
    {
        /// <summary>
        /// Header parts for UpdateFile. With type 2, MaskTm4c gives the TM4C controller type in
        /// ufnGetUpdateType, and SecureRouterFennorio is the six-byte hardware type that device
        /// 1.1.1 accepts in these tests.
        /// </summary>
        private static readonly byte[] MaskTm4c = { 0x07, 0xB0 };
        private static readonly byte[] Fennorio = { 0x00, 0x04 };
        private static readonly byte[] SecureRouterFennorio = { 0, 0, 0, 0x15, 0, 1 };

        /// <summary>
        /// The path is queued before the file button is clicked, because the dialog opens during
        /// that click and FormTestBase answers it with the next queued path. The address text is
        /// split into the three spinner parts: for example, "1.1.5" gives 1, 1 and 5.
        /// </summary>
        private void SelectFileAndTransmit(byte[] file, string address)
        {
            FilesToChoose.Enqueue(WriteTempFile(file));
            Click("tButtonManualModeUpdateFile");
            var parts = address.Split('.');
            Find<NumericUpDown>("tNumUpDownManualModeAddress1").Value = int.Parse(parts[0]);
            Find<NumericUpDown>("tNumUpDownManualModeAddress2").Value = int.Parse(parts[1]);
            Find<NumericUpDown>("tNumUpDownManualModeAddress3").Value = int.Parse(parts[2]);
            Click("tButtonManualModeTransmit");
            WaitForBusThread();
        }

        private string Status => Find<Label>("tLabelManualModeInfo").Text;

        [Fact]
        public void ValidFileArrivesWholeInTheDeviceAndSucceeds()
        {
            // Restart value 3 goes into byte 42 of the file.
            var file = UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, restart: 3);

            SelectFileAndTransmit(file, "1.1.1");

            // Equality proves the whole file, header included, was written contiguously from
            // memory address 0, because WriteMemory grows the array only as far as the data
            // reaches.
            Assert.Equal(file, Device("1.1.1").Memory);
            Assert.Equal("Update of device 1.1.1 completed successfully.", Messages.Last());
            Assert.Equal(Messages.Last(), Status);
            Assert.Equal(100, Find<ProgressBar>("tProgressBarManualMode").Value);
            // After success the transmit button is usable again and the abort button is not.
            Assert.True(Find<Button>("tButtonManualModeTransmit").Enabled);
            Assert.False(Find<Button>("tButtonManualModeAbort").Enabled);
        }

        [Fact]
        public void PreparationRefusesAnotherHardwareTypeAndAnAbsentDevice()
        {
            // The hardware type differs only in its fourth byte, and the refusal comes before any
            // memory write.
            SelectFileAndTransmit(UpdateFile(2, MaskTm4c, Fennorio, new byte[] { 0, 0, 0, 0x0E, 0, 1 }), "1.1.1");
            Assert.Empty(Device("1.1.1").Memory);
            Assert.Equal("Preparation failed: the hardware type of device 1.1.1 does not match the update file.", Messages.Last());
            Assert.Equal(Messages.Last(), Status);

            SelectFileAndTransmit(UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio), "1.1.6");
            // 1.1.6 has no device, so SimulatedBus.Find throws its TimeoutException; StartsWith
            // leaves room for the text that follows.
            Assert.StartsWith("Preparation failed: device 1.1.6 does not answer", Messages.Last());
        }

        [Fact]
        public void Mask0705IsUnloadedUnlessExpertModeUnticksUnload()
        {
            // A type 1 file has no tool-version prefix, so the mask sits at bytes 0 and 1.
            var file = UpdateFile(1, new byte[] { 0x07, 0x05 }, Fennorio, new byte[] { 0, 0, 0, 0x0E, 0, 1 });

            // SimulatedDevice refuses memory writes for mask 07 05 while LoadState is 1, so the
            // full memory shows the device was unloaded first (control value 4, state 0). The
            // final state 1 follows a load-completed write (control value 2, state 1).
            SelectFileAndTransmit(file, "1.1.5");
            Assert.Equal(file, Device("1.1.5").Memory);
            Assert.Equal(1, Device("1.1.5").LoadState);

            // Expert mode with unloading unticked: the device is still loaded from the first
            // transfer, so the very first write is refused and given up after the retries.
            Find<CheckBox>("tCheckBoxManualModeShowExpertSettings").Checked = true;
            Find<CheckBox>("tCheckboxActivateExpertMode").Checked = true;
            Find<CheckBox>("tCheckBoxExpertModeUnloadDevice").Checked = false;
            Click("tButtonManualModeTransmit");
            WaitForBusThread();
            Assert.StartsWith("Transmission failed: byte 0 could not be written to device 1.1.5 after 3 retries", Messages.Last());
        }

        [Fact]
        public void InvalidFilesAreRefusedAndLeaveTransmitDisabled()
        {
            // Each case breaks one check: a 265-byte file, an unknown mask and an unknown
            // manufacturer. The same form loads them one after another, and each refusal must
            // leave transmit disabled.
            var cases = new[]
            {
                (UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, size: 265), "Wrong file size. Please select other update file."),
                (UpdateFile(2, new byte[] { 0x12, 0x34 }, Fennorio, SecureRouterFennorio), "Mask version not supported. Please select other update file."),
                (UpdateFile(2, MaskTm4c, new byte[] { 0x00, 0x83 }, SecureRouterFennorio), "Manufacturer not supported. Please select other update file.")
            };
            foreach (var (file, message) in cases)
            {
                FilesToChoose.Enqueue(WriteTempFile(file));
                Click("tButtonManualModeUpdateFile");

                Assert.Equal(message, Messages.Last());
                Assert.False(Find<Button>("tButtonManualModeTransmit").Enabled);
            }
        }

        [Fact]
        public void FactoryResetLeavesTheDeviceAtTheDefaultAddressOfItsKind()
        {
            // Restart value 4 asks for a factory reset; afterwards exactly one simulated device
            // must carry the address 15.15.0.
            SelectFileAndTransmit(UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, restart: 4), "1.1.1");

            Assert.Equal("15.15.0", Device("15.15.0").Address);
            Assert.EndsWith("After the factory reset it answers at its default address 15.15.0.", Messages.Last());
        }

        [Fact]
        public void SecureModeConnectsThroughTheTunnelOfTheKeyring()
        {
            var file = UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio);
            Find<CheckBox>("tCheckBoxShowSecureSettings").Checked = true;
            // Secure mode without a keyring stops before connecting, with the message checked
            // below.
            Find<CheckBox>("tCheckboxSecure").Checked = true;

            SelectFileAndTransmit(file, "1.1.1");
            Assert.Equal("Secure mode: please select a knxkeys file first.", Messages.Last());

            // A keyring with a single tunneling interface at 15.15.3. The form's tunnel address is
            // 15.15.2 at this point, as the next message shows, so the connection fails and
            // nothing is written.
            FilesToChoose.Enqueue(WriteTempFile(System.Text.Encoding.UTF8.GetBytes(
                "<Keyring><Interface Type=\"Tunneling\" Host=\"1.1.0\" IndividualAddress=\"15.15.3\" /></Keyring>"), ".knxkeys"));
            Click("tButtonKnxkeysFile");
            Click("tButtonManualModeTransmit");
            WaitForBusThread();
            Assert.Equal("Bus connection failed: The keyring holds no tunnel 15.15.2.", Messages.Last());
            Assert.Empty(Device("1.1.1").Memory);

            // Matching the keyring's tunnel lets the same file go through.
            Find<NumericUpDown>("tNumUpDownSecureTunnelAddress3").Value = 3;
            Click("tButtonManualModeTransmit");
            WaitForBusThread();
            Assert.Equal("Update of device 1.1.1 completed successfully.", Messages.Last());
            Assert.Equal(file, Device("1.1.1").Memory);
        }
    
        /// <summary>
        /// Builds a CUpdateFile in memory, copying the bytes into its buffer and setting the used
        /// size, so the header readers can be called without a file dialog; the data must fit in
        /// kiMaxBufferSize.
        /// </summary>
        private static CUpdateFile Loaded(byte[] data)
        {
            var file = new CUpdateFile(CConstants.kiMaxBufferSize) { IUsedBufferSize = data.Length };
            data.CopyTo(file.aiBuffer, 0);
            return file;
        }

        [Fact]
        public void UpdateTypeAndRestartBehaviourComeFromTheHeader()
        {
            // The controller type follows the header: a TM4C mask gives TM4C, a type 1 file with
            // mask 07 05 gives XMEGA, and an unknown mask gives the read error value.
            Assert.Equal(CConstants.kuControllerTypeTM4C, CUpdateHandler.ufnGetUpdateType(Loaded(UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio))));
            Assert.Equal(CConstants.kuControllerTypeXMEGA, CUpdateHandler.ufnGetUpdateType(Loaded(UpdateFile(1, new byte[] { 0x07, 0x05 }, Fennorio, SecureRouterFennorio))));
            Assert.Equal(CConstants.kuUpdateTypeReadError, CUpdateHandler.ufnGetUpdateType(Loaded(UpdateFile(1, new byte[] { 0x12, 0x34 }, Fennorio, SecureRouterFennorio))));

            // Changing byte 1 from 0x03 to 0x02 makes the tool version 0.2, and the restart
            // behaviour then reads as 0. With 0.3 a stored 4 is returned, while a stored 5 gives
            // 0.
            var toolVersion02 = UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, restart: 4);
            toolVersion02[1] = 0x02;
            Assert.Equal(0, Loaded(toolVersion02).ufnGetUpdateDeviceRestartBehaviour());
            Assert.Equal(4, Loaded(UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, restart: 4)).ufnGetUpdateDeviceRestartBehaviour());
            Assert.Equal(0, Loaded(UpdateFile(2, MaskTm4c, Fennorio, SecureRouterFennorio, restart: 5)).ufnGetUpdateDeviceRestartBehaviour());
        }

        [Fact]
        public void TransferSettingsTakeExpertValuesOnlyInExpertMode()
        {
            // Expert values are set while expert mode is still off, so they must not show up yet.
            Find<NumericUpDown>("tNumUpDownExpertModeAPDULength").Value = 200;
            Find<NumericUpDown>("tNumUpDownExpertModeRetries").Value = 7;
            Find<RadioButton>("tRadioButtonExpertModeUserMemoryWrite").Checked = true;
            Find<CheckBox>("tCheckBoxExpertModeUnloadDevice").Checked = false;

            var xmega = Handler.tfnGetTransferSettings(CConstants.kuControllerTypeXMEGA);
            var tm4c = Handler.tfnGetTransferSettings(CConstants.kuControllerTypeTM4C);
            // Without expert mode, XMEGA uses 55-byte APDUs, 3 retries, fast mode and unloading,
            // and TM4C uses 239-byte APDUs.
            Assert.Equal((55, 3, true, true), (xmega.uApduLength, xmega.uRetries, xmega.bFastMode, xmega.bUnloadDevice));
            Assert.Equal(239, tm4c.uApduLength);

            Find<CheckBox>("tCheckboxActivateExpertMode").Checked = true;
            xmega = Handler.tfnGetTransferSettings(CConstants.kuControllerTypeXMEGA);
            tm4c = Handler.tfnGetTransferSettings(CConstants.kuControllerTypeTM4C);
            // With expert mode, the retries, the memory write choice and the unload box apply to
            // XMEGA, yet its APDU length stays 55; TM4C takes the 200 typed in.
            Assert.Equal((55, 7, false, false), (xmega.uApduLength, xmega.uRetries, xmega.bFastMode, xmega.bUnloadDevice));
            Assert.Equal(200, tm4c.uApduLength);
        }

        [Fact]
        public void DefaultAddressFollowsTheKindOfDevice()
        {
            // Each hardware type maps to its own 15.15.x default address.
            Assert.Equal("15.15.1", CUpdateHandler.zfnGetDefaultAddress(CConstants.kauHardwareTypeSecureInterfaceFennorio));
            Assert.Equal("15.15.0", CUpdateHandler.zfnGetDefaultAddress(CConstants.kauHardwareTypeSecureCoupler));
            Assert.Equal("15.15.255", CUpdateHandler.zfnGetDefaultAddress(CConstants.kauHardwareTypeTimeServer));
        }
    }
}
