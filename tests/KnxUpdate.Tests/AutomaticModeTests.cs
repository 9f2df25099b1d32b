/*
 * Drives the automatic-mode tab of the main form on the simulated bus. Lines are entered through
 * four address spinners and an action button is clicked. The test then pumps messages until the
 * bus thread ends before it reads the grid, the status strip and the changelog box. Row finds a
 * grid row by its address cell, and Cells returns that row's values from the second column on, so
 * Cells index n is grid column n + 1. The last test calls the static line and version parsers of
 * CUpdateHandler without using the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrameNex;
using Xunit;

namespace KnxUpdate.Tests
{
    public class AutomaticModeTests : FormTestBase
    {
        private DataGridView Grid => Form.tfnGettDataGridView();

        private void AddLine(int area, int line, int from, int to)
        {
            Find<NumericUpDown>("tNumUpDownAutomaticModeAddress1").Value = area;
            Find<NumericUpDown>("tNumUpDownAutomaticModeAddress2").Value = line;
            Find<NumericUpDown>("tNumUpDownAutomaticModeAddress3RestrictFrom").Value = from;
            Find<NumericUpDown>("tNumUpDownAutomaticModeAddress3RestrictTo").Value = to;
            Click("tButtonAddLine");
        }

        /// <summary>
        /// Selects tab 1 first, since the line controls belong to the automatic-mode page. The
        /// manual-mode page is checked right after the click because the scan runs on the bus
        /// thread and the click returns while it is still going; the page is given back only when
        /// the scan ends.
        /// </summary>
        private void Scan(params (int Area, int Line, int From, int To)[] lines)
        {
            Find<TabControl>("tTabControlModeSwitch").SelectedIndex = 1;
            foreach (var line in lines)
            {
                AddLine(line.Area, line.Line, line.From, line.To);
            }

            Click("tButtonScanLine");
            Assert.False(Find<TabPage>("tTabPageManualMode").Enabled);
            WaitForBusThread();
        }

        private void RunAndWait(string button)
        {
            Click(button);
            WaitForBusThread();
        }

        /// <summary>
        /// Single fails the test when no row or more than one row carries the address, so duplicate
        /// rows are caught here too.
        /// </summary>
        private DataGridViewRow Row(string address) =>
            Grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[CConstants.kuIndexAddress].Value == address);

        /// <summary>
        /// Value?.ToString() keeps empty cells as null, which is what the trailing nulls in the
        /// scan assertion expect.
        /// </summary>
        private string[] Cells(string address) => Row(address).Cells.Cast<DataGridViewCell>().Skip(1).Select(c => c.Value?.ToString()).ToArray();

        [Fact]
        public void ScanListsTheSupportedDevicesWithOnlineVersionAndChangelog()
        {
            Scan((1, 1, 0, 20));

            Assert.Equal(new[] { "1.1.1", "1.1.5" }, Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[CConstants.kuIndexAddress].Value));
            // Cells 7 to 9 hold the update status and two cells that are still empty after a scan;
            // the install test later finds them as "Update successful" and "100 %".
            Assert.Equal(new[] { "1.1.1", "Secure IP Router", "SR-IP-300", "0004:00000101", "1.2", "1.3", "Loaded", "Update available", null, null }, Cells("1.1.1"));
            // Skip(4).Take(4) picks the device version, the online version, the load state and the
            // update status.
            Assert.Equal(new[] { "2.0", "2.1", "Loaded", "Update available" }, Cells("1.1.5").Skip(4).Take(4));
            Assert.Equal("Scan finished: 2 supported device(s) found.", Find<StatusStrip>("tToolStripAutomaticMode").Items[1].Text);
            Assert.True(Find<TabPage>("tTabPageManualMode").Enabled);

            var changelogs = Find<ComboBox>("tComboBoxChangelogs");
            // Each supported device gets one changelog entry, in row order; picking an entry fills
            // the rich text box with its text.
            Assert.Equal(new[] { "Secure IP Router", "Energy Sensor" }, changelogs.Items.Cast<string>());
            changelogs.SelectedItem = "Energy Sensor";
            Assert.Contains("Energy counters kept across bus voltage failure", Form.tfnGettRichTextBoxChangelog().Text);
        }

        [Fact]
        public void InstallingATickedDeviceUpdatesItFromItsDownloadedFile()
        {
            Scan((1, 1, 0, 20));
            // Only 1.1.5 is ticked, so 1.1.1 must keep its empty memory.
            Row("1.1.5").Cells[CConstants.kuIndexInstalUpdate].Value = true;

            RunAndWait("tButtonUpdateSelectedDevices");

            // The written memory must equal the file the update server holds, byte for byte from
            // offset 0, because WriteMemory grows the array only as far as the data reaches.
            Assert.Equal(File.ReadAllBytes(Path.Combine(UpdateServer.Folder, "EnergySensor-2.1.bin")), Device("1.1.5").Memory);
            Assert.Empty(Device("1.1.1").Memory);
            Assert.Equal(new[] { "Update successful", "100 %", "100 %" }, Cells("1.1.5").Skip(7));
            Assert.Equal("Update of selected devices finished: 1 of 1 successful.", Find<StatusStrip>("tToolStripAutomaticMode").Items[1].Text);
            Assert.True(Find<TabPage>("tTabPageManualMode").Enabled);
        }

        [Fact]
        public void RescansRewriteVersionsAndLoadStatesFromTheDevices()
        {
            // The device is changed directly on the simulated bus, so only a fresh read from the
            // bus can bring the new values into the grid.
            Scan((1, 1, 5, 5));
            Device("1.1.5").Version = "2.1";
            Device("1.1.5").LoadState = 0;

            RunAndWait("tButtonRefreshDeviceVersions");
            Assert.Equal("2.1", Cells("1.1.5")[4]);
            // Refreshing versions leaves the load state cell at "Loaded" although the device now
            // reports 0; only the load-state refresh rewrites it.
            Assert.Equal("Loaded", Cells("1.1.5")[6]);

            RunAndWait("tButtonRefreshLoadStates");
            Assert.Equal("Unloaded", Cells("1.1.5")[6]);

            // A cell of an address without a row: the grid stays as it is.
            var update = new Thread(() => typeof(CMainForm).GetMethod("vfnDataGridViewUpdateCellFunction", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Form, new object[] { "1.1.6", CConstants.kuIndexLoadState, "Loaded" })) { IsBackground = true };
            // The private update method runs on a background thread, and the ten-second Join turns
            // a hang into a failure instead of a stalled test run.
            update.Start();
            Assert.True(update.Join(TimeSpan.FromSeconds(10)), "The cell update did not return.");
            Assert.Equal("Unloaded", Cells("1.1.5")[6]);
        }

        [Fact]
        public void ScanWithoutLinesOrAbortedGivesTheControlsBack()
        {
            Find<TabControl>("tTabControlModeSwitch").SelectedIndex = 1;
            AddLine(1, 1, 0, 20);
            // Selecting and removing the only line leaves the list empty before the scan is tried.
            Find<ListBox>("tListBoxLines").SelectedIndex = 0;
            Click("tButtonRemoveLine");

            Click("tButtonScanLine");

            // The text comes from the message box captured by FormTestBase, which answers it with
            // No.
            Assert.Equal("Please add at least one line to scan", Messages.Last());
            Assert.Empty(Grid.Rows);
            Assert.True(Find<CheckBox>("tCheckboxSecure").Enabled);

            AddLine(1, 1, 0, 255);
            Click("tButtonScanLine");
            Click("tButtonAbortScan");
            // The manual page must already be enabled after the abort; the wait afterwards lets
            // the bus thread end before Dispose tears the form down.
            Assert.True(Find<TabPage>("tTabPageManualMode").Enabled);
            WaitForBusThread();
        }

        [Fact]
        public void DevicesWithoutANewerOrADownloadableUpdateAreBlocked()
        {
            Scan((1, 2, 3, 3), (1, 3, 4, 4));

            Assert.Equal("Up to date", Cells("1.2.3")[7]);
            Assert.Equal("Download failed", Cells("1.3.4")[7]);
            // Both rows get read-only install cells, so neither can be ticked for an update.
            Assert.True(Row("1.2.3").Cells[CConstants.kuIndexInstalUpdate].ReadOnly);
            Assert.True(Row("1.3.4").Cells[CConstants.kuIndexInstalUpdate].ReadOnly);
            // Only one changelog entry is offered for the two rows.
            Assert.Equal(new[] { "Time Server" }, Find<ComboBox>("tComboBoxChangelogs").Items.Cast<string>());
        }

        [Fact]
        public void LinesAndVersionsAreReadAsNumbers()
        {
            // A line string expands to every address from the lower to the upper bound inclusive;
            // "1.1" without a range gives none.
            Assert.Equal(new[] { "1.1.0", "1.1.1", "1.1.2" }, CUpdateHandler.tfnGetLineAddresses("1.1 (0 - 2)"));
            Assert.Equal(new[] { "15.15.255" }, CUpdateHandler.tfnGetLineAddresses("15.15 (255 - 255)"));
            Assert.Empty(CUpdateHandler.tfnGetLineAddresses("1.1"));

            // Versions are compared part by part as numbers: 1.10 is newer than 1.9, where a
            // string comparison would say otherwise. Equal versions and an empty first version are
            // not newer.
            Assert.True(CUpdateHandler.bfnIsNewerVersion("1.10", "1.9"));
            Assert.False(CUpdateHandler.bfnIsNewerVersion("1.2", "1.2"));
            Assert.False(CUpdateHandler.bfnIsNewerVersion("1.2", "1.3"));
            Assert.False(CUpdateHandler.bfnIsNewerVersion("", "1.3"));
        }
    }
}
