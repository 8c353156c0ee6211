using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Drives the forms as a user would: one UI thread runs every form the tests open, the test
// thread acts through Invoke and finds the dialogs and message boxes they open.
static class Ui
{
    static Control anchor;

    public static T Start<T>(Func<T> create) where T : Form
    {
        if (anchor == null)
        {
            var ready = new ManualResetEvent(false);
            var thread = new Thread(() =>
            {
                anchor = new Control();
                IntPtr handle = anchor.Handle;
                ready.Set();
                Application.Run();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }
        return Get(anchor, () =>
        {
            T form = create();
            form.Show();
            return form;
        });
    }

    public static void Do(Control c, Action a)
    {
        c.Invoke(a);
    }

    public static T Get<T>(Control c, Func<T> f)
    {
        return (T)c.Invoke(f);
    }

    public static Control Find(Control parent, string name)
    {
        return parent.Controls.Find(name, true)[0];
    }

    public static string Text(Control parent, string name)
    {
        return Get(parent, () => Find(parent, name).Text);
    }

    // Waits until the button takes clicks: PerformClick does nothing while the button or a form
    // around it is hidden or disabled, as while a dialog opens or a modal one still holds its form.
    static Button Clickable(Control c)
    {
        Until(() => Get(c, () => c.CanSelect));
        return (Button)c;
    }

    public static void Press(Control c)
    {
        Button b = Clickable(c);
        Do(b, () => b.PerformClick());
    }

    // Clicks without waiting for the click, since a click may open a modal dialog.
    public static void Click(Control parent, string name)
    {
        Button b = Clickable(Find(parent, name));
        b.BeginInvoke(new Action(() => b.PerformClick()));
    }

    // Raises a protected On... event method of a control on its thread, without waiting.
    public static void Raise(Control c, string method, EventArgs e)
    {
        MethodInfo m = c.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
        c.BeginInvoke(new Action(() => m.Invoke(c, new object[] { e })));
    }

    public static void Until(Func<bool> done, int ms = 30000)
    {
        var watch = Stopwatch.StartNew();
        while (!done())
        {
            if (watch.ElapsedMilliseconds > ms)
                throw new TimeoutException();
            Thread.Sleep(20);
        }
    }

    public static Form WaitForm(Func<Form, bool> match)
    {
        Form found = null;
        Until(() => (found = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f.Visible && match(f))) != null);
        return found;
    }

    // Waits for a message box, presses its OK button and gives its text.
    public static string Confirm()
    {
        Form box = WaitForm(f => f.GetType().Name == "MessageBoxForm");
        string text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
        Press(box.Controls.OfType<Button>().First());
        Until(() => !box.Visible);
        return text;
    }

    // Types a path into the open file dialog and presses Open.
    public static void PickFile(string path)
    {
        Form dialog = WaitForm(f => f.Text == "Open");
        Do(dialog, () => dialog.Controls.OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path);
        Press(dialog.Controls.OfType<Button>().First(b => b.Text == "Open"));
    }

    public static void CloseAll()
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().Reverse().ToArray())
        {
            try
            {
                f.Invoke(new Action(f.Close));
            }
            catch (Exception)
            {
            }
        }
    }

    public static string TempFile(string name, byte[] data)
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + name);
        File.WriteAllBytes(path, data);
        return path;
    }

    public static byte[] Bytes(int count, int seed)
    {
        var data = new byte[count];
        new Random(seed).NextBytes(data);
        return data;
    }
}

// The device stand-in of stubs/Device on one end of a socat pseudo-terminal pair; Port is the
// other end. With no loader, nothing answers on the port.
sealed class Device : IDisposable
{
    public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
    public readonly StringBuilder Log = new StringBuilder();
    readonly Process socat, device;

    public string Port
    {
        get { return Path.Combine(Folder, "host"); }
    }

    public Device(string loader, byte[] info = null)
    {
        Directory.CreateDirectory(Folder);
        if (info != null)
            File.WriteAllBytes(Path.Combine(Folder, "info.bin"), info);
        string dev = Path.Combine(Folder, "dev");
        socat = Process.Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + dev);
        Ui.Until(() => File.Exists(Port) && File.Exists(dev));
        if (loader == null)
            return;
        var start = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Device.exe") + " " + loader + " " + dev + " " + Folder)
        {
            UseShellExecute = false,
            RedirectStandardOutput = true
        };
        device = Process.Start(start);
        device.OutputDataReceived += (s, e) => { lock (Log) Log.AppendLine(e.Data); };
        device.BeginOutputReadLine();
        Thread.Sleep(500);
    }

    public byte[] Memory(string name, int at, int count)
    {
        var mem = new byte[count];
        Array.Copy(File.ReadAllBytes(Path.Combine(Folder, name)), at, mem, 0, count);
        return mem;
    }

    public void Dispose()
    {
        Ui.CloseAll();
        foreach (Process p in new[] { device, socat })
        {
            if (p != null && !p.HasExited)
                p.Kill();
        }
        Directory.Delete(Folder, true);
    }
}
