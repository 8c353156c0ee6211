/*
 * Main window of a serial firmware-update tool: on load it fills the port list and shows
 * step-by-step instructions, and each button hands the one shared serialPort1 to a modal updater
 * dialog from FirmwareUpdateLib. The handlers follow one order: check and set the port name while
 * the port is closed, build the dialog with a baud rate and title, block in ShowDialog, close the
 * port if the dialog left it open, then dispose the dialog.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FirmwareUpdateLib;
using System.IO.Ports;
namespace FirmwareUpdateDemo
{
    public partial class Demo : Form
    {
        public Demo()
        {
            InitializeComponent();
        }

        private void DemoBn1_Click(object sender, EventArgs e)
        {
            //creat a Chip87J60 object,pass in some parameters
            string strTitle = "Firmware Update";

            // SerialPort rejects a name change while the port is open, so the name is set before
            // the dialog gets the port. It also rejects an empty name, so an empty box is reported.
            if (String.IsNullOrEmpty(ComSel.Text))
            {
                MessageBox.Show("Select correct COM port of device.");
                return;
            }
            serialPort1.PortName = ComSel.Text;

            Chip87J60 fu = new Chip87J60(serialPort1,
                                        115200,
                                        null,
                                        strTitle,
                                        false
                                       );

            // ShowDialog blocks until the updater closes; a form shown this way is not disposed
            // when it closes, so the explicit Dispose below releases it.
            fu.ShowDialog();

            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            // Later dialogs start with a 500 ms write timeout instead of the 2000 ms set in the
            // designer.
            serialPort1.WriteTimeout = 500;

            // release the FirmwareUpdateLib.Chip87J60 object
            fu.Dispose();
        }

        private void Demo_Load(object sender, EventArgs e)
        {
            // The list is filled only once, here at load, from the port names present at that
            // moment.
            ComSel.Items.AddRange(SerialPort.GetPortNames());

            if (ComSel.Items.Count > 0)
            {
                // Setting index 0 raises SelectedIndexChanged, so PortName is assigned before any
                // button is clicked.
                ComSel.SelectedIndex = 0;
            }
            else
            {
                ComSel.SelectedIndex = -1;
            }

            string strTip = "Step 1.Select correct COM port of device.\r\n";
            strTip = strTip + "Step2.Click MCU button to into firmware update interface.\r\n";
            strTip = strTip + "---------------------------------------------------------------------------------------------\r\n";
            strTip = strTip + "3.Load firmware.\r\n";
            strTip = strTip + "Click start button.System will ask power cycle device then click OK to start update processing.\r\n";
            richTextBox1.Text = strTip;
        }

        private void ComSel_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SerialPort throws if renamed while open, so this only works because each button
            // handler closes the port after its dialog returns.
            serialPort1.PortName = ComSel.Text;
        }

        private void W78E365_Click(object sender, EventArgs e)
        {
            //creat a Chip87J60 object for the front panel MCU,pass in some parameters
            byte[] arrCmd = { 0x0a, 0x4d, 0x41, 0x52, 0x44, 0x43, 0x48, 0xFF, 0x56, 0x0E };

            string strTitle = "Front Panel";

            // The 9600 baud, the command bytes and the true flag go straight to Chip87J60; nothing
            // in this form reads them.
            Chip87J60 fu = new Chip87J60(serialPort1,
                                    9600,
                                    arrCmd,
                                    strTitle,
                                    true
                                    );

            fu.ShowDialog();

            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            // release the FirmwareUpdateLib.Chip87J60 object
            fu.Dispose();
        }

        private void DemoKVM_Click(object sender, EventArgs e)
        {
            //creat a KVM_AX6800 object,pass in some parameters
            string strTitle = "KVM Firmware Update";

            if (String.IsNullOrEmpty(ComSel.Text))
            {
                MessageBox.Show("Select correct COM port of device.");
                return;
            }
            serialPort1.PortName = ComSel.Text;

            // KVM_AX6800 takes only the port, baud rate and title, with no command bytes or flag.
            KVM_AX6800 fu = new KVM_AX6800(serialPort1,
                                        115200,
                                        strTitle);

            fu.ShowDialog();

            if (serialPort1.IsOpen)
            {
                serialPort1.Close();
            }

            serialPort1.WriteTimeout = 500;

            // release the FirmwareUpdateLib.KVM_AX6800 object
            fu.Dispose();
        }
    }
}
