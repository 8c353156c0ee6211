/*
 * Dialog that loads a firmware file and hands it to a worker thread that sends it over a serial
 * port. The constructor wraps the given SerialPort in a SerialConnector and keeps the baud rate
 * and an optional switch command. The user picks a file with Load File or by dropping it on
 * DropFilePanel. Start_Click then reads the file into m_pBuf, sets parity and timeouts on m_Port,
 * and runs FirmwareFunction_87j60.Excute_Normal with the form as p, so the public fields are
 * reachable from that thread. The hex boxes rebuild SwitchCmd as a length byte, data bytes and a
 * checksum, and LoadFile splits Intel HEX text into address-tagged segments.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using ConnectorTool;

namespace FirmwareUpdateLib
{
  /// <summary>
  /// Serial firmware-update dialog. Start_Click reads the whole file into m_pBuf and starts a
  /// FirmwareFunction_87j60 worker that gets this form as p. LoadFile splits an Intel HEX file into
  /// FileBDSegment, with start addresses in FileBDSegmentAddr.
  /// </summary>
  public class Chip87J60 : Form
  {
    /// <summary>
    /// Matches the signatures of SetStatusInfo and SetProgressNum, so BeginInvoke can call them
    /// again on the UI thread.
    /// </summary>
    public delegate void SetText(string text);
    /// <summary>
    /// Matches ShowProgressText and ShowLoading for the same re-invocation through BeginInvoke.
    /// </summary>
    public delegate void EnableLoad(bool en);
    /// <summary>
    /// Firmware title passed to the constructor, which puts it in front of the window caption.
    /// </summary>
    private string FW_update_type;
    /// <summary>
    /// LineByteCount through LineData hold the fields of the record most recently parsed by
    /// AnalyzeHexSingleLine. LoadFile reads them right after each call.
    /// </summary>
    public byte LineByteCount;
    public ushort LineAddress;
    public byte LineRecordType;
    public byte LineChecksum;
    /// <summary>
    /// Resized by AnalyzeHexSingleLine to each record's byte count, so its length is that record's
    /// data length.
    /// </summary>
    public byte[] LineData;
    /// <summary>
    /// One byte array per contiguous address run. Index i here pairs with FileBDSegmentAddr[i],
    /// which NewFileSegment keeps in step.
    /// </summary>
    public byte[][] FileBDSegment;
    /// <summary>
    /// Set only when LoadFile reaches an end-of-file record.
    /// </summary>
    public uint SegmentSize;
    public uint[] FileBDSegmentAddr;
    public bool FileRecordFlag;
    /// <summary>
    /// Raised by Abort_Click and cleared by Start_Click before the worker starts.
    /// </summary>
    public bool m_bStop;
    /// <summary>
    /// Raw bytes of the whole file, read in Start_Click, with m_Len as their count.
    /// </summary>
    public byte[] m_pBuf;
    public long m_Len;
    /// <summary>
    /// Guards Start_Click against starting a second worker.
    /// </summary>
    public bool m_bTheadIsOn;
    /// <summary>
    /// Starts from the constructor argument and then follows the SwitchMode check box.
    /// </summary>
    public bool NeedSwitchRS232;
    public int DeviceBuadrate;
    /// <summary>
    /// Command bytes laid out as [length][data...][checksum], with SwitchCmdLength as the used
    /// length.
    /// </summary>
    public byte[] SwitchCmd;
    public int SwitchCmdLength;
    /// <summary>
    /// The connector that Start_Click configures before the worker runs.
    /// </summary>
    public SerialConnector m_Port;
    private IContainer components;
    private OpenFileDialog OpenFWFile;
    private TextBox FilePath_L;
    private Button MBLoadfile;
    private Label FWFileSize_L;
    private Label FWFileSize;
    private GroupBox MicroChip_Group;
    private Button Abort;
    private Button Start;
    private Label StatusInfo;
    private Label Status;
    private PictureBox Loading;
    private Label ProgressNum;
    private CheckBox SwitchMode;
    private Panel DropFilePanel;
    private TextBox TXT_Lenght;
    private Label label1;
    private TextBox TXT1;
    private TextBox TXT2;
    private TextBox TXT3;
    private TextBox TXT4;
    private TextBox TXT5;
    private TextBox TXT6;
    private TextBox TXT7;
    private TextBox TXT8;
    private TextBox TXT9;
    private TextBox TXT10;
    private TextBox TXT11;
    private TextBox TXT12;
    private TextBox TXT13;
    private TextBox TXT14;
    private TextBox TXT15;
    private TextBox TXT16;
    private TextBox TXT17;
    private TextBox TXT18;
    private TextBox TXT_checksum;
    private Label label2;
    private Panel panel1;
    private ComboBox DeviceBuadrateSel;
    private Label label3;
    private RichTextBox richTextBox1;

    /// <summary>
    /// Wraps the given port, keeps the baud rate, and copies the switch command when Needswitch is
    /// set.
    /// </summary>
    public Chip87J60(SerialPort port, int Buadrate, byte[] switchCommand, string FirmwareTitle, bool Needswitch)
    {
      // Must run first: it creates the controls and sets Text to "MCU", which the caption step
      // below extends.
      this.InitializeComponent();
      this.m_Port = new SerialConnector();
      this.m_Port.SetSerialItem(port);
      this.DeviceBuadrate = Buadrate;
      this.NeedSwitchRS232 = Needswitch;
      // SwitchCmd is copied only when Needswitch is true; otherwise it stays null, and TXT_KeyUp
      // must not run.
      if (Needswitch)
      {
        this.SwitchCmdLength = switchCommand.Length;
        this.SwitchCmd = new byte[this.SwitchCmdLength];
        Array.Copy(switchCommand, 0, this.SwitchCmd, 0, this.SwitchCmdLength);
      }
      this.FW_update_type = FirmwareTitle;
      // A title "X" gives the caption "X MCU".
      this.Text = this.FW_update_type + " " + this.Text;
      // Only a starting buffer. AnalyzeHexSingleLine resizes it to each record's length.
      this.LineData = new byte[16];
      this.FileBDSegment = null;
      this.FileBDSegmentAddr = null;
    }

    /// <summary>
    /// May run off the UI thread. BeginInvoke queues the change on the UI thread and returns
    /// without waiting.
    /// </summary>
    public void SetStatusInfo(string text)
    {
      if (this.StatusInfo.InvokeRequired)
      {
        this.BeginInvoke(new SetText(this.SetStatusInfo), new object[] { text });
      }
      else
        this.StatusInfo.Text = text;
    }

    /// <summary>
    /// Same thread handoff as SetStatusInfo, for the progress label's visibility.
    /// </summary>
    public void ShowProgressText(bool en)
    {
      if (this.ProgressNum.InvokeRequired)
      {
        this.BeginInvoke(new EnableLoad(this.ShowProgressText), new object[] { en });
      }
      else
        this.ProgressNum.Visible = en;
    }

    /// <summary>
    /// Same thread handoff, showing or hiding the loading picture.
    /// </summary>
    public void ShowLoading(bool en)
    {
      if (this.Loading.InvokeRequired)
      {
        this.BeginInvoke(new EnableLoad(this.ShowLoading), new object[] { en });
      }
      else
        this.Loading.Visible = en;
    }

    /// <summary>
    /// Same thread handoff, for the progress label's text.
    /// </summary>
    public void SetProgressNum(string text)
    {
      if (this.ProgressNum.InvokeRequired)
      {
        this.BeginInvoke(new SetText(this.SetProgressNum), new object[] { text });
      }
      else
        this.ProgressNum.Text = text;
    }

    private void MBLoadfile_Click(object sender, EventArgs e)
    {
      // Offers HEX and BIN files first, with any file as a fallback.
      this.OpenFWFile.Filter = "HEX (*.hex)|*.hex|BIN (*.bin)|*.bin|All Files (*.*)|*.*";
      this.OpenFWFile.CheckFileExists = true;
      this.OpenFWFile.CheckPathExists = false;
      if (this.OpenFWFile.ShowDialog() != DialogResult.OK)
        return;
      // The file is opened only to read its length; its contents are read later, in Start_Click.
      using (FileStream fileStream = new FileStream(this.OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
      {
        this.FWFileSize.Text = fileStream.Length.ToString();
        this.FilePath_L.Text = this.OpenFWFile.FileName;
        // A file of 256 bytes or less only brings up a warning. Its path stays selected and Start
        // will still use it.
        if (fileStream.Length <= 256L)
          MessageBox.Show("You may choose the wrong file!");
        fileStream.Close();
      }
    }

    /// <summary>
    /// Reads the selected file into memory, prepares the port and starts the update worker.
    /// </summary>
    private void Start_Click(object sender, EventArgs e)
    {
      // An empty FilePath_L means no file has been picked or dropped yet.
      if (this.FilePath_L.Text == "")
      {
        MessageBox.Show("Load firmware file first.");
      }
      else
      {
        // A second click is ignored while m_bTheadIsOn is set. This method sets it and never
        // clears it.
        if (this.m_bTheadIsOn)
          return;
        // The file is read again at Start time from the path in FilePath_L, so it picks up any
        // change made to the file since it was chosen.
        using (FileStream fileStream = new FileStream(this.FilePath_L.Text, FileMode.Open, FileAccess.Read))
        {
          this.m_Len = fileStream.Length;
          if (this.m_pBuf != null)
            this.m_pBuf = null;
          BinaryReader binaryReader = new BinaryReader(fileStream);
          this.m_pBuf = new byte[this.m_Len];
          this.m_pBuf = binaryReader.ReadBytes((int) this.m_Len);
          fileStream.Close();
        }
        // The flags are set before the thread starts, so the worker never runs with a stale stop
        // request.
        this.m_bTheadIsOn = true;
        this.m_bStop = false;
        // This runs on the UI thread, so the label is set directly, not through SetStatusInfo.
        this.StatusInfo.Text = "";
        // The port settings are applied before the worker starts, so it runs with them. The
        // timeouts are in milliseconds: 5 s to write, 1 s to read.
        this.m_Port.Parity = Parity.None;
        this.m_Port.WriteTimeout = 5000;
        this.m_Port.ReadTimeout = 1000;
        // The thread object is not kept. The form's only link to the worker is the state it shares
        // through p.
        new Thread(new FirmwareFunction_87j60() { p = this }.Excute_Normal).Start();
      }
    }

    private void Abort_Click(object sender, EventArgs e)
    {
      // This only raises m_bStop. Nothing here interrupts the worker thread.
      this.m_bStop = true;
    }

    /// <summary>
    /// Blanks every text box directly inside ControlGroup. Controls nested one level deeper are not
    /// visited.
    /// </summary>
    public void ClearTextSetValue(Panel ControlGroup)
    {
      foreach (Control control in ControlGroup.Controls)
      {
        // TextBox.ToString() gives the type name followed by ", Text: ...", so only text boxes
        // match. This also blanks TXT_Lenght and TXT_checksum.
        if (control.ToString().IndexOf("TextBox") > 0)
          control.Text = "";
      }
    }

    /// <summary>
    /// Attached to KeyPress of TXT1 to TXT18. With MaxLength 2, each box holds at most one byte as
    /// two hex digits.
    /// </summary>
    private void HexNumKeyPress(object sender, KeyPressEventArgs e)
    {
      char keyChar = e.KeyChar;
      // Accepts 0-9, A-F, a-f and backspace, so each box only takes hex digits.
      if (keyChar >= '0' && keyChar <= '9' || keyChar >= 'A' && keyChar <= 'F' || keyChar >= 'a' && keyChar <= 'f' || keyChar == '\b')
        e.Handled = false;
      else
        e.Handled = true;
    }

    /// <summary>
    /// Runs on key-up in any of the 18 boxes and rebuilds the whole command from the start each
    /// time. Data bytes go to indexes 1 onward, the length goes to index 0 and the checksum goes
    /// last.
    /// </summary>
    private void TXT_KeyUp(object sender, KeyEventArgs e)
    {
      // The length starts at 2 to count the length byte and the checksum byte. Each filled box
      // adds one.
      int length = 2;
      // A byte, so the sum wraps modulo 256. Example: FF + 02 gives 01.
      byte checksum = 0;
      // do/while(false) lets each break stop at the first empty box. Boxes after a gap are
      // ignored.
      do
      {
        if (!string.IsNullOrEmpty(this.TXT1.Text))
        {
          ++length;
          this.SwitchCmd[1] = Convert.ToByte(this.TXT1.Text, 16);
          if (!string.IsNullOrEmpty(this.TXT2.Text))
          {
            ++length;
            this.SwitchCmd[2] = Convert.ToByte(this.TXT2.Text, 16);
            if (!string.IsNullOrEmpty(this.TXT3.Text))
            {
              ++length;
              this.SwitchCmd[3] = Convert.ToByte(this.TXT3.Text, 16);
              if (!string.IsNullOrEmpty(this.TXT4.Text))
              {
                ++length;
                this.SwitchCmd[4] = Convert.ToByte(this.TXT4.Text, 16);
                if (!string.IsNullOrEmpty(this.TXT5.Text))
                {
                  ++length;
                  this.SwitchCmd[5] = Convert.ToByte(this.TXT5.Text, 16);
                  if (!string.IsNullOrEmpty(this.TXT6.Text))
                  {
                    ++length;
                    this.SwitchCmd[6] = Convert.ToByte(this.TXT6.Text, 16);
                    if (!string.IsNullOrEmpty(this.TXT7.Text))
                    {
                      ++length;
                      this.SwitchCmd[7] = Convert.ToByte(this.TXT7.Text, 16);
                      if (!string.IsNullOrEmpty(this.TXT8.Text))
                      {
                        ++length;
                        this.SwitchCmd[8] = Convert.ToByte(this.TXT8.Text, 16);
                        if (!string.IsNullOrEmpty(this.TXT9.Text))
                        {
                          ++length;
                          this.SwitchCmd[9] = Convert.ToByte(this.TXT9.Text, 16);
                          if (!string.IsNullOrEmpty(this.TXT10.Text))
                          {
                            ++length;
                            this.SwitchCmd[10] = Convert.ToByte(this.TXT10.Text, 16);
                            if (!string.IsNullOrEmpty(this.TXT11.Text))
                            {
                              ++length;
                              this.SwitchCmd[11] = Convert.ToByte(this.TXT11.Text, 16);
                              if (!string.IsNullOrEmpty(this.TXT12.Text))
                              {
                                ++length;
                                this.SwitchCmd[12] = Convert.ToByte(this.TXT12.Text, 16);
                                if (!string.IsNullOrEmpty(this.TXT13.Text))
                                {
                                  ++length;
                                  this.SwitchCmd[13] = Convert.ToByte(this.TXT13.Text, 16);
                                  if (!string.IsNullOrEmpty(this.TXT14.Text))
                                  {
                                    ++length;
                                    this.SwitchCmd[14] = Convert.ToByte(this.TXT14.Text, 16);
                                    if (!string.IsNullOrEmpty(this.TXT15.Text))
                                    {
                                      ++length;
                                      this.SwitchCmd[15] = Convert.ToByte(this.TXT15.Text, 16);
                                      if (!string.IsNullOrEmpty(this.TXT16.Text))
                                      {
                                        ++length;
                                        this.SwitchCmd[16] = Convert.ToByte(this.TXT16.Text, 16);
                                        if (!string.IsNullOrEmpty(this.TXT17.Text))
                                        {
                                          ++length;
                                          this.SwitchCmd[17] = Convert.ToByte(this.TXT17.Text, 16);
                                          if (!string.IsNullOrEmpty(this.TXT18.Text))
                                          {
                                            ++length;
                                            this.SwitchCmd[18] = Convert.ToByte(this.TXT18.Text, 16);
                                          }
                                          else
                                            break;
                                        }
                                        else
                                          break;
                                      }
                                      else
                                        break;
                                    }
                                    else
                                      break;
                                  }
                                  else
                                    break;
                                }
                                else
                                  break;
                              }
                              else
                                break;
                            }
                            else
                              break;
                          }
                          else
                            break;
                        }
                        else
                          break;
                      }
                      else
                        break;
                    }
                    else
                      break;
                  }
                  else
                    break;
                }
                else
                  break;
              }
              else
                break;
            }
            else
              break;
          }
          else
            break;
        }
        else
          break;
      }
      while (false);
      // SwitchCmd needs room for length bytes. That is up to 20 when all 18 boxes are filled.
      this.TXT_Lenght.Text = string.Format("{0:X}", length).PadLeft(2, '0');
      // The length byte is written before the sum runs, because it is part of what the checksum
      // adds up.
      this.SwitchCmd[0] = (byte) length;
      this.SwitchCmdLength = length;
      // The checksum is the byte-wrapped sum of every byte before it, stored last. Example:
      // TXT1="10", TXT2="20" gives length 4 and [04 10 20 34], since 04+10+20 = 34.
      int checksumIndex = length - 1;
      // Sums indexes 0 to length-2: the length byte and every data byte.
      for (int index = 0; index < checksumIndex; ++index)
        checksum += this.SwitchCmd[index];
      this.SwitchCmd[checksumIndex] = checksum;
      this.TXT_checksum.Text = string.Format("{0:X}", checksum).PadLeft(2, '0');
    }

    /// <summary>
    /// Mirrors the check box into NeedSwitchRS232 and resizes the form. SwitchMode starts hidden in
    /// InitializeComponent.
    /// </summary>
    private void SwitchMode_CheckedChanged(object sender, EventArgs e)
    {
      this.NeedSwitchRS232 = this.SwitchMode.Checked;
      if (this.NeedSwitchRS232)
      {
        // 415 is the taller form height used when switch mode is on. 230 is the compact height.
        this.Height = 415;
      }
      else
      {
        this.Height = 230;
        // Unchecking clears the boxes but leaves the bytes already written to SwitchCmd as they
        // are.
        this.ClearTextSetValue(this.panel1);
      }
    }

    private void DropFilePanel_DragEnter(object sender, DragEventArgs e)
    {
      // Only file drops get an effect. For any other data the effect stays unset, so the drop is
      // refused.
      if (!e.Data.GetDataPresent(DataFormats.FileDrop, false))
        return;
      e.Effect = DragDropEffects.All;
    }

    /// <summary>
    /// Takes a dropped firmware path. Unlike Load File, this path does not warn about files of 256
    /// bytes or less.
    /// </summary>
    private void DropFilePanel_DragDrop(object sender, DragEventArgs e)
    {
      // Only the first dropped path is handled; both branches break.
      foreach (string path in (string[]) e.Data.GetData(DataFormats.FileDrop))
      {
        // The path is shown even when its extension is then rejected.
        this.FilePath_L.Text = path;
        string extension = System.IO.Path.GetExtension(path);
        string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(path);
        // The comparison is case-sensitive, so only these four spellings pass. ".HEX" is refused.
        if (extension == ".bin" || extension == ".hex" || extension == ".Hex" || extension == ".Bin")
        {
          // The file is opened only to show its size.
          using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
          {
            this.FWFileSize.Text = fileStream.Length.ToString();
            fileStream.Close();
          }
          break;
        }
        MessageBox.Show(fileNameWithoutExtension + " is not firmware file!");
        break;
      }
    }

    private void Chip87J60_Load(object sender, EventArgs e)
    {
      // Fills the read-only instruction box once, when the form loads.
      this.richTextBox1.Text = "Step 1:\r\nLoad firmware file.\r\n" + "Step 2:\r\nClick \"Start\" to perform firmware update processing.\r\n" + "Step 3:\r\nClick confirm after power cycle device.\r\n" + "If you want to stop the firmware update, press \"Abort\",please.\r\n";
    }

    /// <summary>
    /// Returns true only when an end-of-file record (type 1) is reached.
    /// </summary>
    public bool LoadFile(string path)
    {
      // The path comes from FilePath_L, not from the path argument.
      bool fileExists = File.Exists(this.FilePath_L.Text);
      // Old segments are dropped before the existence check, so a missing file leaves both arrays
      // null.
      this.FileBDSegment = null;
      this.FileBDSegmentAddr = null;
      if (!fileExists)
        return false;
      // nextAddress is the absolute address the next data byte should have, segment indexes the
      // open segment, filled counts the bytes written to it, and baseAddress comes from record
      // types 2 and 4.
      uint nextAddress = 0;
      uint segment = 0;
      uint filled = 0;
      uint baseAddress = 0;
      foreach (string Hex in File.ReadAllLines(this.FilePath_L.Text))
      {
        // Lines that fail to parse, such as blank lines or lines without ':', are skipped without
        // ending the load.
        if (this.AnalyzeHexSingleLine(Hex, ref this.LineData))
        {
          switch (this.LineRecordType)
          {
            case 0:
              // Each new segment is sized to half the file's length, since every data byte takes
              // two hex characters. That is more than any segment can hold, and the extra is
              // trimmed later.
              if (this.FileBDSegmentAddr == null)
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
              // A record that does not continue the previous one opens a new segment. Example:
              // baseAddress=0x00010000 with address 0x2000 gives 0x00012000.
              if (nextAddress != baseAddress + this.LineAddress)
              {
                nextAddress = baseAddress + this.LineAddress;
                // The closing segment is trimmed to the bytes it really holds before the next one
                // is added.
                Array.Resize(ref this.FileBDSegment[segment], (int) filled);
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
                filled = 0U;
                ++segment;
              }
              if (this.FileBDSegment.Length < (int) filled + this.LineData.Length)
                Array.Resize(ref this.FileBDSegment[segment], (int) filled + this.LineData.Length);
              // Data is appended after the filled bytes, and both counters move on by the record
              // length.
              Array.Copy(this.LineData, 0, this.FileBDSegment[segment], (int) filled, this.LineData.Length);
              filled += (uint) this.LineData.Length;
              nextAddress += (uint) this.LineData.Length;
              continue;
            case 1:
              // The open segment is trimmed to its filled length before returning.
              Array.Resize(ref this.FileBDSegment[segment], (int) filled);
              // SegmentSize holds the last segment index, not the count. Three segments give 2.
              this.SegmentSize = segment;
              return true;
            // Record types 2 and 4 differ only in the base address: a segment (type 2) counts in
            // 16-byte units, an upper address (type 4) gives the upper 16 address bits. A file that
            // starts with one of them gets an empty first segment at 0, as data records do.
            case 2:
              // Example: data [0x10, 0x00] reads as 0x1000, and 0x1000 << 4 gives base 0x10000.
              baseAddress = (uint) this.BinaryArrayToUInt64(this.LineData) << 4;
              if (this.FileBDSegmentAddr == null)
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
              if (nextAddress != baseAddress + this.LineAddress)
              {
                nextAddress = baseAddress + this.LineAddress;
                Array.Resize(ref this.FileBDSegment[segment], (int) filled);
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
                filled = 0U;
                ++segment;
                continue;
              }
              continue;
            case 4:
              // Example: data [0x00, 0x01] reads as 0x0001, and 0x0001 << 16 gives base
              // 0x00010000.
              baseAddress = (uint) this.BinaryArrayToUInt64(this.LineData) << 16;
              if (this.FileBDSegmentAddr == null)
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
              if (nextAddress != baseAddress + this.LineAddress)
              {
                nextAddress = baseAddress + this.LineAddress;
                Array.Resize(ref this.FileBDSegment[segment], (int) filled);
                this.NewFileSegment(nextAddress, (int) (new FileInfo(this.FilePath_L.Text).Length / 2L));
                filled = 0U;
                ++segment;
                continue;
              }
              continue;
            // Other record types are skipped.
            default:
              continue;
          }
        }
      }
      // The file ended without an end-of-file record. The last segment is trimmed, the segments
      // stay filled, and SegmentSize keeps its old value.
      Array.Resize(ref this.FileBDSegment[segment], (int) filled);
      return false;
    }

    /// <summary>
    /// Both indexes are inclusive, so (1,2) reads two characters. On ":3A..." that gives 0x3A. A
    /// non-hex character still shifts in a zero digit.
    /// </summary>
    public ulong HexToBinary(string hex, int StringStart, int StringEnd)
    {
      // Shifting by 4 before each add puts digits in most-significant first. Example: "3A" gives
      // 3, then 3*16+10 = 58.
      ulong result = 0;
      // Indexes out of order or past the end give 0 and read nothing.
      if (StringStart > hex.Length || StringEnd > hex.Length || StringStart > StringEnd)
        return 0;
      if (StringStart + 16 < StringEnd)
        StringEnd = StringStart + 16;
      for (int index = StringStart; index <= StringEnd; ++index)
      {
        result <<= 4;
        if (hex[index] >= '0' && hex[index] <= '9')
          result += (ulong) (hex[index] - '0');
        else if (hex[index] >= 'A' && hex[index] <= 'F')
          result += (ulong) (hex[index] - 'A' + 10);
        else if (hex[index] >= 'a' && hex[index] <= 'f')
          result += (ulong) (hex[index] - 'a' + 10);
      }
      return result;
    }

    /// <summary>
    /// Parses one ':' record into the Line fields and resizes Bin to its data. Returns false for
    /// lines that are too short or do not start with ':'.
    /// </summary>
    public bool AnalyzeHexSingleLine(string Hex, ref byte[] Bin)
    {
      // The shortest record is 11 chars: ':', count(2), address(4), type(2), checksum(2),
      // i.e. ":LLAAAATT[data]CC".
      if (Hex.Length < 11 || Hex[0] != ':')
        return false;
      // Character layout: count at 1-2, address at 3-6, type at 7-8, then data from 9. The casts
      // keep the low byte or word of each value.
      this.LineByteCount = (byte) this.HexToBinary(Hex, 1, 2);
      this.LineAddress = (ushort) this.HexToBinary(Hex, 3, 6);
      this.LineRecordType = (byte) this.HexToBinary(Hex, 7, 8);
      // The line must hold LineByteCount data bytes as two chars each, before the checksum.
      if (Hex.Length < 11 + this.LineByteCount * 2)
        return false;
      // The checksum sits right after the data. With 16 data bytes it is at characters 41-42.
      this.LineChecksum = (byte) this.HexToBinary(Hex, 9 + this.LineByteCount * 2, 10 + this.LineByteCount * 2);
      // Bin takes the record's length, so a zero-count record leaves it empty.
      Array.Resize(ref Bin, this.LineByteCount);
      for (int index = 0; index < this.LineByteCount; ++index)
        Bin[index] = (byte) this.HexToBinary(Hex, index * 2 + 9, index * 2 + 10);
      return true;
    }

    /// <summary>
    /// Appends one segment of size bytes at address, growing both arrays together so their indexes
    /// stay paired.
    /// </summary>
    public bool NewFileSegment(uint address, int size)
    {
      // The first call creates both arrays with one entry each. Later calls grow each array by
      // one.
      if (this.FileBDSegment == null)
      {
        this.FileBDSegment = new byte[1][];
        this.FileBDSegment[0] = new byte[size];
        this.FileBDSegmentAddr = new uint[1];
        this.FileBDSegmentAddr[0] = address;
      }
      else
      {
        Array.Resize(ref this.FileBDSegment, this.FileBDSegment.Length + 1);
        this.FileBDSegment[this.FileBDSegment.Length - 1] = new byte[size];
        Array.Resize(ref this.FileBDSegmentAddr, this.FileBDSegmentAddr.Length + 1);
        this.FileBDSegmentAddr[this.FileBDSegmentAddr.Length - 1] = address;
      }
      // Always returns true.
      return true;
    }

    /// <summary>
    /// Reads the bytes big-endian: [0x12, 0x34] gives 0x1234. Beyond 8 bytes the earliest ones
    /// shift out.
    /// </summary>
    public ulong BinaryArrayToUInt64(byte[] Bin)
    {
      // An empty array gives 0.
      ulong result = 0;
      for (int index = 0; index < Bin.Length; ++index)
      {
        result <<= 8;
        result += Bin[index];
      }
      return result;
    }

    /// <summary>
    /// Disposes the component container when disposing, then the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. TXT1 to TXT18 take hex keys through HexNumKeyPress and rebuild SwitchCmd
    /// through TXT_KeyUp, DropFilePanel accepts file drops, SwitchMode and Loading start hidden,
    /// and the caption is set to "MCU" for the constructor to extend.
    /// </summary>
    private void InitializeComponent()
    {
      this.OpenFWFile = new OpenFileDialog();
      this.FilePath_L = new TextBox();
      this.MBLoadfile = new Button();
      this.FWFileSize_L = new Label();
      this.FWFileSize = new Label();
      this.MicroChip_Group = new GroupBox();
      this.DropFilePanel = new Panel();
      this.Loading = new PictureBox();
      this.SwitchMode = new CheckBox();
      this.ProgressNum = new Label();
      this.Abort = new Button();
      this.Start = new Button();
      this.StatusInfo = new Label();
      this.Status = new Label();
      this.TXT_Lenght = new TextBox();
      this.label1 = new Label();
      this.TXT1 = new TextBox();
      this.TXT2 = new TextBox();
      this.TXT3 = new TextBox();
      this.TXT4 = new TextBox();
      this.TXT5 = new TextBox();
      this.TXT6 = new TextBox();
      this.TXT7 = new TextBox();
      this.TXT8 = new TextBox();
      this.TXT9 = new TextBox();
      this.TXT10 = new TextBox();
      this.TXT11 = new TextBox();
      this.TXT12 = new TextBox();
      this.TXT13 = new TextBox();
      this.TXT14 = new TextBox();
      this.TXT15 = new TextBox();
      this.TXT16 = new TextBox();
      this.TXT17 = new TextBox();
      this.TXT18 = new TextBox();
      this.TXT_checksum = new TextBox();
      this.label2 = new Label();
      this.panel1 = new Panel();
      this.DeviceBuadrateSel = new ComboBox();
      this.label3 = new Label();
      this.richTextBox1 = new RichTextBox();
      this.MicroChip_Group.SuspendLayout();
      this.DropFilePanel.SuspendLayout();
      ((ISupportInitialize) this.Loading).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      this.FilePath_L.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
      this.FilePath_L.ForeColor = System.Drawing.Color.Black;
      this.FilePath_L.Location = new System.Drawing.Point(9, 55);
      this.FilePath_L.Margin = new Padding(3, 4, 3, 4);
      this.FilePath_L.Name = "FilePath_L";
      this.FilePath_L.ReadOnly = true;
      this.FilePath_L.Size = new System.Drawing.Size(410, 23);
      this.FilePath_L.TabIndex = 4;
      this.MBLoadfile.ForeColor = System.Drawing.Color.Black;
      this.MBLoadfile.Location = new System.Drawing.Point(11, 15);
      this.MBLoadfile.Margin = new Padding(3, 4, 3, 4);
      this.MBLoadfile.Name = "MBLoadfile";
      this.MBLoadfile.Size = new System.Drawing.Size(87, 29);
      this.MBLoadfile.TabIndex = 3;
      this.MBLoadfile.Text = "Load File";
      this.MBLoadfile.UseVisualStyleBackColor = true;
      this.MBLoadfile.Click += new EventHandler(this.MBLoadfile_Click);
      this.FWFileSize_L.AutoSize = true;
      this.FWFileSize_L.Font = new System.Drawing.Font("Segoe UI Symbol", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.FWFileSize_L.ForeColor = System.Drawing.Color.Black;
      this.FWFileSize_L.Location = new System.Drawing.Point(125, 19);
      this.FWFileSize_L.Name = "FWFileSize_L";
      this.FWFileSize_L.Size = new System.Drawing.Size(73, 21);
      this.FWFileSize_L.TabIndex = 6;
      this.FWFileSize_L.Text = "File Size :";
      this.FWFileSize.AutoSize = true;
      this.FWFileSize.Font = new System.Drawing.Font("Segoe UI Symbol", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.FWFileSize.ForeColor = System.Drawing.Color.Black;
      this.FWFileSize.Location = new System.Drawing.Point(219, 19);
      this.FWFileSize.Name = "FWFileSize";
      this.FWFileSize.Size = new System.Drawing.Size(19, 21);
      this.FWFileSize.TabIndex = 7;
      this.FWFileSize.Text = "0";
      this.MicroChip_Group.Controls.Add(this.DropFilePanel);
      this.MicroChip_Group.Location = new System.Drawing.Point(17, 9);
      this.MicroChip_Group.Margin = new Padding(3, 4, 3, 4);
      this.MicroChip_Group.Name = "MicroChip_Group";
      this.MicroChip_Group.Padding = new Padding(3, 4, 3, 4);
      this.MicroChip_Group.Size = new System.Drawing.Size(433, 215);
      this.MicroChip_Group.TabIndex = 8;
      this.MicroChip_Group.TabStop = false;
      this.MicroChip_Group.Text = "Firmware Update";
      this.DropFilePanel.AllowDrop = true;
      this.DropFilePanel.Controls.Add(this.Loading);
      this.DropFilePanel.Controls.Add(this.FWFileSize_L);
      this.DropFilePanel.Controls.Add(this.SwitchMode);
      this.DropFilePanel.Controls.Add(this.FWFileSize);
      this.DropFilePanel.Controls.Add(this.ProgressNum);
      this.DropFilePanel.Controls.Add(this.FilePath_L);
      this.DropFilePanel.Controls.Add(this.Abort);
      this.DropFilePanel.Controls.Add(this.MBLoadfile);
      this.DropFilePanel.Controls.Add(this.Start);
      this.DropFilePanel.Location = new System.Drawing.Point(2, 20);
      this.DropFilePanel.Margin = new Padding(3, 4, 3, 4);
      this.DropFilePanel.Name = "DropFilePanel";
      this.DropFilePanel.Size = new System.Drawing.Size(428, 191);
      this.DropFilePanel.TabIndex = 18;
      this.DropFilePanel.DragDrop += new DragEventHandler(this.DropFilePanel_DragDrop);
      this.DropFilePanel.DragEnter += new DragEventHandler(this.DropFilePanel_DragEnter);
      this.Loading.Image = Properties.Resources.load;
      this.Loading.Location = new System.Drawing.Point(181, 101);
      this.Loading.Margin = new Padding(3, 4, 3, 4);
      this.Loading.Name = "Loading";
      this.Loading.Size = new System.Drawing.Size(37, 40);
      this.Loading.TabIndex = 17;
      this.Loading.TabStop = false;
      this.Loading.Visible = false;
      this.SwitchMode.AutoSize = true;
      this.SwitchMode.Location = new System.Drawing.Point(13, 160);
      this.SwitchMode.Margin = new Padding(3, 4, 3, 4);
      this.SwitchMode.Name = "SwitchMode";
      this.SwitchMode.Size = new System.Drawing.Size(92, 19);
      this.SwitchMode.TabIndex = 14;
      this.SwitchMode.Text = "SwitchMode";
      this.SwitchMode.UseVisualStyleBackColor = true;
      this.SwitchMode.Visible = false;
      this.SwitchMode.CheckedChanged += new EventHandler(this.SwitchMode_CheckedChanged);
      this.ProgressNum.AutoSize = true;
      this.ProgressNum.ForeColor = System.Drawing.Color.Red;
      this.ProgressNum.Location = new System.Drawing.Point(191, 145);
      this.ProgressNum.Name = "ProgressNum";
      this.ProgressNum.Size = new System.Drawing.Size(0, 15);
      this.ProgressNum.TabIndex = 16;
      this.Abort.Location = new System.Drawing.Point(332, 90);
      this.Abort.Margin = new Padding(3, 4, 3, 4);
      this.Abort.Name = "Abort";
      this.Abort.Size = new System.Drawing.Size(87, 29);
      this.Abort.TabIndex = 9;
      this.Abort.Text = "Abort";
      this.Abort.UseVisualStyleBackColor = true;
      this.Abort.Click += new EventHandler(this.Abort_Click);
      this.Start.Location = new System.Drawing.Point(9, 90);
      this.Start.Margin = new Padding(3, 4, 3, 4);
      this.Start.Name = "Start";
      this.Start.Size = new System.Drawing.Size(87, 29);
      this.Start.TabIndex = 8;
      this.Start.Text = "Start";
      this.Start.UseVisualStyleBackColor = true;
      this.Start.Click += new EventHandler(this.Start_Click);
      this.StatusInfo.AutoSize = true;
      this.StatusInfo.Font = new System.Drawing.Font("Segoe UI Symbol", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.StatusInfo.ForeColor = System.Drawing.Color.Black;
      this.StatusInfo.Location = new System.Drawing.Point(99, 232);
      this.StatusInfo.Name = "StatusInfo";
      this.StatusInfo.Size = new System.Drawing.Size(0, 21);
      this.StatusInfo.TabIndex = 13;
      this.Status.AutoSize = true;
      this.Status.Font = new System.Drawing.Font("Segoe UI Symbol", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.Status.ForeColor = System.Drawing.Color.Black;
      this.Status.Location = new System.Drawing.Point(26, 230);
      this.Status.Name = "Status";
      this.Status.Size = new System.Drawing.Size(60, 21);
      this.Status.TabIndex = 12;
      this.Status.Text = "Status :";
      this.TXT_Lenght.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT_Lenght.Location = new System.Drawing.Point(82, 16);
      this.TXT_Lenght.Margin = new Padding(3, 4, 3, 4);
      this.TXT_Lenght.Name = "TXT_Lenght";
      this.TXT_Lenght.ReadOnly = true;
      this.TXT_Lenght.Size = new System.Drawing.Size(44, 27);
      this.TXT_Lenght.TabIndex = 0;
      this.label1.AutoSize = true;
      this.label1.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Location = new System.Drawing.Point(14, 16);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(57, 19);
      this.label1.TabIndex = 1;
      this.label1.Text = "Length:";
      this.TXT1.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT1.Location = new System.Drawing.Point(82, 62);
      this.TXT1.Margin = new Padding(3, 4, 3, 4);
      this.TXT1.MaxLength = 2;
      this.TXT1.Name = "TXT1";
      this.TXT1.Size = new System.Drawing.Size(44, 27);
      this.TXT1.TabIndex = 2;
      this.TXT1.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT1.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT2.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT2.Location = new System.Drawing.Point(133, 62);
      this.TXT2.Margin = new Padding(3, 4, 3, 4);
      this.TXT2.MaxLength = 2;
      this.TXT2.Name = "TXT2";
      this.TXT2.Size = new System.Drawing.Size(44, 27);
      this.TXT2.TabIndex = 3;
      this.TXT2.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT2.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT3.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT3.Location = new System.Drawing.Point(184, 62);
      this.TXT3.Margin = new Padding(3, 4, 3, 4);
      this.TXT3.MaxLength = 2;
      this.TXT3.Name = "TXT3";
      this.TXT3.Size = new System.Drawing.Size(44, 27);
      this.TXT3.TabIndex = 4;
      this.TXT3.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT3.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT4.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT4.Location = new System.Drawing.Point(236, 62);
      this.TXT4.Margin = new Padding(3, 4, 3, 4);
      this.TXT4.MaxLength = 2;
      this.TXT4.Name = "TXT4";
      this.TXT4.Size = new System.Drawing.Size(44, 27);
      this.TXT4.TabIndex = 5;
      this.TXT4.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT4.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT5.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT5.Location = new System.Drawing.Point(287, 62);
      this.TXT5.Margin = new Padding(3, 4, 3, 4);
      this.TXT5.MaxLength = 2;
      this.TXT5.Name = "TXT5";
      this.TXT5.Size = new System.Drawing.Size(44, 27);
      this.TXT5.TabIndex = 6;
      this.TXT5.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT5.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT6.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT6.Location = new System.Drawing.Point(338, 62);
      this.TXT6.Margin = new Padding(3, 4, 3, 4);
      this.TXT6.MaxLength = 2;
      this.TXT6.Name = "TXT6";
      this.TXT6.Size = new System.Drawing.Size(44, 27);
      this.TXT6.TabIndex = 7;
      this.TXT6.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT6.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT7.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT7.Location = new System.Drawing.Point(82, 98);
      this.TXT7.Margin = new Padding(3, 4, 3, 4);
      this.TXT7.MaxLength = 2;
      this.TXT7.Name = "TXT7";
      this.TXT7.Size = new System.Drawing.Size(44, 27);
      this.TXT7.TabIndex = 8;
      this.TXT7.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT7.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT8.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT8.Location = new System.Drawing.Point(133, 98);
      this.TXT8.Margin = new Padding(3, 4, 3, 4);
      this.TXT8.MaxLength = 2;
      this.TXT8.Name = "TXT8";
      this.TXT8.Size = new System.Drawing.Size(44, 27);
      this.TXT8.TabIndex = 9;
      this.TXT8.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT8.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT9.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT9.Location = new System.Drawing.Point(184, 98);
      this.TXT9.Margin = new Padding(3, 4, 3, 4);
      this.TXT9.MaxLength = 2;
      this.TXT9.Name = "TXT9";
      this.TXT9.Size = new System.Drawing.Size(44, 27);
      this.TXT9.TabIndex = 10;
      this.TXT9.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT9.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT10.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT10.Location = new System.Drawing.Point(236, 98);
      this.TXT10.Margin = new Padding(3, 4, 3, 4);
      this.TXT10.MaxLength = 2;
      this.TXT10.Name = "TXT10";
      this.TXT10.Size = new System.Drawing.Size(44, 27);
      this.TXT10.TabIndex = 11;
      this.TXT10.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT10.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT11.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT11.Location = new System.Drawing.Point(287, 98);
      this.TXT11.Margin = new Padding(3, 4, 3, 4);
      this.TXT11.MaxLength = 2;
      this.TXT11.Name = "TXT11";
      this.TXT11.Size = new System.Drawing.Size(44, 27);
      this.TXT11.TabIndex = 12;
      this.TXT11.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT11.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT12.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT12.Location = new System.Drawing.Point(338, 98);
      this.TXT12.Margin = new Padding(3, 4, 3, 4);
      this.TXT12.MaxLength = 2;
      this.TXT12.Name = "TXT12";
      this.TXT12.Size = new System.Drawing.Size(44, 27);
      this.TXT12.TabIndex = 13;
      this.TXT12.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT12.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT13.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT13.Location = new System.Drawing.Point(82, 132);
      this.TXT13.Margin = new Padding(3, 4, 3, 4);
      this.TXT13.MaxLength = 2;
      this.TXT13.Name = "TXT13";
      this.TXT13.Size = new System.Drawing.Size(44, 27);
      this.TXT13.TabIndex = 14;
      this.TXT13.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT13.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT14.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT14.Location = new System.Drawing.Point(133, 132);
      this.TXT14.Margin = new Padding(3, 4, 3, 4);
      this.TXT14.MaxLength = 2;
      this.TXT14.Name = "TXT14";
      this.TXT14.Size = new System.Drawing.Size(44, 27);
      this.TXT14.TabIndex = 15;
      this.TXT14.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT14.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT15.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT15.Location = new System.Drawing.Point(184, 132);
      this.TXT15.Margin = new Padding(3, 4, 3, 4);
      this.TXT15.MaxLength = 2;
      this.TXT15.Name = "TXT15";
      this.TXT15.Size = new System.Drawing.Size(44, 27);
      this.TXT15.TabIndex = 16;
      this.TXT15.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT15.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT16.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT16.Location = new System.Drawing.Point(236, 132);
      this.TXT16.Margin = new Padding(3, 4, 3, 4);
      this.TXT16.MaxLength = 2;
      this.TXT16.Name = "TXT16";
      this.TXT16.Size = new System.Drawing.Size(44, 27);
      this.TXT16.TabIndex = 17;
      this.TXT16.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT16.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT17.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT17.Location = new System.Drawing.Point(287, 132);
      this.TXT17.Margin = new Padding(3, 4, 3, 4);
      this.TXT17.MaxLength = 2;
      this.TXT17.Name = "TXT17";
      this.TXT17.Size = new System.Drawing.Size(44, 27);
      this.TXT17.TabIndex = 18;
      this.TXT17.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT17.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT18.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT18.Location = new System.Drawing.Point(338, 132);
      this.TXT18.Margin = new Padding(3, 4, 3, 4);
      this.TXT18.MaxLength = 2;
      this.TXT18.Name = "TXT18";
      this.TXT18.Size = new System.Drawing.Size(44, 27);
      this.TXT18.TabIndex = 19;
      this.TXT18.KeyPress += new KeyPressEventHandler(this.HexNumKeyPress);
      this.TXT18.KeyUp += new KeyEventHandler(this.TXT_KeyUp);
      this.TXT_checksum.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.TXT_checksum.Location = new System.Drawing.Point(294, 15);
      this.TXT_checksum.Margin = new Padding(3, 4, 3, 4);
      this.TXT_checksum.Name = "TXT_checksum";
      this.TXT_checksum.ReadOnly = true;
      this.TXT_checksum.Size = new System.Drawing.Size(44, 27);
      this.TXT_checksum.TabIndex = 20;
      this.label2.AutoSize = true;
      this.label2.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(197, 16);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(79, 19);
      this.label2.TabIndex = 21;
      this.label2.Text = "CheckSum:";
      this.panel1.BackColor = System.Drawing.Color.DimGray;
      this.panel1.Controls.Add(this.label2);
      this.panel1.Controls.Add(this.TXT_checksum);
      this.panel1.Controls.Add(this.TXT18);
      this.panel1.Controls.Add(this.TXT17);
      this.panel1.Controls.Add(this.TXT16);
      this.panel1.Controls.Add(this.TXT15);
      this.panel1.Controls.Add(this.TXT14);
      this.panel1.Controls.Add(this.TXT13);
      this.panel1.Controls.Add(this.TXT12);
      this.panel1.Controls.Add(this.TXT11);
      this.panel1.Controls.Add(this.TXT10);
      this.panel1.Controls.Add(this.TXT9);
      this.panel1.Controls.Add(this.TXT8);
      this.panel1.Controls.Add(this.TXT7);
      this.panel1.Controls.Add(this.TXT6);
      this.panel1.Controls.Add(this.TXT5);
      this.panel1.Controls.Add(this.TXT4);
      this.panel1.Controls.Add(this.TXT3);
      this.panel1.Controls.Add(this.TXT2);
      this.panel1.Controls.Add(this.TXT1);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.TXT_Lenght);
      this.panel1.Location = new System.Drawing.Point(514, 84);
      this.panel1.Margin = new Padding(3, 4, 3, 4);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(437, 184);
      this.panel1.TabIndex = 15;
      this.DeviceBuadrateSel.FormattingEnabled = true;
      this.DeviceBuadrateSel.Items.AddRange(new object[]
      {
        "9600",
        "19200",
        "38400",
        "115200"
      });
      this.DeviceBuadrateSel.Location = new System.Drawing.Point(720, 51);
      this.DeviceBuadrateSel.Margin = new Padding(3, 4, 3, 4);
      this.DeviceBuadrateSel.Name = "DeviceBuadrateSel";
      this.DeviceBuadrateSel.Size = new System.Drawing.Size(192, 23);
      this.DeviceBuadrateSel.TabIndex = 17;
      this.label3.AutoSize = true;
      this.label3.Font = new System.Drawing.Font("新細明體", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 136);
      this.label3.ForeColor = System.Drawing.Color.Black;
      this.label3.Location = new System.Drawing.Point(574, 54);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(120, 16);
      this.label3.TabIndex = 16;
      this.label3.Text = "Decive Buadrate :";
      this.richTextBox1.Font = new System.Drawing.Font("Calibri", 12f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.richTextBox1.Location = new System.Drawing.Point(20, 268);
      this.richTextBox1.Margin = new Padding(3, 4, 3, 4);
      this.richTextBox1.Name = "richTextBox1";
      this.richTextBox1.ReadOnly = true;
      this.richTextBox1.Size = new System.Drawing.Size(430, 229);
      this.richTextBox1.TabIndex = 18;
      this.richTextBox1.Text = "";
      this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(475, 268);
      this.Controls.Add(this.richTextBox1);
      this.Controls.Add(this.DeviceBuadrateSel);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.StatusInfo);
      this.Controls.Add(this.Status);
      this.Controls.Add(this.MicroChip_Group);
      this.Font = new System.Drawing.Font("Segoe UI Symbol", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte) 0);
      this.FormBorderStyle = FormBorderStyle.FixedSingle;
      this.Margin = new Padding(3, 4, 3, 4);
      this.MaximizeBox = false;
      this.Name = nameof (Chip87J60);
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "MCU";
      this.Load += new EventHandler(this.Chip87J60_Load);
      this.MicroChip_Group.ResumeLayout(false);
      this.DropFilePanel.ResumeLayout(false);
      this.DropFilePanel.PerformLayout();
      ((ISupportInitialize) this.Loading).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
