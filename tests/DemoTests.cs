/*
 * Drives the Demo main window through the Ui helper. The tests check its title, port list and
 * instructions, check that the MCU and KVM buttons open Chip87J60 and KVM_AX6800 dialogs on
 * whatever port is typed, and run a front-panel update against a simulated mcu device. Dispose
 * closes every window a test opened, so each test starts with no forms left over.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using FirmwareUpdateDemo;
using FirmwareUpdateLib;
using Xunit;

public class DemoTests : IDisposable
{
    public void Dispose()
    {
        Ui.CloseAll();
    }

    // Types the port into the main window's port box and clicks one of its buttons.
    internal static T Open<T>(string port, string button) where T : Form
    {
        // The port goes in as ComSel's text rather than as a list item, so names missing from the
        // port list still reach the dialog.
        Demo demo = Ui.Start(() => new Demo());
        Ui.Do(demo, () => Ui.Find(demo, "ComSel").Text = port);
        Ui.Click(demo, button);
        // Waits for any open form of type T and casts it.
        return (T)Ui.WaitForm(f => f is T);
    }

    [Fact]
    public void StartListsPortsAndShowsSteps()
    {
        Demo demo = Ui.Start(() => new Demo());
        Assert.StartsWith("KVM Firmware Update Tool", Ui.Get(demo, () => demo.Text));
        // The combo box must list exactly SerialPort.GetPortNames, in the same order.
        Assert.Equal(SerialPort.GetPortNames(), Ui.Get(demo, () => ((ComboBox)Ui.Find(demo, "ComSel")).Items.Cast<string>().ToArray()));
        Assert.StartsWith("Step 1.Select correct COM port of device.", Ui.Text(demo, "richTextBox1"));
    }

    [Fact]
    public void McuButtonOpensMcuDialogOnTypedPort()
    {
        Chip87J60 dlg = Open<Chip87J60>("/tmp/typed", "DemoBn1");
        Assert.Equal("Firmware Update MCU", Ui.Get(dlg, () => dlg.Text));
        Assert.Equal(115200, dlg.DeviceBuadrate);
        Assert.Equal("/tmp/typed", dlg.m_Port.PortName);
    }

    [Fact]
    public void McuAndKvmButtonsReportEmptyPortBox()
    {
        Demo demo = Ui.Start(() => new Demo());
        // With ComSel empty, both buttons show the same message box instead of opening a dialog.
        Ui.Do(demo, () => Ui.Find(demo, "ComSel").Text = "");
        foreach (string button in new[] { "DemoBn1", "DemoKVM" })
        {
            Ui.Click(demo, button);
            Assert.Equal("Select correct COM port of device.", Ui.Confirm());
        }
    }

    [Fact]
    public void KvmButtonOpensKvmDialogOnTypedPort()
    {
        KVM_AX6800 dlg = Open<KVM_AX6800>("/tmp/typed", "DemoKVM");
        Assert.Equal("KVM Firmware Update", Ui.Get(dlg, () => dlg.Text));
        Assert.Equal(115200, dlg.DeviceBuadrate);
        Assert.Equal("/tmp/typed", dlg.m_Port.PortName);
    }

    [Fact]
    public void FrontPanelUpdateSendsSwitchCommandFirstAt9600()
    {
        using (var device = new Device("mcu"))
        {
            Demo demo = Ui.Start(() => new Demo());
            Ui.Do(demo, () => demo.serialPort1.PortName = device.Port);
            // W78E365_Click is private, so it is fetched by reflection and queued on the UI thread
            // with BeginInvoke, which returns at once while the dialog opens.
            MethodInfo handler = typeof(Demo).GetMethod("W78E365_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            demo.BeginInvoke(new Action(() => handler.Invoke(demo, new object[] { null, EventArgs.Empty })));
            Chip87J60 dlg = (Chip87J60)Ui.WaitForm(f => f is Chip87J60);
            Assert.Equal("Front Panel MCU", Ui.Get(dlg, () => dlg.Text));
            // The front-panel path opens the MCU dialog at 9600 baud, whereas the MCU button uses
            // 115200.
            Assert.Equal(9600, dlg.DeviceBuadrate);

            byte[] bin = Ui.Bytes(300, 4);
            McuTests.Load(dlg, Ui.TempFile(".bin", bin));
            Assert.Equal("Complete !", McuTests.Run(dlg));
            // The device log must begin with the switch command bytes, followed by a line break
            // and then the next exchange, which shows the switch is sent before anything else.
            Assert.StartsWith("0A-4D-41-52-44-43-48-FF-56-0E" + Environment.NewLine + "03-01-04", device.Log.ToString());
            // The first 300 bytes of the simulated flash must equal the loaded image.
            Assert.Equal(bin, device.Memory("flash.bin", 0, 300));
        }
    }
}
