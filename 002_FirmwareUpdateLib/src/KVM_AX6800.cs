/*
 * A WinForms dialog for picking boot loader, runtime code and hardware-config files and starting a
 * flash over a serial port. The browse handlers only record paths in read-only text boxes and warn
 * on odd sizes. The Burn handler reads every checked file into the public buffers, sets the
 * matching flags, sets the port's timeouts and parity, and starts a worker thread that is given
 * this form. The four Set* methods let that thread update the progress bar, status text and Burn
 * button through the UI thread.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.IO;
using ConnectorTool;

namespace FirmwareUpdateLib
{
    public partial class KVM_AX6800 : Form
    {
        /// <summary>
        /// The connector wraps the SerialPort passed to the constructor; the burn handler sets its
        /// timeouts and parity just before the worker starts.
        /// </summary>
        public SerialConnector m_Port;
        public Int32 DeviceBuadrate;
        /// <summary>
        /// The Data/Flag/Length triples are rewritten on every Burn click and are the state the
        /// worker reaches through its reference to this form. A Flag is true only when that item
        /// was checked and its file loaded.
        /// </summary>
        public Byte[] HWConfigData;
        public bool HWConfigFlag;
        public Int32 HWConfigLength;
        public Byte[] BootData;
        public bool BootFlag;
        public Int32 BootLength;
        public Byte[] AppData;
        public bool AppFlag;
        public Int32 AppLength;

        /// <summary>
        /// Each delegate matches one Set* method, so that method can queue a call to itself on the
        /// UI thread.
        /// </summary>
        public delegate void SetProgressBarMax(int Max);
        public delegate void SetProgressBarValue(int Value);
        public delegate void SetText(String text);
        public delegate void SetButtonEnable(Boolean Enable);

        public KVM_AX6800(SerialPort port, Int32 Buadrate, String FirmwareTitle)
        {
            InitializeComponent();
            m_Port = new SerialConnector();
            m_Port.SetSerialItem(port);
            // The baud rate is only stored here; this constructor does not apply it to the port.
            DeviceBuadrate = Buadrate;
            this.Text = FirmwareTitle;
        }
        public void SetProgressBarMaxNum(int Max)
        {
            // When called from the worker, the call is posted with BeginInvoke, returns without
            // waiting, and runs again on the UI thread, where it takes the else branch.
            if (this.FW_ProgressBar.InvokeRequired)
            {

                SetProgressBarMax d = new SetProgressBarMax(SetProgressBarMaxNum);
                this.BeginInvoke(d, new object[] { Max });
            }
            else
            {
                this.FW_ProgressBar.Maximum = Max;
            }
        }
        public void SetBarValue(int Value)
        {
            if (this.FW_ProgressBar.InvokeRequired)
            {

                SetProgressBarValue d = new SetProgressBarValue(SetBarValue);
                this.BeginInvoke(d, new object[] { Value });
            }
            else
            {
                this.FW_ProgressBar.Value = Value;
            }
        }
        /// <summary>
        /// Same marshalling pattern as the progress-bar setters, so the worker can report status
        /// text without touching the label from its own thread.
        /// </summary>
        public void SetStatusInfo(String text)
        {
            if (this.StatusInfo.InvokeRequired)
            {
                SetText d = new SetText(SetStatusInfo);
                this.BeginInvoke(d, new object[] { text });
            }
            else
            {
                this.StatusInfo.Text = text;
            }
        }
        public void SetBurntBn(Boolean Enable)
        {
            if (this.BN_Burn.InvokeRequired)
            {
                SetButtonEnable d = new SetButtonEnable(SetBurntBn);
                this.BeginInvoke(d, new object[] { Enable });
            }
            else
            {
                this.BN_Burn.Enabled = Enable;
            }
        }

        /// <summary>
        /// Picking a file only records its path; the file is parsed later, when Burn is clicked.
        /// </summary>
        private void BN_HWConfig_Click(object sender, EventArgs e)
        {
            OpenFWFile.Filter = "TEXT (*.txt)|*.txt|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;
            DialogResult rv = OpenFWFile.ShowDialog();
            if (rv == DialogResult.OK)
            {
                using (FileStream fs_open = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    Path_HWConfig.Text = OpenFWFile.FileName;

                    // Files over 1000 bytes only trigger a warning; the path is still kept.
                    if (fs_open.Length > 1000)
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }

                    fs_open.Close();
                }
            }
        }

         private bool LOAD_HWConfig_DATA()
         {
             // The buffer is fixed at 1000 bytes, matching the size warning in BN_HWConfig_Click;
             // a file with more tokens throws IndexOutOfRange and is reported as "Error Data!".
             // Any such error returns false, so nothing is burned.
             HWConfigData = new Byte[1000];
             String FilePath = Path_HWConfig.Text;
             try
             {
                 using (StreamReader sr = new StreamReader(FilePath))
                 {
                     Int32 Index = 0;
                     String Line;
                     while ((Line = sr.ReadLine()) != null)
                     {
                         // Split() with no arguments splits on whitespace. Each token is read as
                         // hex and cast to a byte, keeping only the low 8 bits: the line "0A FF"
                         // stores 0x0A and 0xFF and advances Index by 2, and "1FF" would store
                         // 0xFF.
                         String[] Split = Line.Split();
                         foreach (string s in Split)
                         {
                             HWConfigData[Index] = (Byte)Convert.ToInt32(s, 16);
                             Index++;
                         }
                     }
                     // Index counts the tokens parsed, which can be far fewer than the 1000-byte
                     // buffer.
                     HWConfigLength = Index;

                     sr.Close();
                 }
             }
             catch
             {
                 SetStatusInfo("Error Data!");
                 return false;
             }
             return true;
         }

        private void BN_Burn_Click(object sender, EventArgs e)
        {

            // Items are checked in the order HW config, boot loader, runtime code. A missing path
            // returns before the port is touched, although flags for items already processed in
            // this click stay set.
            if (CB_HWConfig.Checked)
            {
                if (String.IsNullOrEmpty(Path_HWConfig.Text))
                {
                    SetStatusInfo("Load HW config file first.");
                    return;
                }
                else
                {
                    if (!LOAD_HWConfig_DATA())
                    {
                        return;
                    }
                    HWConfigFlag = true;
                }

            }
            else
            {
                HWConfigFlag = false;
            }

            if (CB_BootLoader.Checked)
            {
                if (String.IsNullOrEmpty(Path_Boot.Text))
                {
                    SetStatusInfo("Load Boot loader file first.");
                    return;
                }
                else
                {
                    // The whole boot file is read into BootData as raw bytes, and BootLength is
                    // the file length cast to Int32.
                    using (FileStream fsRead = new FileStream(Path_Boot.Text, FileMode.Open, FileAccess.Read))
                    {
                        BootLength = (Int32)fsRead.Length;
                        if (BootData != null)
                        {
                            BootData = null;
                        }
                        BinaryReader br = new BinaryReader(fsRead);
                        BootData = new Byte[BootLength];
                        BootData = br.ReadBytes(BootLength);
                        fsRead.Close();
                    }

                    BootFlag = true;
                }
            }
            else
            {
                BootFlag = false;
            }


            if (CB_AppCode.Checked)
            {
                if (String.IsNullOrEmpty(Path_AppCode.Text))
                {
                    SetStatusInfo("Load KVM firmware file first.");
                    return;
                }
                else
                {
                    // Same raw read as the boot loader, with no size check.
                    using (FileStream fsRead = new FileStream(Path_AppCode.Text, FileMode.Open, FileAccess.Read))
                    {
                        AppLength = (Int32)fsRead.Length;
                        if (AppData != null)
                        {
                            AppData = null;
                        }
                        BinaryReader br = new BinaryReader(fsRead);
                        AppData = new Byte[AppLength];
                        AppData = br.ReadBytes(AppLength);
                        fsRead.Close();
                    }
                    AppFlag = true;
                }
            }
            else
            {
                AppFlag = false;
            }

            // All three flags were assigned above in this click, so this test reflects only the
            // current checkbox state.
            if ((!HWConfigFlag) && (!BootFlag) && (!AppFlag))
            {
                SetStatusInfo("Select item that you want to update!");
                return;
            }


            // Disabling Burn before the thread starts stops a second click from starting another
            // run while the button stays disabled.
            SetBurntBn(false);
            StatusInfo.Text = "";

            // The timeouts are in milliseconds: 5 s for writes and 2 s for reads. The port is set
            // to even parity for the transfer.
            m_Port.WriteTimeout = 5000;
            m_Port.ReadTimeout = 2000;
            m_Port.Parity = Parity.Even;

            FirmwareFunction_KVMAX6800 BurnDART1 = new FirmwareFunction_KVMAX6800();
            // The worker gets the whole form, and with it the buffers, flags, port and Set*
            // methods.
            BurnDART1.p = this;
            // The transfer runs on its own thread, so the UI stays responsive, and progress comes
            // back through the marshalling setters.
            Thread th1 = new Thread(BurnDART1.Excute_AX6800);
            th1.Start();

        }

        private void BN_Boot_Click(object sender, EventArgs e)
        {
            OpenFWFile.Filter = "BIN (*.bin)|*.bin|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;
            DialogResult rv = OpenFWFile.ShowDialog();
            if (rv == DialogResult.OK)
            {
                using (FileStream fs_open = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    Path_Boot.Text = OpenFWFile.FileName;

                    // 0x3000 is 12288 bytes. A larger boot file only triggers a warning, and the
                    // path is kept.
                    if (fs_open.Length > (0x3000))
                    {
                        MessageBox.Show("You may choose the wrong file!");
                    }

                    fs_open.Close();
                }
            }
        }

        private void BN_App_Click(object sender, EventArgs e)
        {
            // The runtime-code browse works like the boot one but has no size warning.
            OpenFWFile.Filter = "BIN (*.bin)|*.bin|All Files (*.*)|*.*";
            OpenFWFile.CheckFileExists = true;
            OpenFWFile.CheckPathExists = false;
            DialogResult rv = OpenFWFile.ShowDialog();
            if (rv == DialogResult.OK)
            {
                using (FileStream fs_open = new FileStream(OpenFWFile.FileName, FileMode.Open, FileAccess.Read))
                {
                    Path_AppCode.Text = OpenFWFile.FileName;
                    fs_open.Close();
                }
            }
        }



    }
}
