/*
 * Checks the tool's startup through the FormTestBase helpers: one version question is shown and
 * the main form is then still open, with its title, two mode tabs and a version line in the daily
 * log; a second test checks that the info button opens a licence window with the version and
 * library names.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrameNex;
using Xunit;

namespace KnxUpdate.Tests
{
    public class StartupTests : FormTestBase
    {
        [Fact]
        public void MainFormStartsAfterTheVersionQuestionIsAnsweredNo()
        {
            // Exactly one message may be raised during startup, and it must be the version
            // question.
            var question = Assert.Single(Messages);
            Assert.StartsWith("There is a new version available for the Update Tool!\n\nLocal: 1.234\nOnline: 1.240\n\n" +
                "- Automatic Mode: scan of several lines in one run\n" +
                "- Manual Mode: clearer messages when a device does not answer\n" +
                "- Secure Mode: knxkeys files with several tunnels\n\n", question);
            Assert.False(Form.IsDisposed);
            Assert.Equal("KNX-Update 1.234", Form.Text);
            Assert.Equal(new[] { "Manual Mode", "Automatic Mode" }, Find<TabControl>("tTabControlModeSwitch").TabPages.Cast<TabPage>().Select(t => t.Text));
            // The log file name comes from today's date in yyyy-MM-dd form, under a relative log
            // folder.
            var log = File.ReadAllText(Path.Combine("log", $"log-{DateTime.Now:yyyy-MM-dd}.txt"));
            Assert.Contains("UpdateTool Version: 1.234", log);
        }

        [Fact]
        public void InfoOpensTheLicenceWindowWithTheVersion()
        {
            Click("tButtonManualModeInfo");

            // Single fails if no info window or more than one is open; disposing it keeps it out
            // of OpenForms afterwards.
            using (var info = Application.OpenForms.OfType<CInfoForm>().Single())
            {
                var text = info.Controls.OfType<TextBox>().Single().Text;
                Assert.StartsWith("KNX-Update 1.234", text);
                Assert.Contains("Newtonsoft.Json", text);
                Assert.Contains("KNX Falcon SDK", text);
            }
        }
    }
}
