/*
 * Tests the Chip87J60 update dialog. The tests cover loading firmware by the load button or by
 * drag and drop, splitting Intel HEX into address segments, flashing hex and bin images into a
 * simulated mcu device, aborting a run, the switch command editor, and the error statuses. Record
 * and HexFile build Intel HEX text, Load and Run step through the dialog the way a user would, and
 * Dispose closes all forms after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FirmwareUpdateLib;
using Xunit;

public class McuTests : IDisposable
{
    public void Dispose()
    {
        Ui.CloseAll();
    }

    internal static void Load(Chip87J60 dlg, string path)
    {
        // Polls FilePath_L because the dialog handles the picked file after PickFile returns.
        Ui.Click(dlg, "MBLoadfile");
        Ui.PickFile(path);
        Ui.Until(() => Ui.Text(dlg, "FilePath_L") == path);
    }

    // Clicks Start, confirms the power-cycle prompt and gives the status the update ends with.
    internal static string Run(Chip87J60 dlg)
    {
        // Start first asks the user to power cycle the device; the update then runs until
        // m_bTheadIsOn turns false.
        Ui.Click(dlg, "Start");
        Assert.Contains("power cycle", Ui.Confirm());
        Ui.Until(() => !dlg.m_bTheadIsOn);
        return Ui.Text(dlg, "StatusInfo");
    }

    /// <summary>
    /// Builds one Intel HEX record: length, big-endian 16-bit address, type, data, then a checksum
    /// byte that makes all the bytes sum to zero modulo 256. For example, type 1 with no data sums
    /// to 1, the checksum is FF, and the record is ":00000001FF".
    /// </summary>
    static string Record(int type, uint address, byte[] data)
    {
        // Only the low 16 bits of the address go into the record; the upper bits come from a type
        // 4 record.
        var rec = new List<byte> { (byte)data.Length, (byte)(address >> 8), (byte)address, (byte)type };
        rec.AddRange(data);
        rec.Add((byte)-rec.Sum(b => b));
        return ":" + BitConverter.ToString(rec.ToArray()).Replace("-", "");
    }

    // An Intel HEX file of the given segments, with an extended address record where the upper
    // 16 address bits change.
    static string HexFile(params Tuple<uint, byte[]>[] segments)
    {
        var lines = new List<string>();
        uint upper = 0;
        foreach (var s in segments)
        {
            // A segment at 0x10000 has upper bits 1, so a type 4 record carrying 00 01 is written
            // before its data.
            if (s.Item1 >> 16 != upper)
            {
                upper = s.Item1 >> 16;
                lines.Add(Record(4, 0, new[] { (byte)(upper >> 8), (byte)upper }));
            }
            // The data is split into records of 16 bytes, and the last record holds whatever
            // remains.
            for (int i = 0; i < s.Item2.Length; i += 16)
                lines.Add(Record(0, (uint)(s.Item1 + i), s.Item2.Skip(i).Take(16).ToArray()));
        }
        // Ends with the end-of-file record; the lines are joined with CRLF, with no line break
        // after the last one.
        lines.Add(Record(1, 0, new byte[0]));
        return Ui.TempFile(".hex", System.Text.Encoding.ASCII.GetBytes(string.Join("\r\n", lines)));
    }

    static void Drop(Chip87J60 dlg, string path)
    {
        // Raises OnDragDrop directly with a FileDrop payload holding the one path, as a real drag
        // would deliver it.
        var data = new DataObject(DataFormats.FileDrop, new[] { path });
        Ui.Raise(Ui.Find(dlg, "DropFilePanel"), "OnDragDrop", new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.None));
    }

    static void DropAndLoadHex(Chip87J60 dlg, string path)
    {
        Drop(dlg, path);
        Ui.Until(() => Ui.Text(dlg, "FilePath_L") == path);
        // LoadFile(null) parses the dropped file, and the test then reads the segments it stored.
        Assert.True(dlg.LoadFile(null));
    }

    [Fact]
    public void LoadFileOrDropChoosesFirmware()
    {
        Chip87J60 dlg = DemoTests.Open<Chip87J60>("/tmp/typed", "DemoBn1");
        Ui.Click(dlg, "MBLoadfile");
        // A 200-byte bin draws the wrong-file warning but is still loaded, and its size is shown.
        string small = Ui.TempFile(".bin", new byte[200]);
        Ui.PickFile(small);
        Assert.Equal("You may choose the wrong file!", Ui.Confirm());
        Assert.Equal(small, Ui.Text(dlg, "FilePath_L"));
        Assert.Equal("200", Ui.Text(dlg, "FWFileSize"));

        // This .hex file holds zeros rather than HEX text; dropping it only sets the path and the
        // size.
        string hex = Ui.TempFile(".hex", new byte[300]);
        // Another program holds the file open for reading meanwhile.
        using (File.OpenRead(hex))
        {
            Drop(dlg, hex);
            Ui.Until(() => Ui.Text(dlg, "FWFileSize") == "300");
        }
        Assert.Equal(hex, Ui.Text(dlg, "FilePath_L"));

        string text = Ui.TempFile(".txt", new byte[400]);
        // A .txt file is refused, and the 300-byte file loaded before stays in place.
        Drop(dlg, text);
        Assert.Equal(Path.GetFileNameWithoutExtension(text) + " is not firmware file!", Ui.Confirm());
        Assert.Equal("300", Ui.Text(dlg, "FWFileSize"));
    }

    [Fact]
    public void LoadFileSplitsHexIntoSegments()
    {
        Chip87J60 dlg = DemoTests.Open<Chip87J60>("/tmp/typed", "DemoBn1");
        byte[] a = Ui.Bytes(40, 1), b = Ui.Bytes(20, 2), c = Ui.Bytes(20, 3);
        // The 40 bytes at 0 end at 0x28, so the data at 0x200 starts a new segment; c follows a
        // type 4 record. SegmentSize reads 2 while three segments are stored.
        DropAndLoadHex(dlg, HexFile(Tuple.Create(0u, a), Tuple.Create(0x200u, b), Tuple.Create(0x10000u, c)));
        Assert.Equal(2u, dlg.SegmentSize);
        Assert.Equal(new uint[] { 0, 0x200, 0x10000 }, dlg.FileBDSegmentAddr);
        Assert.Equal(new[] { a, b, c }, dlg.FileBDSegment);

        // A file that starts with an extended address gets an empty first segment at 0. An
        // extended segment address (type 2) counts in 16-byte units.
        DropAndLoadHex(dlg, HexFile(Tuple.Create(0x10000u, c)));
        Assert.Equal(new uint[] { 0, 0x10000 }, dlg.FileBDSegmentAddr);
        Assert.Equal(new[] { new byte[0], c }, dlg.FileBDSegment);
        // The type 2 data 0x1002 times 16 gives the base 0x10020 for the data record at offset 0
        // that follows.
        string[] lines = { Record(2, 0, new byte[] { 0x10, 0x02 }), Record(0, 0, b), Record(1, 0, new byte[0]) };
        DropAndLoadHex(dlg, Ui.TempFile(".hex", System.Text.Encoding.ASCII.GetBytes(string.Join("\r\n", lines))));
        Assert.Equal(new uint[] { 0, 0x10020 }, dlg.FileBDSegmentAddr);
        Assert.Equal(new[] { new byte[0], b }, dlg.FileBDSegment);
    }

    [Fact]
    public void StartFlashesHexSegmentsAndBinImage()
    {
        using (var device = new Device("mcu"))
        {
            Chip87J60 dlg = DemoTests.Open<Chip87J60>(device.Port, "DemoBn1");
            byte[] a = Ui.Bytes(300, 5), b = Ui.Bytes(300, 6);
            // Segment b lies beyond 64K at 0x10400, and one run must write both a and b to their
            // addresses.
            Load(dlg, HexFile(Tuple.Create(0u, a), Tuple.Create(0x10400u, b)));
            Assert.Equal("Complete !", Run(dlg));
            Assert.Equal("100%", Ui.Text(dlg, "ProgressNum"));
            Assert.Equal(a, device.Memory("flash.bin", 0, 300));
            Assert.Equal(b, device.Memory("flash.bin", 0x10400, 300));
            // The bytes from 300 up to 0x400 remain 0xFF, so nothing is written in the gap after
            // a.
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 0x400 - 300), device.Memory("flash.bin", 300, 0x400 - 300));

            byte[] bin = Ui.Bytes(700, 7);
            string binFile = Ui.TempFile(".bin", bin);
            // Another program holds the file open for reading meanwhile.
            using (File.OpenRead(binFile))
            {
                Load(dlg, binFile);
                Assert.Equal("Complete !", Run(dlg));
            }
            // The bin image covers 0 to 700 and leaves b at 0x10400 in place.
            Assert.Equal(bin, device.Memory("flash.bin", 0, 700));
            Assert.Equal(b, device.Memory("flash.bin", 0x10400, 300));
        }
    }

    [Fact]
    public void AbortStopsRunningUpdate()
    {
        using (var device = new Device("mcu"))
        {
            Chip87J60 dlg = DemoTests.Open<Chip87J60>(device.Port, "DemoBn1");
            // A 64 KB image runs long enough for Abort to land mid-run, once the percentage has
            // moved past 0%.
            Load(dlg, Ui.TempFile(".bin", Ui.Bytes(0x10000, 8)));
            Ui.Click(dlg, "Start");
            Ui.Confirm();
            Ui.Until(() => Ui.Text(dlg, "ProgressNum") != "" && Ui.Text(dlg, "ProgressNum") != "0%");
            Ui.Click(dlg, "Abort");
            Ui.Until(() => !dlg.m_bTheadIsOn);
            Assert.Equal("Update aborted!", Ui.Text(dlg, "StatusInfo"));
            // The last 64 bytes of the image area are still 0xFF, so writing stopped before the
            // end.
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 64), device.Memory("flash.bin", 0xFFC0, 64));
        }
    }

    [Fact]
    public void SwitchCommandEditorTakesHexKeysAndComputesLengthAndChecksum()
    {
        // Built directly on an unopened SerialPort at 9600, since the editor needs no device.
        Chip87J60 dlg = Ui.Start(() => new Chip87J60(new System.IO.Ports.SerialPort(), 9600, new byte[20], "Front Panel", true));
        var key = new KeyPressEventArgs('g');
        // The key filter swallows the non-hex 'g' and lets the hex 'F' through.
        Ui.Raise(Ui.Find(dlg, "TXT1"), "OnKeyPress", key);
        var hex = new KeyPressEventArgs('F');
        Ui.Raise(Ui.Find(dlg, "TXT1"), "OnKeyPress", hex);
        Ui.Do(dlg, () => { });
        Assert.True(key.Handled);
        Assert.False(hex.Handled);

        // TXT3 stays empty and the 99 in TXT4 is not counted: length 04 covers the length byte,
        // 10, 20 and the checksum, and the checksum 34 equals 04 + 10 + 20.
        Ui.Do(dlg, () => { Ui.Find(dlg, "TXT1").Text = "10"; Ui.Find(dlg, "TXT2").Text = "20"; Ui.Find(dlg, "TXT4").Text = "99"; });
        Ui.Raise(Ui.Find(dlg, "TXT2"), "OnKeyUp", new KeyEventArgs(Keys.D0));
        Ui.Do(dlg, () => { });
        Assert.Equal("04", Ui.Text(dlg, "TXT_Lenght"));
        Assert.Equal("34", Ui.Text(dlg, "TXT_checksum"));
        Assert.Equal(4, dlg.SwitchCmdLength);
        Assert.Equal(new byte[] { 0x04, 0x10, 0x20, 0x34 }, dlg.SwitchCmd.Take(4));

        // Toggling SwitchMode off and on sets NeedSwitchRS232; turning it off again clears it and
        // empties TXT1.
        Ui.Do(dlg, () => ((CheckBox)Ui.Find(dlg, "SwitchMode")).Checked = false);
        Ui.Do(dlg, () => ((CheckBox)Ui.Find(dlg, "SwitchMode")).Checked = true);
        Assert.True(dlg.NeedSwitchRS232);
        Ui.Do(dlg, () => ((CheckBox)Ui.Find(dlg, "SwitchMode")).Checked = false);
        Assert.False(dlg.NeedSwitchRS232);
        Assert.Equal("", Ui.Text(dlg, "TXT1"));
    }

    [Fact]
    public void StartReportsMissingFilePortAndDevice()
    {
        // This path is no port, so once a file is loaded Start gets past the file check and fails
        // at opening.
        Chip87J60 dlg = DemoTests.Open<Chip87J60>("/tmp/no-such-port", "DemoBn1");
        Ui.Click(dlg, "Start");
        // With no file loaded, Start only shows a message box.
        Assert.Equal("Load firmware file first.", Ui.Confirm());

        string bin = Ui.TempFile(".bin", Ui.Bytes(300, 9));
        Load(dlg, bin);
        Ui.Click(dlg, "Start");
        // Polls because the status is set after the click returns; the worker flag must be false
        // afterwards.
        Ui.Until(() => Ui.Text(dlg, "StatusInfo") != "");
        Assert.Equal("Fail to open COM port!", Ui.Text(dlg, "StatusInfo"));
        Assert.False(dlg.m_bTheadIsOn);
        // Closes the dialog and the main window before new ones are opened on the silent device's
        // port.
        Ui.CloseAll();

        using (var silent = new Device(null))
        {
            dlg = DemoTests.Open<Chip87J60>(silent.Port, "DemoBn1");
            Load(dlg, bin);
            // This port opens but never answers, so the run ends with the connect failure.
            Assert.Equal("Fail to connect device", Run(dlg));
        }
    }
}
