using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Knx.Falcon.Sdk;
using Knx.Falcon;
using Knx.Bus.Common;
using Knx.Bus.Common.KnxIp;
using System.ComponentModel;
using Newtonsoft.Json;
using System.IO;
using System.Drawing;

namespace BrameNex
{
    public partial class CMainForm : Form
    {
        public static string tVersionString;
        private CUpdateHandler tUpdateHandler;

        /// <summary>
        /// Newtonsoft.Json fills these fields by name. UpdateToolV2 must use the same digit-and-dot
        /// form as tVersionString. UpdateToolChanges holds one line of text per change.
        /// </summary>
        public struct SVersionsLogJson //Class for deserialization of VersionsLog.json
        {
            public string UpdateToolV2;
            public string[] UpdateToolChanges;
        }

        #region AUTOMATIC MODE
        #region GET/SET-methods for NumericUpDown objects
        
        private void tButtonAddLine_Click(object sender, EventArgs e)
        {
            //Check if "from" value is greater than "to" value
            if (tNumUpDownAutomaticModeAddress3RestrictFrom.Value > tNumUpDownAutomaticModeAddress3RestrictTo.Value)
            {
                // Equal values are allowed, which restricts the scan to a single address.
                vfnShowMessageBox(CConstants.kuError, "2nd value of restriction has to be greater/equal to 1st value!", false);
                return;
            }

            string lzLine;
            lzLine = tNumUpDownAutomaticModeAddress1.Value.ToString() + "." + tNumUpDownAutomaticModeAddress2.Value.ToString() + " (" + tNumUpDownAutomaticModeAddress3RestrictFrom.Value.ToString() + " - " + tNumUpDownAutomaticModeAddress3RestrictTo.Value.ToString() + ")";
            // Lines are compared as complete text, e.g. "15.15 (0 - 255)". The same line with a
            // different range is added as a separate entry. The list box is sorted, so entries
            // appear in text order, not in the order they were added.
            if(!tListBoxLines.Items.Contains(lzLine))
            {
                tListBoxLines.Items.Add(lzLine);
            }
            
            vfnEnableAllLineScanControls();
        }

        private void tButtonRemoveLine_Click(object sender, EventArgs e)
        {
            // Removes from the highest selected index down. Removing a lower index first would
            // shift later items, so the remaining selected indices would point at the wrong
            // entries.
            for (int i = tListBoxLines.SelectedIndices.Count - 1; i >= 0; i--)
            {
                tListBoxLines.Items.RemoveAt(tListBoxLines.SelectedIndices[i]);
            }
        }
        private void tButtonScanBus_Click(object sender, EventArgs e)
        {
            vfnDisableSecureControls();
            vfnDisableAllLineScanControls();
            // vfnDisableAllLineScanControls just turned the abort button off as well, so it is
            // switched back on here so the scan can be stopped.
            tButtonAbortScan.Enabled = true;

            if (tUpdateHandler.bAbortKNXThread == true)
            {
                // Clears an abort request left over from an earlier run, so the new thread does
                // not see it and stop at once.
                tUpdateHandler.bAbortKNXThread = false;
            }
            // The controls are disabled before this check, so the empty-list path has to enable
            // them again before returning.
            if(tListBoxLines.Items.Count== 0)
            {
                vfnShowMessageBox(CConstants.kuInfo, "Please add at least one line to scan", false);
                vfnEnableSecureControls();
                vfnEnableAllLineScanControls();
                return;
            }

            //Delete all list items etc relevant for verify -> for the case verify is executed a 2nd time on the same instance
            tUpdateHandler.vfnClearCalrelioDeviceArray();
            vfnDataGridViewDeleteAllRows();
            vfnClearComboBoxChangelogs();
            // Keeps manual mode from starting a second bus thread while the scan thread runs.
            tTabPageManualMode.Enabled = false;

            tUpdateHandler.tKNXThread = new Thread(tUpdateHandler.vfnScanLineForCalrelioDevices);
            // Background threads do not keep the process alive once the form is closed.
            tUpdateHandler.tKNXThread.IsBackground = true;
            tUpdateHandler.tKNXThread.Start();
        }
        private void tButtonAbortScan_Click(object sender, EventArgs e)
        {
            vfnEnableSecureControls();
            vfnEnableAllLineScanControls();
            tTabPageManualMode.Enabled = true;
            
            tUpdateHandler.bAbortKNXThread = true;
            tUpdateHandler.vfnResetBusConnection();
            vfnUpdateProgressBar(0);
            // Written to the automatic mode status bar only (kuAuto) and logged.
            vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, "line scan aborted.", true);
        }

        private void tButtonUpdateSelectedDevices_Click(object sender, EventArgs e)
        {
            vfnDisableSecureControls();
            vfnDisableAllLineScanControls();       
            vfnDisableAllUpdateControls();
            // Same order as the scan: all update controls are disabled first, then only the abort
            // button is enabled again.
            tButtonAutomaticModeAbortUpdade.Enabled = true;

            if (tUpdateHandler.bAbortKNXThread == true)
            {
                tUpdateHandler.bAbortKNXThread = false;
            }
            // Keeps manual mode from starting a second bus thread while the install thread runs.
            tTabPageManualMode.Enabled = false;

            tUpdateHandler.tKNXThread = new Thread(tUpdateHandler.vfnInstalSelectedUpdates);
            tUpdateHandler.tKNXThread.IsBackground = true;
            tUpdateHandler.tKNXThread.Start();
        }

