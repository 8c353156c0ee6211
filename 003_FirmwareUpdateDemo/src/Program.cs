/*
 * Starts the Windows Forms message loop with the Demo main window.
 */
using System;
using System.Windows.Forms;

namespace FirmwareUpdateDemo
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Demo());
        }
    }
}
