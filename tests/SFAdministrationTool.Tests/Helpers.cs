using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DeviceStub;
using SFAdministrationTool.Data;
using Xunit;

// Mono's WinForms takes one thread at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SFAdministrationTool.Tests
{
    /// <summary>
    /// Keeps the tests' saved list apart from the user's own.
    /// </summary>
    public abstract class ProgramTest
    {
        static ProgramTest()
        {
            string dir = Helpers.TempDir();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
        }
    }

    /// <summary>
    /// Stand-in devices on their own loopback addresses, and answers to the dialogs a job opens.
    /// </summary>
    public static class Helpers
    {
        private static int _NextAddress = 10;

        public static Device StartDevice(bool old = false, string password = "admin")
        {
            Device device = new Device("127.0.0." + _NextAddress++, password, old);
            device.Start();
            return device;
        }

        public static ScanFront ScanFrontOf(Device device, string password = "admin")
        {
            ScanFront sf = new ScanFront(device.Address);
            sf.Administrator.Password = password;
            sf.Active = true;
            return sf;
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "sfadmintest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static void Call(object target, string name, params object[] args)
        {
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }

        /// <summary>
        /// While the caller's modal dialog runs, each form whose type name is in the list gets the
        /// next answer on its own thread, in order. Returns the texts of the forms answered.
        /// </summary>
        public static List<string> Answer(params KeyValuePair<string, Action<Form>>[] answers)
        {
            Queue<KeyValuePair<string, Action<Form>>> queue = new Queue<KeyValuePair<string, Action<Form>>>(answers);
            List<string> texts = new List<string>();
            bool busy = false;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                if (queue.Count == 0) { timer.Stop(); return; }
                if (busy) return;
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!form.Visible || form.GetType().Name != queue.Peek().Key) continue;
                    Action<Form> action = queue.Dequeue().Value;
                    texts.Add(string.Join("\n", AllTexts(form)));
                    busy = true;
                    form.BeginInvoke((Action)(() => { busy = false; action(form); }));
                    break;
                }
            };
            timer.Start();
            return texts;
        }

        public static KeyValuePair<string, Action<Form>> On(string type, Action<Form> action)
        {
            return new KeyValuePair<string, Action<Form>>(type, action);
        }

        /// <summary>
        /// Clicks the form's button named name, or whose text is name.
        /// </summary>
        public static KeyValuePair<string, Action<Form>> Click(string type, string name)
        {
            return On(type, f => Controls(f).OfType<Button>().First(b => b.Name == name || b.Text.Replace("&", "") == name).PerformClick());
        }

        /// <summary>
        /// Types the text into the form's only visible text box (or the one named), then clicks.
        /// </summary>
        public static KeyValuePair<string, Action<Form>> Enter(string type, string text, string button = "button_OK", string box = null)
        {
            return On(type, f =>
            {
                Controls(f).OfType<TextBox>().First(t => box == null ? t.Visible : t.Name == box).Text = text;
                Controls(f).OfType<Button>().First(b => b.Name == button).PerformClick();
            });
        }

        public static ToolStripMenuItem MenuItem(Form form, string name)
        {
            MenuStrip strip = Controls(form).OfType<MenuStrip>().First();
            return strip.Items.Cast<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).First(i => i.Name == name);
        }

        /// <summary>
        /// The list the program reads at start and writes on close.
        /// </summary>
        public static string SavedListPath
        {
            get { return Dir.SaveDataFileDir + "SFAdminDataRestore.xml"; }
        }

        public static void SaveList(params ScanFront[] items)
        {
            SFDataManager manager = new SFDataManager();
            foreach (ScanFront sf in items) manager.AddScanFront(sf);
            manager.ToXML(SavedListPath);
        }

        /// <summary>
        /// Sets a DWORD of the program's registry key (null deletes it) and gives back the value it
        /// had, so that a test leaves the user's settings as they were.
        /// </summary>
        public static object SetToolValue(string name, object value)
        {
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey("Software\\Selnevel Electronics Inc.\\SFAdminTool"))
            {
                object old = key.GetValue(name);
                if (value == null) key.DeleteValue(name, false);
                else key.SetValue(name, value, Microsoft.Win32.RegistryValueKind.DWord);
                AdminToolModeInstance.GetInstance().Init();
                return old;
            }
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control child in Controls(c)) yield return child;
            }
        }

        private static IEnumerable<string> AllTexts(Form form)
        {
            yield return form.Text;
            foreach (Control c in Controls(form)) yield return c.Text;
        }
    }
}
