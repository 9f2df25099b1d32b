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
            Assert.Contains(Messages, m => m.StartsWith("Not able to verify update tool version automatically"));
            Assert.False(Form.IsDisposed);
            Assert.Equal("KNX-Update 1.234", Form.Text);
            Assert.Equal(new[] { "Manual Mode", "Automatic Mode" }, Find<TabControl>("tTabControlModeSwitch").TabPages.Cast<TabPage>().Select(t => t.Text));
            var log = File.ReadAllText(Path.Combine("log", $"log-{DateTime.Now:yyyy-MM-dd}.txt"));
            Assert.Contains("UpdateTool Version: 1.234", log);
        }

        [Fact]
        public void InfoOpensTheLicenceWindowWithTheVersion()
        {
            Click("tButtonManualModeInfo");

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