        private void tButtonAutomaticModeAbortUpdade_Click(object sender, EventArgs e)
        {
            vfnEnableSecureControls();
            vfnEnableAllLineScanControls();
            vfnEnableAllUpdateControls();
           
            tUpdateHandler.bAbortKNXThread = true;
            tUpdateHandler.vfnResetBusConnection();
            vfnUpdateProgressBar(0);
            vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, "Update transmission aborted.", true);
        }

        private void tButtonRefreshDeviceVersions_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow tRow in tDataGridView.Rows)
            {
                // Empties the Device version column so values from the previous read do not stay
                // visible while the thread fills it again.
                tRow.Cells[CConstants.kuIndexDeviceVersion].Value = "";
            }
            tUpdateHandler.tKNXThread = new Thread(tUpdateHandler.vfnRefreshDeviceVersions);
            tUpdateHandler.tKNXThread.IsBackground = true;
            tUpdateHandler.tKNXThread.Start();
        }

        private void tButtonRefreshLoadStates_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow tRow in tDataGridView.Rows)
            {
                // Empties the Load state column before the thread fills it again.
                tRow.Cells[CConstants.kuIndexLoadState].Value = "";
            }
            tUpdateHandler.tKNXThread = new Thread(tUpdateHandler.vfnRefreshLoadStates);
            tUpdateHandler.tKNXThread.IsBackground = true;
            tUpdateHandler.tKNXThread.Start();
        }

        //AUTOMATIC MODE GET/SET METHODS
        public NumericUpDown tfnGettNumUpDownAutomaticModeAddress1() { return tNumUpDownAutomaticModeAddress1; }
        public NumericUpDown tfnGettNumUpDownAutomaticModeAddress2() { return tNumUpDownAutomaticModeAddress2; }
        public NumericUpDown tfnGettNumUpDownAutomaticModeAddress3RestrictFrom() { return tNumUpDownAutomaticModeAddress3RestrictFrom; }
        public NumericUpDown tfnGettNumUpDownAutomaticModeAddress3RestrictTo() { return tNumUpDownAutomaticModeAddress3RestrictTo; }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownAutomaticModeAddress1_Enter(object sender, EventArgs e)
        {
            tNumUpDownAutomaticModeAddress1.Text = "";
        }

        private void tNumUpDownAutomaticModeAddress2_Enter(object sender, EventArgs e)
        {
            tNumUpDownAutomaticModeAddress2.Text = "";
        }

        private void tNumUpDownAutomaticModeAddress3RestrictFrom_Enter(object sender, EventArgs e)
        {
            tNumUpDownAutomaticModeAddress3RestrictFrom.Text = "";
        }

        private void tNumUpDownAutomaticModeAddress3RestrictTo_Enter(object sender, EventArgs e)
        {
            tNumUpDownAutomaticModeAddress3RestrictTo.Text = "";
        }
        #endregion

        #region DataGridView & changelog ComboBox & Listbox methods
        /// <summary>
        /// Can be called from the bus thread. The combo box is changed only on the UI thread,
        /// through Invoke.
        /// </summary>
        public void vfnAddItemTotComboBoxChangelogs(string zChangelogName)
        {
            if (tComboBoxChangelogs.InvokeRequired)
            {
                tComboBoxChangelogs.Invoke(new Action(() => vfnAddItemTotComboBoxChangelogsFunction(zChangelogName)));
            }
            else
            {
                vfnAddItemTotComboBoxChangelogsFunction(zChangelogName);
            }
        }
        public void vfnClearComboBoxChangelogs()
        {
            if (tComboBoxChangelogs.InvokeRequired)
            {
                tComboBoxChangelogs.Invoke(new Action(() => vfnClearComboBoxChangelogsFunction()));
            }
            else
            {
                vfnClearComboBoxChangelogsFunction();
            }
        }

        private void vfnClearComboBoxChangelogsFunction()
        {
            tComboBoxChangelogs.Items.Clear();
        }

        private void vfnAddItemTotComboBoxChangelogsFunction(string zChangelogName)
        {
            tComboBoxChangelogs.Items.Add(zChangelogName);
        }
        
        private void tComboBoxChangelogs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tComboBoxChangelogs.SelectedItem != null && tComboBoxChangelogs.SelectedItem.ToString() != "")
            {
                // The changelog folder is named after the selected entry with "-Dir" added, under
                // RecentUpdates next to the executable.
                string lzPathToChangelogDir = Application.StartupPath + "\\RecentUpdates\\" + tComboBoxChangelogs.SelectedItem.ToString() + "-Dir";
                //If directory exists: Fill changelog textbox (searching for *.txt)
                if (Directory.Exists(lzPathToChangelogDir))
                {
                    // List.IndexOf compares the extension exactly, so ".TXT" or ".Txt" files are
                    // not matched.
                    List<string> lzExtensions = new List<string> { ".txt" };

                    // Searches subfolders too. If several .txt files exist, only the first one
                    // returned is shown.
                    var matches = Directory.GetFiles(lzPathToChangelogDir, "*.*", SearchOption.AllDirectories)
                        .Where(f => lzExtensions.IndexOf(Path.GetExtension(f)) >= 0).ToArray();
                    if (matches.Length > 0 && (matches[0] != null) && File.Exists(matches[0]))
                    {
                        vfnFilltRichTextBoxChangelog(matches[0]);
                    }
                    else
                    {
                        vfnShowMessageBox(CConstants.kuError, "No changelog file found for the selected product " + tComboBoxChangelogs.SelectedItem.ToString() + ".", true);
                    }
                }
                else
                {
                    vfnShowMessageBox(CConstants.kuError, "No changelog file found for the selected product " + tComboBoxChangelogs.SelectedItem.ToString() + ".", true);
                }
            }
        }
        public ListBox tfnGettListBoxLines() { return tListBoxLines; }
        public RichTextBox tfnGettRichTextBoxChangelog() { return tRichTextBoxChangelog; }
        public void vfnFilltRichTextBoxChangelog(string aPathToChangelog) 
        {
            string lzChangelogText = System.IO.File.ReadAllText(aPathToChangelog);
            tRichTextBoxChangelog.Text = lzChangelogText;
        }

        /// <summary>
        /// Return datagridview as control type
        /// </summary>
        /// <returns></returns>
        public DataGridView tfnGettDataGridView() { return tDataGridView; }
        
        /// <summary>
        /// Update text of automatic mode statusbar from thread
        /// </summary>
        /// <param name="uType">0=information 1=error</param>
        /// <param name="zString">String with message to appear in statusbar</param>
        public void vfnUpdateInfoLabelAutomaticMode(ushort uType, string zString)
        {
            // kuError and kuWarning both show red, and any unknown type shows black, the same
            // mapping as the manual mode label.
            if (uType == CConstants.kuInfo)
            {
                tToolStripStatusLabelAutomaticMode.ForeColor = Color.Black;
            }
            else if (uType == CConstants.kuError)
            {
                tToolStripStatusLabelAutomaticMode.ForeColor = Color.Red;
            }
            else if (uType == CConstants.kuWarning) //used for "critical" error meesage and/or messagebox warnings
            {
                tToolStripStatusLabelAutomaticMode.ForeColor = Color.Red;
            }
            else
            {
                tToolStripStatusLabelAutomaticMode.ForeColor = Color.Black;
            }
            tToolStripStatusLabelAutomaticMode.Text = zString;
        }

        private void vfnUpdateProgressBarAutomaticMode(int iPercent)
        {
            tToolStripProgressBarAutomaticMode.Value = iPercent;
        }

        /// <summary>
        /// Setup datagrid data types, sizes, style, properties etc
        /// </summary>
        private void vfnSetupDataGridView()
        {
            //Verify DPI scaling
            Graphics g = this.CreateGraphics();
            float dpiY = g.DpiY;
            //constructor
            DataGridViewCheckBoxColumn tDGVCheckboxCol = new DataGridViewCheckBoxColumn();

            tDGVCheckboxCol.ValueType = typeof(bool);
            tDGVCheckboxCol.Name = "tDataGridViewCheckboxColumn";
            tDGVCheckboxCol.HeaderText = "Instal update";
            //SetWidth
            tDGVCheckboxCol.Width = (55 * (int)dpiY) / 96;
            tDataGridView.Columns.Add(tDGVCheckboxCol);

            // The checkbox column just added is kuIndexInstalUpdate. Setting ColumnCount appends the
            // text columns up to kuIndexInstallationProgress; the kuIndex… constants name each of them.
            tDataGridView.ColumnCount = CConstants.kuDataGridViewNumberOfColumns;
            tDataGridView.ColumnHeadersDefaultCellStyle.BackColor =Color.Navy;
            tDataGridView.ColumnHeadersDefaultCellStyle.ForeColor = Color.White;
            tDataGridView.ColumnHeadersDefaultCellStyle.Font = new Font(tDataGridView.Font, FontStyle.Bold);
            tDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            tDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            tDataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            tDataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            tDataGridView.GridColor = Color.Black;
            tDataGridView.RowHeadersVisible = true;

            //set headers and properties after checkboc col
            tDataGridView.Columns[CConstants.kuIndexAddress].Name = "Address";
            tDataGridView.Columns[CConstants.kuIndexAddress].Width = 60 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexAddress].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexProductName].Name = "Product name";
            tDataGridView.Columns[CConstants.kuIndexProductName].Width = 160 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexProductName].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexOrderNumber].Name = "Order number";
            tDataGridView.Columns[CConstants.kuIndexOrderNumber].Width = 60 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexOrderNumber].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexSerialNumber].Name = "Serial number";
            tDataGridView.Columns[CConstants.kuIndexSerialNumber].Width = 115 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexSerialNumber].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexDeviceVersion].Name = "Device version";
            tDataGridView.Columns[CConstants.kuIndexDeviceVersion].Width = 65 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexDeviceVersion].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexAvailableVersion].Name = "Available version";
            tDataGridView.Columns[CConstants.kuIndexAvailableVersion].Width = 65 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexAvailableVersion].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexLoadState].Name = "Load state";
            tDataGridView.Columns[CConstants.kuIndexLoadState].Width = 100 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexLoadState].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexStatus].Name = "Status";
            tDataGridView.Columns[CConstants.kuIndexStatus].Width = 120 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexStatus].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexTransmissionProgress].Name = "Transmission progress";
            tDataGridView.Columns[CConstants.kuIndexTransmissionProgress].Width = 100 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexTransmissionProgress].ReadOnly = true;
            tDataGridView.Columns[CConstants.kuIndexInstallationProgress].Name = "Installation progress";
            tDataGridView.Columns[CConstants.kuIndexInstallationProgress].Width = 100 * (int)dpiY / 96;
            tDataGridView.Columns[CConstants.kuIndexInstallationProgress].ReadOnly = true;

            tDataGridView.SelectionMode = DataGridViewSelectionMode.CellSelect;
            tDataGridView.CellFormatting += new DataGridViewCellFormattingEventHandler(tDataGridView_CellFormatting);
        }

        /// <summary>
        /// EventHandler for gray background of datagridviewcells which are readonly
        /// </summary>
        private void tDataGridView_CellFormatting(object sender,
            DataGridViewCellFormattingEventArgs e)
        {
            DataGridViewCell cell = this.tDataGridView[e.ColumnIndex, e.RowIndex];

            // Gray marks any read-only cell. This includes the checkbox of devices whose update is
            // blocked, which vfnDataGridViewAddRowFunction sets to read-only.
            cell.Style.BackColor = cell.ReadOnly ? Color.LightGray : Color.White;
        }

        /// <summary>
        /// Invoke thread independent (generally from CTaskHandler.vfnKNXTasksVerify*)
        /// </summary>
        /// <param name="tDevice">Device object</param>
        public void vfnDataGridViewAddDevice(CUpdateHandler.SCalrelioDevice tDevice)
        {
            // Invoke blocks the calling thread until the row has been added on the UI thread.
            if (tDataGridView.InvokeRequired)
            {
                tDataGridView.Invoke(new Action(() => vfnDataGridViewAddRowFunction(tDevice)));
            }
            else
            {
                vfnDataGridViewAddRowFunction(tDevice);
            }
        }

        private void vfnDataGridViewAddRowFunction(CUpdateHandler.SCalrelioDevice tDevice)
        {
            // The argument order must match the column order set up in vfnSetupDataGridView
            // (kuIndexInstalUpdate through kuIndexStatus). The two progress columns start empty.
            tDataGridView.Rows.Add(tDevice.bInstalUpdate, tDevice.zAddress, tDevice.zDeviceName, tDevice.zOrderNumber, tDevice.zSerialNumber, tDevice.zDeviceVersionAndRevision, tDevice.zOnlineUpdateVersionAndRevision, tDevice.zLoadstate, tDevice.zStatus);
            if (tDevice.bBlockUpdate == true)
            {
                // AllowUserToAddRows is false in the designer, so there is no placeholder row and
                // the last row is always the one Rows.Add just appended. A read-only checkbox cell
                // is drawn gray by tDataGridView_CellFormatting and cannot be ticked.
                this.tDataGridView.Rows[tDataGridView.Rows.Count - 1].Cells[CConstants.kuIndexInstalUpdate].ReadOnly = true;
            }
        }

        public void vfnDataGridViewDeleteAllRows()
        {
            if (tDataGridView.InvokeRequired)
            {
                tDataGridView.Invoke(new Action(() => vfnDataGridViewDeleteAllRowsFunction()));
            }
            else
            {
                vfnDataGridViewDeleteAllRowsFunction();
            }
        }

        private void vfnDataGridViewDeleteAllRowsFunction()
        {
            // The inner pass may stop early if the collection changes while it is being
            // enumerated. The outer loop repeats passes until no rows are left.
            do
            {
                foreach (DataGridViewRow tRow in tDataGridView.Rows)
                {
                    try
                    {
                        tDataGridView.Rows.Remove(tRow);
                    }
                    catch (Exception)
                    {
                        //bad style programming but needed because something changes Rows.Count property and tossing iterator exception
                    }
                }
            } while (tDataGridView.Rows.Count > 0);
        }

        /// <summary>
        /// uColIndex is a column index as set up in vfnSetupDataGridView, e.g. kuIndexDeviceVersion
        /// or kuIndexLoadState.
        /// </summary>
        public void vfnDataGridViewUpdateCell(string zAddress, ushort uColIndex, string zValue)
        {
            if (tDataGridView.InvokeRequired)
            {
                tDataGridView.Invoke(new Action(() => vfnDataGridViewUpdateCellFunction(zAddress, uColIndex, zValue)));
            }
            else
            {
                vfnDataGridViewUpdateCellFunction(zAddress, uColIndex, zValue);
            }
        }

        private void vfnDataGridViewUpdateCellFunction(string zAddress, ushort uColIndex, string zValue)
        {
            foreach (DataGridViewRow tRow in tDataGridView.Rows)
            {
                // Finds the row by comparing the Address column (kuIndexAddress) as text. Only the
                // first matching row is changed; an address without a row changes nothing.
                if (tRow.Cells[CConstants.kuIndexAddress].Value.ToString() == zAddress)
                {
                    tRow.Cells[uColIndex].Value = zValue;
                    return;
                }
            }
        }
        #endregion

        #region Enable/disable Controls
        /// <summary>
        /// Enable line scan controls for AUTOMATIC MODE (bus scanning frame) -> for outside threads
        /// </summary>
        public void vfnEnableAllLineScanControls()
        {
            // All controls of the form belong to the same UI thread. Asking one control whether
            // Invoke is required and invoking through another gives the same result.
            if (tButtonManualModeTransmit.InvokeRequired)
            {
                tLabelManualModeInfo.Invoke(new Action(() => vfnEnableAllLineScanControlsFunction()));
            }
            else
            {
                vfnEnableAllLineScanControlsFunction();
            }
        }
        private void vfnEnableAllLineScanControlsFunction()
        {
            tNumUpDownAutomaticModeAddress1.Enabled = true;
            tNumUpDownAutomaticModeAddress2.Enabled = true;
            tNumUpDownAutomaticModeAddress3RestrictFrom.Enabled = true;
            tNumUpDownAutomaticModeAddress3RestrictTo.Enabled = true;

            tButtonAddLine.Enabled = true;
            tButtonRemoveLine.Enabled = true;
            tButtonScanLine.Enabled = true;
            tButtonAbortScan.Enabled = true;
            tListBoxLines.Enabled = true;

        }
        /// <summary>
        /// Disable line scan controls for AUTOMATIC MODE (bus scanning frame) -> for outside threads
        /// </summary>
        public void vfnDisableAllLineScanControls()
        {
            if (tButtonManualModeTransmit.InvokeRequired)
            {
                tLabelManualModeInfo.Invoke(new Action(() => vfnDisableAllLineScanControlsFunction()));
            }
            else
            {
                vfnDisableAllLineScanControlsFunction();
            }
        }
        private void vfnDisableAllLineScanControlsFunction()
        {
            tNumUpDownAutomaticModeAddress1.Enabled = false;
            tNumUpDownAutomaticModeAddress2.Enabled = false;
            tNumUpDownAutomaticModeAddress3RestrictFrom.Enabled = false;
            tNumUpDownAutomaticModeAddress3RestrictTo.Enabled = false;

            tButtonAddLine.Enabled = false;
            tButtonRemoveLine.Enabled = false;
            tButtonScanLine.Enabled = false;
            tButtonAbortScan.Enabled = false;
            tListBoxLines.Enabled = false;
 
        }

        /// <summary>
        /// Enable update controls for AUTOMATIC MODE (Update frame) -> for outside threads
        /// </summary>
        public void vfnEnableAllUpdateControls()
        {
            if (tButtonManualModeTransmit.InvokeRequired)
            {
                tLabelManualModeInfo.Invoke(new Action(() => vfnEnableAllUpdateControlsFunction()));
            }
            else
            {
                vfnEnableAllUpdateControlsFunction();
            }
        }
        private void vfnEnableAllUpdateControlsFunction()
        {
            tButtonUpdateSelectedDevices.Enabled = true;
            tButtonAutomaticModeAbortUpdade.Enabled = true;
            tButtonRefreshDeviceVersions.Enabled = true;
            tButtonRefreshLoadStates.Enabled = true;
            tTabPageManualMode.Enabled = true;
        }
        /// <summary>
        /// Disable update controls for AUTOMATIC MODE (Update frame) -> for outside threads
        /// </summary>
        public void vfnDisableAllUpdateControls()
        {
            if (tButtonManualModeTransmit.InvokeRequired)
            {
                tLabelManualModeInfo.Invoke(new Action(() => vfnDisableAllUpdateControlsFunction()));
            }
            else
            {
                vfnDisableAllUpdateControlsFunction();
            }
        }
        private void vfnDisableAllUpdateControlsFunction()
        {
            tButtonUpdateSelectedDevices.Enabled = false;
            tButtonAutomaticModeAbortUpdade.Enabled = false;
            tButtonRefreshDeviceVersions.Enabled = false;
            tButtonRefreshLoadStates.Enabled = false;
        }
        #endregion
        #endregion

        #region MANUAL MODE
        /// <summary>
        /// Return reference to label containing the update path (updatepath could have reached letter limitation as well due lazy show) - used by external task manual mode class.
        /// </summary>
        /// <returns>LabelControl for updatepath</returns>
        public Label tfnGettLabelManualModeUpdatepath() { return tLabelManualModeUpdatepath; }

        private void tButtonManualModeUpdateFile_Click(object sender, EventArgs e)
        {
            //Generally reset Bus connection after backend settings (or further information from knx-file) has changed
            tUpdateHandler.vfnResetBusConnection();
            // The bus connection is reset before a new update file is read, so the next transfer
            // does not reuse a connection set up for the previous file.
            tUpdateHandler.ufnReadUpdateFile("");
        }

        /// <summary>
        /// Return reference to abort button (MANUAL MODE) for external task manual mode class
        /// </summary>
        /// <returns>ButtonControl for abort</returns>
        public Button tfnGettButtonManualModeAbort() { return tButtonManualModeAbort; }

        private void tButtonManualModeAbort_Click(object sender, EventArgs e)
        {
            tUpdateHandler.bAbortKNXThread = true;
            tUpdateHandler.vfnResetBusConnection();          
            vfnEnableAllControlsInManualMode();
            vfnUpdateProgressBar(0);
            // Uses kuInfo, so the abort message shows in black, not in error red.
            vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuManual, "Operation aborted. You can choose to select other update file and/or start Transmission again..", true);
        }

        /// <summary>
        /// Return reference to transmit button (MANUAL MODE) for external task manual mode class
        /// </summary>
        /// <returns>ButtonControl for transmit</returns>
        public Button tfnGettButtonManualModeTransmit() { return tButtonManualModeTransmit; }

        private void tButtonManualModeTransmit_Click(object sender, EventArgs e)
        {
            if (tUpdateHandler.bAbortKNXThread == true)
            {
                tUpdateHandler.bAbortKNXThread = false;
            }

            //Disable tabs/controls
            tTabPageAutomaticMode.Enabled = false;
            tNumUpDownManualModeAddress1.Enabled = false;
            tNumUpDownManualModeAddress2.Enabled = false;
            tNumUpDownManualModeAddress3.Enabled = false;
            tButtonManualModeUpdateFile.Enabled = false;
            tButtonManualModeTransmit.Enabled = false;
            tButtonManualModeInfo.Enabled = false;
            tButtonManualModeHelp.Enabled = false;
            // Abort is the only manual control left enabled while the thread runs.
            // vfnEnableAllControlsInManualMode reverses this list.
            tButtonManualModeAbort.Enabled = true;

            tProgressBarManualMode.Value = 0;

            vfnDisableExpertModeControls();
            vfnDisableSecureControls();

            //Start KNX Thread

            tUpdateHandler.tKNXThread = new Thread(tUpdateHandler.vfnKNXTasksManualMode);
            tUpdateHandler.tKNXThread.IsBackground = true;
            tUpdateHandler.tKNXThread.Start();
        }

        /// <summary>
        /// Return reference to address1Chooser (MANUAL MODE) for external task manual mode class
        /// </summary>
        /// <returns>NumericUpDownControl for adress1Chooser</returns>
        public NumericUpDown tfnGettNumUpDownManualModeAddress1() { return tNumUpDownManualModeAddress1; }
               
        /// <summary>
        /// Return reference to address2Chooser (MANUAL MODE) for external task manual mode class
        /// </summary>
        /// <returns>NumericUpDownControl for adress2Chooser</returns>
        public NumericUpDown tfnGettNumUpDownManualModeAddress2() { return tNumUpDownManualModeAddress2; }
        
        /// <summary>
        /// Return reference to address3Chooser (MANUAL MODE) for external task manual mode class
        /// </summary>
        /// <returns>NumericUpDownControl for adress3Chooser</returns>
        public NumericUpDown tfnGettNumUpDownManualModeAddress3() { return tNumUpDownManualModeAddress3; }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (MANUAL MODE) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownManualModeAddress1_Enter(object sender, EventArgs e)
        {
            tNumUpDownManualModeAddress1.Text = "";
        }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (MANUAL MODE) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownManualModeAddress2_Enter(object sender, EventArgs e)
        {
            tNumUpDownManualModeAddress2.Text = "";
        }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (MANUAL MODE) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownManualModeAddress3_Enter(object sender, EventArgs e)
        {
            tNumUpDownManualModeAddress3.Text = "";
        }

        /// <summary>
        /// Return dot separted address combined by 3 numericUpDown field values
        /// </summary>
        /// <returns>device address as dot separated string</returns>
        public string zfnGetDotSeparatedAddress()
        {
            // Joins the three fields with dots, e.g. 1, 1 and 20 give "1.1.20". The designer caps
            // the fields at 15, 15 and 255.
            return tNumUpDownManualModeAddress1.Value.ToString() + "." + tNumUpDownManualModeAddress2.Value.ToString() + "." + tNumUpDownManualModeAddress3.Value.ToString();
        }

        /// <summary>
        /// Eventhandler triggered on checkbox activate expert mode
        /// </summary>
        private void tCheckboxExpertMode_CheckedChanged(object sender, EventArgs e)
        {
            //Generally reset Bus connection after backend settings (or further information from knx-file) has changed
            tUpdateHandler.vfnResetBusConnection();

            if (tCheckboxActivateExpertMode.Checked)
            {
                vfnEnableExpertMode();
            }
            else
            {
                vfnDisableExpertMode();
            }
        }

        private void tCheckBoxManualModeShowExpertSettings_CheckedChanged(object sender, EventArgs e)
        {
            //Read all locations stuff now
            int appFormWidth = this.Size.Width;
            int appFormHeight = this.Size.Height;
            int tPanelMainGUILocationX = tPanelManualModeMainGUI.Location.X;
            int tPanelMainGUILocationY = tPanelManualModeMainGUI.Location.Y;
            int tabControlModeSwitchWidth = tTabControlModeSwitch.Size.Width;
            int tabControlModeSwitchHeight = tTabControlModeSwitch.Size.Height;

            // Each branch is the exact inverse of the other, using the same group height. This
            // only stays balanced because the handler runs once per real change of Checked.
            if (tCheckBoxManualModeShowExpertSettings.Checked)
            {
                //Handle expert container visibility
                this.Size = new Size(appFormWidth, appFormHeight + tGroupBoxExpertContainer.Size.Height);
                tTabControlModeSwitch.Size = new Size(tabControlModeSwitchWidth, tabControlModeSwitchHeight + tGroupBoxExpertContainer.Size.Height);

                //Move elements (simply adding new values to existng values to make relative move possible)
                tPanelManualModeMainGUI.Location = new Point(tPanelMainGUILocationX, tPanelMainGUILocationY + tGroupBoxExpertContainer.Size.Height);
                tGroupBoxExpertContainer.Visible = true;
                tGroupBoxExpertContainer.Enabled = true;
            }
            else
            {
                //Handle expert container visibility
                tGroupBoxExpertContainer.Visible = false;
                tGroupBoxExpertContainer.Enabled = false;

                //Move elements
                tPanelManualModeMainGUI.Location = new Point(tPanelMainGUILocationX, tPanelMainGUILocationY - tGroupBoxExpertContainer.Size.Height);
                tTabControlModeSwitch.Size = new Size(tabControlModeSwitchWidth, tabControlModeSwitchHeight - tGroupBoxExpertContainer.Size.Height);
                this.Size = new Size(appFormWidth, appFormHeight - tGroupBoxExpertContainer.Size.Height);
            }
        }

        /// <summary>
        /// Enable all expert mode controls
        /// </summary>
        private void vfnEnableExpertMode()
        {
            tGroupBoxExpertMode.Enabled = true;
            tUpdateHandler.bExpertModeActivated = true;
            // The expert warning goes only to the manual mode label and is not written to the log.
            this.vfnUpdateInfoLabel(CConstants.kuError, CConstants.kuManual, "WARNING: Generally it's not necessary to activate expert mode!\nActivate it only after consultation with manufacturer's support or, if you know what you're doing!", false);
        }

        /// <summary>
        /// Disable all expert mode controls
        /// </summary>
        private void vfnDisableExpertMode()
        {
            tGroupBoxExpertMode.Enabled = false;
            tUpdateHandler.bExpertModeActivated = false;
            this.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuManual, "", false);
        }

        /// <summary>
        /// Get APDU Length numericupdown element
        /// </summary>
        /// <returns>NumericUpDown element</returns>
        public NumericUpDown tfnGettNumUpDownExpertModeAPDULength() { return tNumUpDownExpertModeAPDULength; }

        /// <summary>
        /// Get Retries numericupdown element
        /// </summary>
        /// <returns>NumericUpDown element</returns>
        public NumericUpDown tfnGettNumUpDownExpertModeRetries() { return tNumUpDownExpertModeRetries; }

        /// <summary>
        /// Get radio button object for extended memory write
        /// </summary>
        /// <returns>RadioButton element</returns>
        public RadioButton tfnGettRadioButtonExpertModeExtendedMemoryWrite() { return tRadioButtonExpertModeExtendedMemoryWrite; }

        /// <summary>
        /// Get checkbox object for unload device mask 0705
        /// </summary>
        /// <returns>CheckBox element</returns>
        public CheckBox tfnGettCheckBoxExpertModeUnloadDevice() { return tCheckBoxExpertModeUnloadDevice; }

        private void tRadioButtonExpertModeUserMemoryWrite_CheckedChanged(object sender, EventArgs e)
        {
            // Changing any expert transfer setting drops the current bus connection, the same as
            // the other settings handlers do.
            tUpdateHandler.vfnResetBusConnection();
        }

        private void tRadioButtonExpertModeExtendedMemoryWrite_CheckedChanged(object sender, EventArgs e)
        {
            tUpdateHandler.vfnResetBusConnection();
        }

        private void tCheckBoxExpertModeUnloadDevice_CheckedChanged(object sender, EventArgs e)
        {
            tUpdateHandler.vfnResetBusConnection();
        }

        private void tNumUpDownExpertModeAPDULength_ValueChanged(object sender, EventArgs e)
        {
            tUpdateHandler.vfnResetBusConnection();
        }

        private void tNumUpDownExpertModeRetries_ValueChanged(object sender, EventArgs e)
        {
            tUpdateHandler.vfnResetBusConnection();
        }

        /// <summary>
        /// Update text of manual mode statusbar
        /// </summary>
        /// <param name="uType">0=information 1=error</param>
        /// <param name="zString">String with message to appear in statusbar</param>
        private void vfnUpdateInfoLabelManualMode(ushort uType, string zString)
        {
            if (uType == CConstants.kuInfo)
            {
                tLabelManualModeInfo.ForeColor = Color.Black;
            }
            else if (uType == CConstants.kuError)
            {
                tLabelManualModeInfo.ForeColor = Color.Red;
            }
            else if (uType == CConstants.kuWarning) //used for "critical" error meesage and/or messagebox warnings
            {
                tLabelManualModeInfo.ForeColor = Color.Red;
            }
            else
            {
                tLabelManualModeInfo.ForeColor = Color.Black;
            }
            tLabelManualModeInfo.Text = zString;
        }

        private void vfnUpdateProgressBarManualMode(int iPercent)
        {
            tProgressBarManualMode.Value = iPercent;
        }

        /// <summary>
        /// Enable all controls in manual mode (backend has finished, enable GUI controls again) -> for outside threads
        /// </summary>
        public void vfnEnableAllControlsInManualMode()
        {
            if (tButtonManualModeTransmit.InvokeRequired)
            {
                tLabelManualModeInfo.Invoke(new Action(() => vfnEnableAllControlsInManualModeFunction()));
            }
            else
            {
                vfnEnableAllControlsInManualModeFunction();
            }
        }
        private void vfnEnableAllControlsInManualModeFunction()
        {
            //Enable all controls in manual mode
            tNumUpDownManualModeAddress1.Enabled = true;
            tNumUpDownManualModeAddress2.Enabled = true;
            tNumUpDownManualModeAddress3.Enabled = true;
            tButtonManualModeUpdateFile.Enabled = true;
            //Enable transmit if a update file was choosen before
            tButtonManualModeTransmit.Enabled = tUpdateHandler.bValidUpdate;
            tButtonManualModeInfo.Enabled = true;
            tButtonManualModeHelp.Enabled = true;

            //Enable other tabPage
            tTabPageAutomaticMode.Enabled = true;

            vfnEnableExpertModeControls();
            vfnEnableSecureControls();
        }

        /// <summary>
        /// Enable expert mode controls -> for outside threads
        /// </summary>
        public void vfnEnableExpertModeControls()
        {
            if (tGroupBoxExpertMode.InvokeRequired)
            {
                tGroupBoxExpertMode.Invoke(new Action(() => vfnEnableExpertModeControlsFunction()));
            }
            else
            {
                vfnEnableExpertModeControlsFunction();
            }
        }
        private void vfnEnableExpertModeControlsFunction()
        {
            tCheckboxActivateExpertMode.Enabled = true;
            tGroupBoxExpertMode.Enabled = true;
        }
        /// <summary>
        /// Disable ürxpert mode controls -> for outside threads
        /// </summary>
        public void vfnDisableExpertModeControls()
        {
            if (tGroupBoxExpertMode.InvokeRequired)
            {
                tGroupBoxExpertMode.Invoke(new Action(() => vfnDisableExpertModeControlsFunction()));
            }
            else
            {
                vfnDisableExpertModeControlsFunction();
            }
        }

        private void vfnDisableExpertModeControlsFunction()
        {
            tCheckboxActivateExpertMode.Enabled = false;
            tGroupBoxExpertMode.Enabled = false;
        }
        #endregion

        #region GENERAL
        public CMainForm()
        {
            InitializeComponent();
            //Register Task Update handler class and try to create COM-object etc
            tUpdateHandler = new CUpdateHandler(this);

            //Get current release version
            CMainForm.tVersionString = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            CMainForm.tVersionString = CMainForm.tVersionString.Replace(".", "");
            CMainForm.tVersionString = CMainForm.tVersionString.Insert(1, ".");

            //Set GUI for startup configuration
            this.MinimizeBox = true;
            int appFormWidth = this.Size.Width;
            int appFormHeight = this.Size.Height;
            // The designer lays the form out with the secure and expert groups in place, but both
            // start hidden. This removes their heights once: the form loses both heights, the tab
            // control moves up by the secure height, and the manual panel moves up by the expert
            // height. The checkbox handlers later add the same amounts back.
            this.Size = new Size(appFormWidth, appFormHeight - tGroupBoxSecure.Size.Height - tGroupBoxExpertContainer.Size.Height);
            int tabControlModeSwitchWidth = tTabControlModeSwitch.Size.Width;
            int tabControlModeSwitchHeight = tTabControlModeSwitch.Size.Height;
            // The tab control loses the expert height plus 5 px, while the expert toggle handler
            // only adds back the bare expert height.
            tTabControlModeSwitch.Size = new Size(tabControlModeSwitchWidth, tabControlModeSwitchHeight - tGroupBoxExpertContainer.Size.Height - 5);
            int tTabControlModeSwitchLocationX = tTabControlModeSwitch.Location.X;
            int tTabControlModeSwitchLocationY = tTabControlModeSwitch.Location.Y;
            tTabControlModeSwitch.Location = new Point(tTabControlModeSwitchLocationX, tTabControlModeSwitchLocationY - tGroupBoxSecure.Size.Height);
            int tPanelManualModeMainGUILocationX = tPanelManualModeMainGUI.Location.X;
            int tPanelManualModeMainGUILocationY = tPanelManualModeMainGUI.Location.Y;
            tPanelManualModeMainGUI.Location = new Point(tPanelManualModeMainGUILocationX, tPanelManualModeMainGUILocationY - tGroupBoxExpertContainer.Size.Height);

            tButtonManualModeAbort.Enabled = false;

            // The manufacturer constant selects the title prefix, the icon and the default manual
            // address: 15.15.255 in this branch, 15.15.1 in the other. The other branch also
            // replaces the notes text.
            if (CConstants.kzToolManufacturer.Equals("Calrelio"))
            {
                this.Text = "Calrelio " + this.Text + " " + CMainForm.tVersionString;
                this.Icon = Properties.Resources.programIcon;
                tNumUpDownManualModeAddress1.Value = 15;
                tNumUpDownManualModeAddress2.Value = 15;
                tNumUpDownManualModeAddress3.Value = 255;
            }
            else 
            {
                this.Text = this.Text + " " + CMainForm.tVersionString;
                this.Icon = null;
                tLabelManualModeNote2.Text = "- Use Manual Mode to update IPR300SREG, IPS300SREG, 203201SIPSR\n" +
                    "- Manual Mode is also recommended to easily update one single device or if no internet connection is available\n" +
                    "- Automatic Mode is recommended if you have many supported Fennorio devices installed and need to check update availability and instal updates by only a few clicks\n" +
                    "- Check User manual for supported Fennorio devices and detailed information";
                tNumUpDownManualModeAddress1.Value = 15;
                tNumUpDownManualModeAddress2.Value = 15;
                tNumUpDownManualModeAddress3.Value = 1;
            }


            //Write to log file and GUI that backend/frontend init went fine
            this.vfnWriteToLogFile(CConstants.kuInfo,"UpdateTool Version: "+tVersionString+" - Select file..");
            this.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuManual, "Please read the help file (manual) carefully before update transmission!",false);
            this.vfnUpdateInfoLabel(CConstants.kuInfo, CConstants.kuAuto, "Please add at least one line to scan and then click 'Scan line' to search for supported devices..",false);

            //Get ready for automatic mode (calrelio devices) -> Setup datagrid view properties etc
            this.vfnSetupDataGridView();

            //Check for KNXUpdateTool version(only if internet connection available and version is retreivable)
            string zOnlineVersionsLogJson = "";
            // The online check only runs when the handler reports an internet connection.
            // Otherwise a dialog offers the same choice without any version comparison.
            if (tUpdateHandler.bCheckInternetConnection())
            {
                try
                {
                    if (CConstants.kzToolManufacturer.Equals("Calrelio"))
                    {
                        zOnlineVersionsLogJson = new WebClient().DownloadString("https://www.vendor.example/downloads/1151/VersionsLog.json");
                    }
                    else
                    {
                        zOnlineVersionsLogJson = new WebClient().DownloadString(CUpdateHandler.zfnGetUpdateServerUrl() + "VersionsLog-partner.json");
                    }
                    SVersionsLogJson tVersionsLogJson = JsonConvert.DeserializeObject<SVersionsLogJson>(zOnlineVersionsLogJson);
                    // Both versions are compared as doubles built the same way, e.g. online
                    // "1.240" against local "1.234". If the online string does not parse, an
                    // exception is thrown and the catch branch below shows the "not able to
                    // verify" dialog.
                    double zOnLineVersion = Convert.ToDouble(tVersionsLogJson.UpdateToolV2);
                    // tVersionString already has the single-dot form built in this constructor.
                    double zLocalVersion = Convert.ToDouble(tVersionString);
                    if (zOnLineVersion > zLocalVersion)
                    {
                        string tOnlineMessage = "There is a new version available for the Update Tool!\n\nLocal: " + tVersionString + "\nOnline: " + tVersionsLogJson.UpdateToolV2.ToString() + "\n\n";
                        // If the JSON has no UpdateToolChanges array, this foreach throws and
                        // control passes to the catch below, so the user sees the generic
                        // verification failure instead of the update notice.
                        foreach (string s in tVersionsLogJson.UpdateToolChanges)
                        {
                            tOnlineMessage = tOnlineMessage + s + "\n";
                        }
                        tOnlineMessage = tOnlineMessage + "\nIt's highly recommended to always use the latest version of the UpdateTool.\nNewer versions may contain important bug fixes.\n\nYes: Close application and visit manufacturer's homepage using webbroser to get latest version\nNo: Proceed with old version (NOT RECOMMENDED!)";
                        DialogResult dlgresult = MessageBox.Show(tOnlineMessage, "Verify UpdateTool version", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                        // Yes opens the download page in the browser and closes the form. No, or
                        // an equal or older online version, lets the constructor run to the end.
                        if (dlgresult == DialogResult.Yes)
                        {
                            //Open Browser to to latest files
                            if (CConstants.kzToolManufacturer.Equals("Calrelio"))
                            {
                                System.Diagnostics.Process.Start("http://vendor.example/e-downloads.html");
                            }
                            else
                            {
                                System.Diagnostics.Process.Start("https://www.partner.example/en/722/downloads/technical-downloads/technical-downloads/?sections%5B0%5D=12&search=3904&rpp=10#");
                            }
                            //KNX has set interlock for numerous updates in order to avoid damages to device... Install failures might happen leaving KNX bus and update object in a strange state
                            //Restart of tool/knx bus might be required
                            Close();
                        }
                    }
                }
                catch (Exception)
                {
                    DialogResult dlgresult = MessageBox.Show("Not able to verify update tool version automatically (VersionsLog.json not available). Please contact support.\n\nIt's highly recommended to verify if you're running the latest version of the UpdateTool before use.\nNewer versions may contain important bug fixes.\n\nCheck now?\nYes: Visit manufacturer's homepage using webbrowser\nNo: Proceed with old version (NOT RECOMMENDED!)", "Verify UpdateTool version", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    
                    if (dlgresult == DialogResult.Yes)
                    {
                        //Open Browser to to latest files
                        if (CConstants.kzToolManufacturer.Equals("Calrelio"))
                        {
                            System.Diagnostics.Process.Start("http://vendor.example/e-downloads.html");
                        }
                        else
                        {
                            System.Diagnostics.Process.Start("https://www.partner.example");
                        }
                        //KNX has set interlock for numerous updates in order to avoid damages to device... Install failures might happen leaving KNX bus and update object in a strange state
                        //Restart of tool/knx bus might be required
                        Close();
                    }
                }
            }
            else
            {
                DialogResult dlgresult = MessageBox.Show("Not able to verify update tool version automatically (maybe no internet connection or server down).\n\nIt's highly recommended to verify if you're running the latest version of the UpdateTool before use.\nNewer versions may contain important bug fixes.\n\nCheck now?\nYes: Visitmanufacturer's homepage using webbroser\nNo: Proceed with existing version (NOT RECOMMENDED!)", "Verify UpdateTool version", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dlgresult == DialogResult.Yes)
                {
                    //Open Browser to to latest files
                    if (CConstants.kzToolManufacturer.Equals("Calrelio"))
                    {
                        System.Diagnostics.Process.Start("http://vendor.example/e-downloads.html");
                    }
                    else
                    {
                        System.Diagnostics.Process.Start("https://www.partner.example");
                    }
                    //KNX has set interlock for numerous updates in order to avoid damages to device... Install failures might happen leaving KNX bus and update object in a strange state
                    //Restart of tool/knx bus might be required
                    Close();
                }
            }            
        }

        /// <summary>
        /// Info button for license information(MANUAL MODE) shown in infoform dialog
        /// </summary>
        private void tButtonManualModeInfo_Click(object sender, EventArgs e)
        {
            //Show Info form
            CInfoForm tCInfoForm = new CInfoForm();
            // Shown non-modal, and a new window opens on each click.
            tCInfoForm.Show();
        }
        
        /// <summary>
        /// Help button (MANUAL MODE) show user manual (as PDF form)
        /// </summary>
        private void tButtonManualModeHelp_Click(object sender, EventArgs e)
        {
            if (CConstants.kzToolManufacturer.Equals("Calrelio"))
            {
                try
                {
                    // A bare file name is resolved against the working directory and opened with
                    // the program associated with .pdf files. Any failure, such as a missing file
                    // or no PDF viewer, ends in the error box below.
                    System.Diagnostics.Process.Start("Manual-Calrelio-KNX-Update.pdf");
                }
                catch (Exception exception)
                {
                    vfnShowMessageBox(CConstants.kuError, "Manual (Manual-Calrelio-KNX-Update.pdf) could not be opened:\n" + exception.Message, true);
                }
            }
            else
            {
                try
                {
                    System.Diagnostics.Process.Start("Manual-KNX-Update.pdf");
                }
                catch (Exception exception)
                {
                    vfnShowMessageBox(CConstants.kuError, "Manual (Manual-KNX-Update.pdf) could not be opened:\n" + exception.Message, true);
                }
            }
        }
        #endregion

        #region SECURE ELEMENTS
        private void tButtonManualModeKnxkeysFile_Click(object sender, EventArgs e)
        {
            //Generally reset Bus connection after backend settings (or further information from knx-file) has changed
            tUpdateHandler.vfnResetBusConnection();
            tUpdateHandler.vfnReadKnxkeysFile();
        }

        /// <summary>
        /// Enable all secure controls
        /// </summary>
        private void vfnEnableSecure()
        {
            // Only the flag and the input fields change here. The secure group box itself is
            // enabled or disabled through vfnEnableSecureControls and vfnDisableSecureControls.
            tUpdateHandler.bSecureActivated = true;
            tButtonKnxkeysFile.Enabled = true;
            tTextBoxSecurePassword.Enabled = true;
            tNumUpDownSecureTunnelAddress1.Enabled = true;
            tNumUpDownSecureTunnelAddress2.Enabled = true;
            tNumUpDownSecureTunnelAddress3.Enabled = true;
        }

        /// <summary>
        /// Disable all secure controls
        /// </summary>
        private void vfnDisableSecure()
        {
            tUpdateHandler.bSecureActivated = false;
            tButtonKnxkeysFile.Enabled = false;
            tTextBoxSecurePassword.Enabled = false;
            tNumUpDownSecureTunnelAddress1.Enabled = false;
            tNumUpDownSecureTunnelAddress2.Enabled = false;
            tNumUpDownSecureTunnelAddress3.Enabled = false;
        }

        /// <summary>
        /// Eventhandler triggered on checkbox activate secure mode
        /// </summary>
        private void tCheckboxSecure_CheckedChanged(object sender, EventArgs e)
        {
            //Generally reset Bus connection after backend settings (or further information from knx-file) has changed
            tUpdateHandler.vfnResetBusConnection();

            if (tCheckboxSecure.Checked)
            {
                vfnEnableSecure();
            }
            else
            {
                vfnDisableSecure();
            }
        }

        public TextBox tfnGettTextBoxManualModeSecurePassword() { return tTextBoxSecurePassword; }
      
        public NumericUpDown tfnGettNumUpDownSecureTunnelAddress1() { return tNumUpDownSecureTunnelAddress1; }

        public NumericUpDown tfnGettNumUpDownSecureTunnelAddress2() { return tNumUpDownSecureTunnelAddress2; }
    
        public NumericUpDown tfnGettNumUpDownSecureTunnelAddress3() { return tNumUpDownSecureTunnelAddress3; }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (SECURE TUNNEL) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownSecureTunnelAddress1_Enter(object sender, EventArgs e)
        {
            tNumUpDownSecureTunnelAddress1.Text = "";
        }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (SECURE TUNNEL) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownSecureTunnelAddress2_Enter(object sender, EventArgs e)
        {
            tNumUpDownSecureTunnelAddress2.Text = "";
        }

        /// <summary>
        /// EventHandler for empty numericUpDown address objects on focus (SECURE TUNNEL) to hide "0" as "0" can't be overwritten
        /// </summary>
        private void tNumUpDownSecureTunnelAddress3_Enter(object sender, EventArgs e)
        {
            tNumUpDownSecureTunnelAddress3.Text = "";
        }

        /// <summary>
        /// Return dot separted address combined by 3 numericUpDown field values
        /// </summary>
        /// <returns>device address as dot separated string</returns>
        public string zfnGetDotSeparatedSecureTunnelAddress()
        {
            // Same format as zfnGetDotSeparatedAddress. The designer defaults give "15.15.2".
            return tNumUpDownSecureTunnelAddress1.Value.ToString() + "." + tNumUpDownSecureTunnelAddress2.Value.ToString() + "." + tNumUpDownSecureTunnelAddress3.Value.ToString();
        }

        public Label tfnGettLabelManualModeKnxkeysPath() { return tLabelKnxkeysPath; }

        /// <summary>
        /// Runs on every keystroke, so typing a password resets the bus connection once per
        /// character.
        /// </summary>
        private void tTextBoxManualModeSecurePassword_TextChanged(object sender, EventArgs e)
        {
            //Generally reset Bus connection after backend settings (or further information from knx-file) has changed
            tUpdateHandler.vfnResetBusConnection();
        }

        /// <summary>
        /// Update text of manual mode statusbar -> for outside threads
        /// </summary>
        /// <param name="uType">0=information 1=error</param>
        /// <param name="zString">String with message to appear in statusbar</param>
        public void vfnUpdateInfoLabel(ushort uType, ushort uLabelSelection,string zString, bool bLogMessage=true)
        {
            // The message is logged even when uLabelSelection is not 0, 1 or 2. In that case only
            // the log entry is written.
            if (bLogMessage)
            {
                vfnWriteToLogFile(uType,zString);
            }
            //LabelSelection: 0 Manual mode 1 automatic mode 2 both
            if(uLabelSelection == CConstants.kuManual || uLabelSelection == CConstants.kuBoth)
            {
                if (tLabelManualModeInfo.InvokeRequired)
                {
                    tLabelManualModeInfo.Invoke(new Action(() => vfnUpdateInfoLabelManualMode(uType, zString)));
                }
                else
                {
                    vfnUpdateInfoLabelManualMode(uType, zString);
                }
            }
            if (uLabelSelection == CConstants.kuAuto  || uLabelSelection == CConstants.kuBoth)
            {
                if (tToolStripAutomaticMode.InvokeRequired)
                {
                    tToolStripAutomaticMode.Invoke(new Action(() => vfnUpdateInfoLabelAutomaticMode(uType, zString)));
                }
                else
                {
                    vfnUpdateInfoLabelAutomaticMode(uType, zString);
                }
            }         
        }

        /// <summary>
        /// Shows messagebox independet on knx thread
        /// </summary>
        public void vfnShowMessageBox(ushort uType, string zString, bool bLogMessage = true)
        {
            if (bLogMessage)
            {
                vfnWriteToLogFile(uType, zString);
            }
            // For errors, both status labels show "ERROR" without logging it a second time, then a
            // modal box shows the full text. Every other type gets an information box.
            if (uType == CConstants.kuError)
            {
                vfnUpdateInfoLabel(uType, CConstants.kuBoth, "ERROR",false);
                MessageBox.Show(zString, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                MessageBox.Show(zString, "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Write message to log file.
        /// </summary>
        /// <param name="zLogMessage"></param>
        public void vfnWriteToLogFile(ushort uType, string zLogMessage)
        {
            string tLogFileName = "log-" + string.Format("{0:yyyy-MM-dd}", DateTime.Now) + ".txt";
            string tTypeText = "[NO_TYPE]";
            if (uType == CConstants.kuInfo)
            {
                tTypeText = "[INFO]";
            }
            else if (uType == CConstants.kuError)
            {
                tTypeText = "[ERROR]";
            }
            else if (uType == CConstants.kuWarning)
            {
                // kuWarning is logged with its own tag, while both status labels show it in the same
                // red as kuError.
                tTypeText = "[WARNUNG]";
            }
            else
            {
                tTypeText = "[NO_TYPE]";
            }
            
            try
            {
                // The path is relative to the working directory. File.AppendText does not create
                // the "log" folder, so if it is missing every attempt fails. There is one file per
                // calendar day, named from the date format above.
                using (StreamWriter w = File.AppendText("log\\" + tLogFileName))
                {
                    w.WriteLine("[{0} {1}] {2} {3} ", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), tTypeText, zLogMessage);
                }
            }
            catch (Exception)
            {
                // Retries up to 10 times, one second apart, so a persistent lock blocks the
                // calling thread for about 10 seconds. A successful write leaves the loop through
                // break with i at most 10.
                ushort i = 1;
                for (; i <= 10; i++)
                {
                    Thread.Sleep(1000);
                    try
                    {
                        using (StreamWriter w = File.AppendText("log\\" + tLogFileName))
                        {
                            w.WriteLine("[{0} {1}] [Log-Retry {2}] {3} {4} ", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), i.ToString(), tTypeText, zLogMessage);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        //bad style programming but needed if file permanently locked...
                    }
                }

                // i only passes 10 when all retries failed.
                if (i > 10)
                {
                   // Logging is switched off for this message box, so the failure to write the log
                   // does not try to write the log again.
                   vfnShowMessageBox(CConstants.kuError, "Not able to access Log-File.\nLatest log messages may be incomplete.\nIs the file locked by another program?", false);
                }
            }
        }

        /// <summary>
        /// Update progress bar for manual mode and automatic mode -> for outside threads
        /// </summary>
        /// <param name="iPercent">int between 0-100</param>
        public void vfnUpdateProgressBar(int iPercent)
        {
            // Both the manual progress bar and the automatic one get the same value. Both use the
            // default range 0 to 100; a value outside it makes the Value setter throw.
            if (tProgressBarManualMode.InvokeRequired)
            {
                tProgressBarManualMode.Invoke(new Action(()=> vfnUpdateProgressBarManualMode(iPercent)));
            }
            else
            {
                vfnUpdateProgressBarManualMode(iPercent);
            }
            if (tToolStripAutomaticMode.InvokeRequired)
            {
                tToolStripAutomaticMode.Invoke(new Action(() => vfnUpdateProgressBarAutomaticMode(iPercent)));
            }
            else
            {
                vfnUpdateProgressBarAutomaticMode(iPercent);
            }
        }
        
        /// <summary>
        /// Set wait cursor
        /// </summary>
        public void vfnUpdateCursorWait()
        {
            Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }
        
        /// <summary>
        /// Set default cursor
        /// </summary>
        public void vfnUpdateCursorDefault()
        {
            Cursor = System.Windows.Forms.Cursors.Default;
        }

        #region Enable/Disable controls in Secure area
        /// <summary>
        /// Enable secure controls -> for outside threads
        /// </summary>
        public void vfnEnableSecureControls()
        {
            if (tGroupBoxSecure.InvokeRequired)
            {
                tGroupBoxSecure.Invoke(new Action(() => vfnEnableSecureControlsFunction()));
            }
            else
            {
                vfnEnableSecureControlsFunction();
            }
        }
        private void vfnEnableSecureControlsFunction()
        {
            tCheckboxSecure.Enabled = true;
            tGroupBoxSecure.Enabled = true;
        }
        /// <summary>
        /// Disable secure controls -> for outside threads
        /// </summary>
        public void vfnDisableSecureControls()
        {
            if (tGroupBoxSecure.InvokeRequired)
            {
                tGroupBoxSecure.Invoke(new Action(() => vfnDisableSecureControlsFunction()));
            }
            else
            {
                vfnDisableSecureControlsFunction();
            }
        }
        private void vfnDisableSecureControlsFunction()
        {
            tCheckboxSecure.Enabled = false;
            tGroupBoxSecure.Enabled = false;
        }
        #endregion

        #endregion
        #region Form & Tab & INIT
        private void tCheckBoxShowSecureSettings_CheckedChanged(object sender, EventArgs e)
        {
            //Get current dimensions stuff
            int appFormWidth = this.Size.Width;
            int appFormHeight = this.Size.Height;
            int tTabControlModeSwitchLocationX = tTabControlModeSwitch.Location.X;
            int tTabControlModeSwitchLocationY = tTabControlModeSwitch.Location.Y;

            // Same add/subtract scheme as the expert toggle: the form grows or shrinks by the
            // secure group height, and the tab control moves down or up by the same amount.
            if (tCheckBoxShowSecureSettings.Checked)
            {
                //Set new sized/locations
                this.Size = new Size(appFormWidth, appFormHeight + tGroupBoxSecure.Size.Height);
                tTabControlModeSwitch.Location = new Point(tTabControlModeSwitchLocationX, tTabControlModeSwitchLocationY + tGroupBoxSecure.Size.Height);

                tGroupBoxSecure.Visible = true;
                tGroupBoxSecure.Enabled = true;
            }
            else
            {
                tGroupBoxSecure.Visible = false;
                tGroupBoxSecure.Enabled = false;

                //Set new sized/locations
                tTabControlModeSwitch.Location = new Point(tTabControlModeSwitchLocationX, tTabControlModeSwitchLocationY - tGroupBoxSecure.Size.Height);
                this.Size = new Size(appFormWidth, appFormHeight - tGroupBoxSecure.Size.Height);
            }
        }
        /// <summary>
        /// Change the db enviroment (UI) on TabPage switch
        /// </summary>
        private void tTabPageAutomaticMode_Enter(object sender, EventArgs e)
        {
            //Get current dimensions stuff
            int appFormWidth = this.Size.Width;

            //Verify DPI scaling
            Graphics g = this.CreateGraphics();
            float dpiX = g.DpiX;
            float dpiY = g.DpiY;
            g.Dispose();

            if (tCheckBoxShowSecureSettings.Checked)
            {
                // Absolute heights for this tab at 96 DPI, larger when the secure group is shown,
                // e.g. 760 becomes 1140 at 144 DPI. The tab control gets its full designer size of
                // 1062 x 540, scaled the same way.
                this.Size = new Size(appFormWidth, (760 * (int)dpiY) / 96);
            }
            else
            {
                this.Size = new Size(appFormWidth, (620 * (int)dpiY) / 96);
            }
            //Increase size because now there's space available due uncheck of show expert setting checkbox on manual mode tabpage and changelog is now more important
            tTabControlModeSwitch.Size = new Size((1062 * (int)dpiX) / 96, (540 * (int)dpiY) / 96);
        }

        /// <summary>
        /// Change the db enviroment (UI) on TabPage switch
        /// </summary>
        private void tTabPageManualMode_Enter(object sender, EventArgs e)
        {
            //Get current dimensions stuff
            int appFormWidth = this.Size.Width;


            //Verify DPI scaling
            Graphics g = this.CreateGraphics();
            float dpiX = g.DpiX;
            float dpiY = g.DpiY;
            g.Dispose();

            //Disable expert settings
            this.tCheckBoxManualModeShowExpertSettings.Checked = false;

            // The expert checkbox was cleared just above, so its handler has already shrunk the
            // layout. The absolute sizes set here then override whatever that relative change
            // left. At 96 DPI the form is 620 or 480 high, and 930 or 720 at 144 DPI.
            if (tCheckBoxShowSecureSettings.Checked)
            {
                this.Size = new Size(appFormWidth, (620 * (int)dpiY) / 96);
            }
            else
            {
                this.Size = new Size(appFormWidth, (480 * (int)dpiY) / 96);
            }
            //Increase size because now there's space available due uncheck of show expert setting checkbox on manual mode tabpage and changelog is now more important
            tTabControlModeSwitch.Size = new Size((1062 * (int)dpiX) / 96, (400 * (int)dpiY) / 96);
        }
        #endregion
    }
}
