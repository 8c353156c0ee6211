/*
 * Tests the KVM_AX6800 dialog. The tests cover choosing files with its three "..." buttons and the
 * size warnings, a full burn of HW config, boot loader and runtime code into a simulated kvm
 * device, and the statuses for a missing choice, a missing file, a silent device and malformed
 * config text. Pick, Check and Burn wrap the UI steps so that each test follows the order a user
 * would click.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FirmwareUpdateLib;
using Xunit;

public class KvmTests : IDisposable
{
    public void Dispose()
    {
        Ui.CloseAll();
    }

    // Picks a file with one of the "..." buttons and waits for its path box to show it.
    static void Pick(KVM_AX6800 dlg, string button, string box, string path)
    {
        // After the click, PickFile supplies the path; polling the path box waits until the dialog
        // has taken it.
        Ui.Click(dlg, button);
        Ui.PickFile(path);
        Ui.Until(() => Ui.Text(dlg, box) == path);
    }

    static void Check(KVM_AX6800 dlg, string box)
    {
        // Sets Checked directly on the UI thread, so no click on the box is needed.
        Ui.Do(dlg, () => ((CheckBox)Ui.Find(dlg, box)).Checked = true);
    }

    // Clicks Burn! and gives the status once the button is enabled again.
    static string Burn(KVM_AX6800 dlg)
    {
        Ui.Press(Ui.Find(dlg, "BN_Burn"));
        // Polls until the button is enabled again, which marks the end of the burn.
        Ui.Until(() => Ui.Get(dlg, () => Ui.Find(dlg, "BN_Burn").Enabled));
        return Ui.Text(dlg, "StatusInfo");
    }

    // HW config text: hex bytes, eight to a line.
    static string HwConfigFile(byte[] data)
    {
        var text = new StringBuilder();
        // For example, 20 bytes make three lines of 8, 8 and 4 bytes, each byte written as two
        // upper-case hex digits separated by single spaces.
        for (int i = 0; i < data.Length; i += 8)
            text.AppendLine(string.Join(" ", data.Skip(i).Take(8).Select(b => b.ToString("X2"))));
        return Ui.TempFile(".txt", Encoding.ASCII.GetBytes(text.ToString()));
    }

    [Fact]
    public void ChoosingFilesShowsPathsAndWarnsOnSize()
    {
        KVM_AX6800 dlg = DemoTests.Open<KVM_AX6800>("/tmp/typed", "DemoKVM");
        // A 0x3001-byte boot file draws the warning, while the 0x8000-byte runtime file below
        // draws none.
        string boot = Ui.TempFile(".bin", new byte[0x3001]);
        Pick(dlg, "BN_Boot", "Path_Boot", boot);
        Assert.Equal("You may choose the wrong file!", Ui.Confirm());

        string app = Ui.TempFile(".bin", new byte[0x8000]);
        Pick(dlg, "BN_App", "Path_AppCode", app);

        // 400 zero bytes written as config text also draw the warning.
        string hw = HwConfigFile(new byte[400]);
        Pick(dlg, "BN_HWConfig", "Path_HWConfig", hw);
        Assert.Equal("You may choose the wrong file!", Ui.Confirm());
    }

    [Fact]
    public void BurnProgramsHwConfigBootLoaderAndRuntimeCode()
    {
        // Info memory starts as 0x400 bytes of 0xFF with 8 known bytes at 0x3F8, its last 8 bytes;
        // the burn must write the config at 0 and leave those 8 bytes as they were.
        byte[] info = Enumerable.Repeat((byte)0xFF, 0x400).ToArray();
        byte[] preset = { 1, 2, 3, 4, 5, 6, 7, 8 };
        preset.CopyTo(info, 0x3F8);
        using (var device = new Device("kvm", info))
        {
            KVM_AX6800 dlg = DemoTests.Open<KVM_AX6800>(device.Port, "DemoKVM");
            byte[] hw = Ui.Bytes(20, 10), boot = Ui.Bytes(0x1000, 11), app = Ui.Bytes(0x950, 12);
            string hwFile = HwConfigFile(hw), bootFile = Ui.TempFile(".bin", boot), appFile = Ui.TempFile(".bin", app);
            // Another program holds the files open for reading meanwhile.
            using (File.OpenRead(hwFile))
            using (File.OpenRead(bootFile))
            using (File.OpenRead(appFile))
            {
                Pick(dlg, "BN_HWConfig", "Path_HWConfig", hwFile);
                Pick(dlg, "BN_Boot", "Path_Boot", bootFile);
                Pick(dlg, "BN_App", "Path_AppCode", appFile);
                Check(dlg, "CB_HWConfig");
                Check(dlg, "CB_BootLoader");
                Check(dlg, "CB_AppCode");

                // The burn must succeed even while other handles keep the three files open.
                Assert.Equal("Complete !", Burn(dlg));
            }
            Assert.Equal(hw, device.Memory("info.bin", 0, 20));
            Assert.Equal(preset, device.Memory("info.bin", 0x3F8, 8));
            // The boot loader lands at flash offset 0 and the runtime code at 0x3000.
            Assert.Equal(boot, device.Memory("flash.bin", 0, 0x1000));
            Assert.Equal(app, device.Memory("flash.bin", 0x3000, 0x950));
            // The progress bar must end at 9 once all three items are done.
            Assert.Equal(9, Ui.Get(dlg, () => ((ProgressBar)Ui.Find(dlg, "FW_ProgressBar")).Value));
        }
    }

    [Fact]
    public void BurnReportsMissingSelectionFileAndDevice()
    {
        using (var silent = new Device(null))
        {
            KVM_AX6800 dlg = DemoTests.Open<KVM_AX6800>(silent.Port, "DemoKVM");
            // The statuses come in this order: nothing checked, a checked item with no file, no
            // answer from the silent device, and then bad config text.
            Assert.Equal("Select item that you want to update!", Burn(dlg));

            Check(dlg, "CB_BootLoader");
            Assert.Equal("Load Boot loader file first.", Burn(dlg));

            Pick(dlg, "BN_Boot", "Path_Boot", Ui.TempFile(".bin", new byte[0x100]));
            // No device answers on this port, so the connect step fails.
            Assert.Equal("Fail to connect device", Burn(dlg));

            Check(dlg, "CB_HWConfig");
            // Two spaces between bytes make the config text invalid; this error replaces the
            // connect failure, so the text is parsed before any connection is tried.
            Pick(dlg, "BN_HWConfig", "Path_HWConfig", Ui.TempFile(".txt", Encoding.ASCII.GetBytes("01  02\r\n")));
            Assert.Equal("Error Data!", Burn(dlg));
        }
    }
}
