/*
 * Gives every test a fresh main form on a freshly read simulated bus, plus one local HTTP server
 * shared by the whole run. A Windows Forms timer polls the open forms every 50 ms on the UI
 * thread. Modal dialogs run their own message loop, so its ticks still fire while a click is
 * blocked in a dialog, which lets the dialog be answered and the click return. WaitForBusThread
 * pumps messages until the handler's worker thread ends, so its UI updates land before assertions.
 * Test parallelization is switched off for the assembly because the form, the bus state and the
 * server are process-wide.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrameNex;
using Knx.Falcon.Sdk.Simulation;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KnxUpdate.Tests
{
    /// <summary>
    /// Starts CMainForm as Program does on the simulated bus, answers its message boxes (keeping
    /// their text, answering No) and file dialogs (with the queued paths), and drives its controls.
    /// </summary>
    public abstract class FormTestBase : IDisposable
    {
        /// <summary>
        /// Message box texts in the order they appeared; tests read the last one.
        /// </summary>
        protected readonly List<string> Messages = new List<string>();
        /// <summary>
        /// Paths must be queued before the click that opens the file dialog; an empty queue makes
        /// Dequeue throw inside the tick handler.
        /// </summary>
        protected readonly Queue<string> FilesToChoose = new Queue<string>();
        protected readonly CMainForm Form;
        /// <summary>
        /// Fully qualified because System.Threading also has a Timer; this one ticks on the UI
        /// thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer _dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };

        protected FormTestBase()
        {
            // The server and the bus are ready before the form is created. The timer runs before
            // the form appears, so dialogs shown while it starts are answered too.
            UpdateServer.EnsureRunning();
            SimulatedBus.Reset();
            _dialogTimer.Tick += AnswerDialogs;
            _dialogTimer.Start();
            Form = Program.tfnCreateMainForm();
            Form.Show();
        }

        /// <summary>
        /// Read by reflection from the form's private field on each access.
        /// </summary>
        protected CUpdateHandler Handler =>
            (CUpdateHandler)typeof(CMainForm).GetField("tUpdateHandler", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        /// <summary>
        /// Searches all nested controls; Single fails when the name is missing or repeated.
        /// </summary>
        protected T Find<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

        protected void Click(string name) => Find<Button>(name).PerformClick();

        /// <summary>
        /// Matches the address text exactly, so a device that has changed its address must be
        /// looked up under the new one.
        /// </summary>
        protected static SimulatedDevice Device(string address) => SimulatedBus.Devices.Single(d => d.Address == address);

        /// <summary>
        /// Keeps the message loop running until the bus thread has ended.
        /// </summary>
        protected void WaitForBusThread()
        {
            // Fails after 60 seconds instead of hanging the run. DoEvents processes what the
            // worker thread sends to the form in the meantime, and the last call drains what it
            // sent just before ending.
            var watch = Stopwatch.StartNew();
            while (Handler.tKNXThread.IsAlive)
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "The bus thread did not end.");
                Application.DoEvents();
                Thread.Sleep(10);
            }

            Application.DoEvents();
        }

        protected static string WriteTempFile(byte[] data, string extension = ".bin")
        {
            // A GUID name keeps the files of different calls apart.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            File.WriteAllBytes(path, data);
            return path;
        }

        /// <summary>
        /// An update file as CUpdateFile reads it: type 2 starts with the tool version 0.3, then
        /// mask version, manufacturer ID and hardware type; byte 42 holds the restart behaviour.
        /// </summary>
        protected static byte[] UpdateFile(int type, byte[] mask, byte[] manufacturer, byte[] hardwareType, byte restart = 0, int size = 600)
        {
            // Trace for type 2 with the two-byte mask, two-byte manufacturer and six-byte hardware
            // type the tests use: the header is 0x00 0x03 followed by 10 bytes, covering bytes 0
            // to 11, while type 1 omits the two-byte prefix. The rest keeps the i * 13 + 1
            // pattern, and byte 42 is set last, so size must be greater than 42.
            var data = Enumerable.Range(0, size).Select(i => (byte)(i * 13 + 1)).ToArray();
            var header = (type == 2 ? new byte[] { 0x00, 0x03 } : new byte[0]).Concat(mask).Concat(manufacturer).Concat(hardwareType).ToArray();
            header.CopyTo(data, 0);
            data[42] = restart;
            return data;
        }

        private void AnswerDialogs(object sender, EventArgs e)
        {
            // Copied with ToList because answering a form closes it and changes the open forms
            // collection.
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (form.GetType().Name == "MessageBoxForm")
                {
                    // The text is read from the box's private field before the No answer closes
                    // it.
                    Messages.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                    form.DialogResult = DialogResult.No;
                }
                else if (form.GetType().Name == "DialogForm")
                {
                    var controls = AllControls(form).ToList();
                    // The file name goes into the first editable combo box, then Open is clicked
                    // as a user would click it.
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = FilesToChoose.Dequeue();
                    controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                }
            }
        }

        /// <summary>
        /// Flattens the control tree depth-first, listing each control before its children.
        /// </summary>
        private static IEnumerable<Control> AllControls(Control parent) =>
            parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));

        public void Dispose()
        {
            // The timer goes first so no tick touches a disposed form. The bus is reset so direct
            // edits to devices do not carry into the next test, and the RecentUpdates folder is
            // removed.
            _dialogTimer.Dispose();
            Form.Dispose();
            SimulatedBus.Reset();
            if (Directory.Exists(Path.Combine(Application.StartupPath, "RecentUpdates")))
            {
                Directory.Delete(Path.Combine(Application.StartupPath, "RecentUpdates"), true);
            }
        }
    }

    /// <summary>
    /// The update server stand-in, python3's http.server on stubs/UpdateServer, as the tests'
    /// App.config names it.
    /// </summary>
    internal static class UpdateServer
    {
        /// <summary>
        /// Static, so the server process is started once and shared by all tests in the run.
        /// </summary>
        private static Process _server;

        public static string Folder
        {
            get
            {
                var directory = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // Climbs from the output folder until it reaches a folder that contains stubs.
                while (!Directory.Exists(Path.Combine(directory.FullName, "stubs")))
                {
                    directory = directory.Parent;
                }

                return Path.Combine(directory.FullName, "stubs", "UpdateServer");
            }
        }

        public static void EnsureRunning()
        {
            if (_server != null)
            {
                return;
            }

            // Serves the folder on loopback port 8765; output is redirected so the server writes
            // nothing to the test console.
            _server = Process.Start(new ProcessStartInfo("python3", $"-m http.server 8765 --bind 127.0.0.1 --directory \"{Folder}\"")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Standard error is read and discarded asynchronously so the server does not block on
            // a full pipe.
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginErrorReadLine();
            // Kills the server when the domain unloads or the process exits, whichever comes
            // first.
            EventHandler stop = (s, e) => { if (!_server.HasExited) _server.Kill(); };
            AppDomain.CurrentDomain.DomainUnload += stop;
            AppDomain.CurrentDomain.ProcessExit += stop;
            // Polls at most 100 times, 100 ms apart, for about ten seconds; no error is raised
            // here if the server never answers.
            for (var i = 0; i < 100 && !Answers(); i++)
            {
                Thread.Sleep(100);
            }
        }

        private static bool Answers()
        {
            try
            {
                // Any WebException, including one for an HTTP error status, counts as not
                // answering yet.
                using (WebRequest.Create("http://127.0.0.1:8765/UpdateIndex.json").GetResponse())
                {
                    return true;
                }
            }
            catch (WebException)
            {
                return false;
            }
        }
    }
}
