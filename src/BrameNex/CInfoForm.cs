/*
 * Builds a fixed-size Info dialog entirely in code. It holds a read-only scrolling text box,
 * filled once with a version line and the licence texts of the bundled components, and a Close
 * button that also answers the Enter key. The form keeps no state beyond its two controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrameNex
{
    /// <summary>
    /// Licence information window of the Info button: the program version and the licences of
    /// what the program ships.
    /// </summary>
    public class CInfoForm : Form
    {
        private TextBox tTextBoxLicenses;
        private Button tButtonClose;

        public CInfoForm()
        {
            tTextBoxLicenses = new TextBox();
            // Multiline, read-only and with a vertical scroll bar, so the long licence text can be
            // scrolled but not edited. TabStop false leaves the box out of the Tab order.
            tTextBoxLicenses.Multiline = true;
            tTextBoxLicenses.ReadOnly = true;
            tTextBoxLicenses.ScrollBars = ScrollBars.Vertical;
            tTextBoxLicenses.TabStop = false;
            tTextBoxLicenses.Location = new Point(12, 12);
            tTextBoxLicenses.Size = new Size(560, 380);
            // The text is built once, when the form is constructed.
            tTextBoxLicenses.Text = zfnGetLicenseText();

            tButtonClose = new Button();
            tButtonClose.Text = "Close";
            tButtonClose.Location = new Point(482, 402);
            tButtonClose.Size = new Size(90, 28);
            // The handler is wired in code and only closes the form.
            tButtonClose.Click += new EventHandler(tButtonClose_Click);

            this.Text = "Info";
            this.ClientSize = new Size(584, 442);
            // A fixed dialog border without maximize or minimize boxes keeps the layout valid,
            // because both controls sit at fixed pixel positions inside the 584 by 442 client
            // area.
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            // AcceptButton makes the Enter key press Close.
            this.AcceptButton = tButtonClose;
            this.Controls.Add(tTextBoxLicenses);
            this.Controls.Add(tButtonClose);
        }

        /// <summary>
        /// Version line followed by one block per shipped component.
        /// </summary>
        private static string zfnGetLicenseText()
        {
            // Line breaks are written as \r\n because a multiline TextBox breaks lines only on
            // that pair. The version comes from CMainForm's static tVersionString as it stands
            // when the form is created, so a later change shows only in a new form.
            return "KNX-Update " + CMainForm.tVersionString + "\r\n\r\n" +
                "This program uses the following components:\r\n\r\n" +
                "Newtonsoft.Json\r\n" +
                "The MIT License (MIT)\r\n" +
                "Copyright (c) 2007 James Newton-King\r\n\r\n" +
                "Permission is hereby granted, free of charge, to any person obtaining a copy of this software and associated documentation files (the \"Software\"), " +
                "to deal in the Software without restriction, including without limitation the rights to use, copy, modify, merge, publish, distribute, sublicense, " +
                "and/or sell copies of the Software, and to permit persons to whom the Software is furnished to do so, subject to the following conditions:\r\n\r\n" +
                "The above copyright notice and this permission notice shall be included in all copies or substantial portions of the Software.\r\n\r\n" +
                "THE SOFTWARE IS PROVIDED \"AS IS\", WITHOUT WARRANTY OF ANY KIND, EXPRESS OR IMPLIED, INCLUDING BUT NOT LIMITED TO THE WARRANTIES OF MERCHANTABILITY, " +
                "FITNESS FOR A PARTICULAR PURPOSE AND NONINFRINGEMENT. IN NO EVENT SHALL THE AUTHORS OR COPYRIGHT HOLDERS BE LIABLE FOR ANY CLAIM, DAMAGES OR OTHER " +
                "LIABILITY, WHETHER IN AN ACTION OF CONTRACT, TORT OR OTHERWISE, ARISING FROM, OUT OF OR IN CONNECTION WITH THE SOFTWARE OR THE USE OR OTHER DEALINGS " +
                "IN THE SOFTWARE.\r\n\r\n" +
                "KNX Falcon SDK\r\n" +
                "Copyright (c) KNX Association cvba. Used under the licence terms of the KNX Falcon SDK; " +
                "redistribution only as part of this program.";
        }

        private void tButtonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
