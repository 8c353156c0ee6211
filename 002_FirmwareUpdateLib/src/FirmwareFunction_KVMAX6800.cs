/*
 * Programs a device over a serial port in up to three regions, each enabled by its own flag: a
 * hardware-config area, a boot area and an application area, in that order. Excute_AX6800 opens
 * the port and runs the AX6800_Connect handshake. For each enabled region it then calls the
 * matching erase method and streams that region's data through AX6800_WriteFlash as 259-byte
 * frames. Every step is a send followed by a read of a fixed reply byte or byte count, so the
 * device must answer each command before the next one is sent. All methods share the port and data
 * reached through the field p, and the first failure closes the port, sets a status text and ends
 * the run.
 */
using System;
using System.Windows.Forms;
using ConnectorTool;

namespace FirmwareUpdateLib
{
    class FirmwareFunction_KVMAX6800
    {
        /// <summary>
        /// Must be assigned before any method is called, because every method reads the port,
        /// flags, data and status calls through it without a null check.
        /// </summary>
        public KVM_AX6800 p;

        /// <summary>
        /// Any failing step closes the port, sets a status message, calls SetBurntBn(true) and
        /// returns, so later regions are skipped. The success path also ends with SetBurntBn(true)
        /// and ClosePort.
        /// </summary>
        public void Excute_AX6800()
        {
            int l;
            // Frame buffer reused by all three regions: byte 0 is the command, bytes 1 and 2 are
            // the low and high address bytes, and bytes 3 to 258 hold 256 data bytes.
            byte[] rec_buf = new byte[259];

            p.m_Port.OpenPort(p.DeviceBuadrate);
            if (!p.m_Port.IsOpen())
            {
                p.SetBurntBn(true);
                p.m_Port.ClosePort();
                p.SetStatusInfo("Fail to open COM port!");
                return;
            }
            if (!AX6800_Connect())
            {
                p.m_Port.ClosePort();
                p.SetStatusInfo("Fail to connect device");
                p.SetBurntBn(true);
                return;
            }

            int i;
            // Each region runs only when its flag is set, and the enabled regions always run in
            // the order HW config, boot, app over the same connection.
            if (p.HWConfigFlag)
            {
                p.SetBarValue(0);
                if (!AX6800_Erase_HWConfig())
                {
                    p.m_Port.ClosePort();
                    p.SetStatusInfo("Fail to erase HW config flash");
                    p.SetBurntBn(true);
                    return;
                }
                p.SetStatusInfo("HW config erase done.");

                i = 0;
                l = p.HWConfigLength;

                // HW config frames use command 0x59 and are acknowledged with 0xA6. Boot and app
                // frames use 0x19 with ack 0xE6.
                byte cmd = 0x59;
                byte addr_hi = 0, addr_lo = 0;

                while (l > 0)
                {
                    // Refilled with 0xFF before each frame, so a short final chunk is padded with
                    // 0xFF rather than with bytes left over from the previous chunk.
                    for (int j = 0; j < rec_buf.Length; j++)
                    {
                        rec_buf[j] = 0xff;
                    }

                    rec_buf[0] = cmd;
                    rec_buf[1] = addr_lo;
                    rec_buf[2] = addr_hi;

                    // Takes a full 256 bytes while more than 256 remain, otherwise copies the
                    // remainder and ends the loop. For 600 bytes: 256 (l=344), 256 (l=88), then 88
                    // bytes plus 168 bytes of 0xFF padding. A remaining length of exactly 256 goes
                    // to the else branch and still sends 256 bytes.
                    if (l - 256 > 0)
                    {
                        Array.Copy(p.HWConfigData, i, rec_buf, 3, 256);
                        l -= 256;
                        i += 256;

                    }
                    else
                    {
                        Array.Copy(p.HWConfigData, i, rec_buf, 3, l);
                        l = 0;

                    }

                    if (!AX6800_WriteFlash(rec_buf, 0xA6))
                    {
                        p.m_Port.ClosePort();
                        p.SetStatusInfo("Fail to write HW config flash");
                        p.SetBurntBn(true);
                        return;
                    }

                    // Each 256-byte frame advances the low address byte by 32. After 224 (0xFF -
                    // 31) it wraps to 0 and the high byte is incremented, so eight frames share
                    // one high byte: lo 0, 32, ..., 224, then hi+1 with lo 0.
                    if (addr_lo == (byte)(0xff - 31))
                    {
                        addr_lo = 0;
                        addr_hi++;
                    }
                    else
                    {
                        addr_lo += 32;
                    }

                }
            }


            if (p.BootFlag)
            {
                p.SetBarValue(0);

                if (!AX6800_Erase_Boot())
                {
                    p.m_Port.ClosePort();
                    p.SetStatusInfo("Fail to erase boot flash");
                    p.SetBurntBn(true);
                    return;
                }

                p.SetStatusInfo("Boot loader erase done.");

                i = 0;
                l = p.BootLength;

                // Boot data is written from address 0, below the application data, which starts at
                // high byte 6.
                byte cmd = 0x19;
                byte addr_hi = 0, addr_lo = 0;

                while (l > 0)
                {
                    for (int j = 0; j < rec_buf.Length; j++)
                    {
                        rec_buf[j] = 0xff;
                    }

                    rec_buf[0] = cmd;
                    rec_buf[1] = addr_lo;
                    rec_buf[2] = addr_hi;

                    if (l - 256 > 0)
                    {
                        Array.Copy(p.BootData, i, rec_buf, 3, 256);
                        l -= 256;
                        i += 256;
                    }
                    else
                    {
                        Array.Copy(p.BootData, i, rec_buf, 3, l);
                        l = 0;
                    }

                    if (!AX6800_WriteFlash(rec_buf, 0xE6))
                    {
                        p.m_Port.ClosePort();
                        p.SetStatusInfo("Fail to write boot loader flash");
                        p.SetBurntBn(true);
                        return;
                    }

                    if (addr_lo == (byte)(0xff - 31))
                    {
                        addr_lo = 0;
                        addr_hi++;
                    }
                    else
                    {
                        addr_lo += 32;
                    }
                }
            }

            if (p.AppFlag)
            {
                p.SetBarValue(0);
                p.SetStatusInfo("Erase app flash.");

                if (!AX6800_Erase_App())
                {
                    p.m_Port.ClosePort();
                    p.SetStatusInfo("Fail to erase app flash");
                    p.SetBurntBn(true);
                    return;
                }

                p.SetStatusInfo("Programming the app flash.");

                i = 0;
                l = p.AppLength;

                byte cmd = 0x19;
                // Starts at high byte 6, which matches the first block erased by AX6800_Erase_App
                // (i = 3, so 3 * 2 = 6).
                byte addr_hi = 6, addr_lo = 0;

                // Progress maximum is the number of whole 256-byte chunks. For AppLength 1000 it
                // is 3, the frames carry 256, 256, 256 and 232 bytes, and the bar reads 1, 2, 3
                // and 3 because i is not advanced for the final chunk.
                p.SetProgressBarMaxNum(l / 256);

                while (l > 0)
                {
                    for (int j = 0; j < rec_buf.Length; j++)
                    {
                        rec_buf[j] = 0xff;
                    }

                    rec_buf[0] = cmd;
                    rec_buf[1] = addr_lo;
                    rec_buf[2] = addr_hi;

                    if (l - 256 > 0)
                    {
                        Array.Copy(p.AppData, i, rec_buf, 3, 256);
                        l -= 256;
                        i += 256;
                    }
                    else
                    {
                        Array.Copy(p.AppData, i, rec_buf, 3, l);
                        l = 0;
                    }

                    if (!AX6800_WriteFlash(rec_buf, 0xE6))
                    {
                        p.m_Port.ClosePort();
                        p.SetStatusInfo("Fail to program app flash");
                        p.SetBurntBn(true);
                        return;
                    }
                    p.SetBarValue(i / 256);

                    if (addr_lo == (byte)(0xff - 31))
                    {
                        addr_lo = 0;
                        addr_hi += 1;
                    }
                    else
                        addr_lo += 32;
                }
            }


            // Reached only when every enabled region was erased and written. With all flags false
            // it runs straight after the handshake.
            System.Media.SystemSounds.Beep.Play();
            p.SetStatusInfo("Complete !");
            p.SetBurntBn(true);
            p.m_Port.ClosePort();

        }
        public bool AX6800_Connect()
        {
            // Filled with 0x55 and sent whole as the sync burst. Afterwards only byte 0 is reused,
            // for the one-byte 0x02 command.
            byte[] rec_buf = new byte[259];
            byte[] tmp_buf = new byte[2];

            for (int i = 0; i < rec_buf.Length; i++)
            {
                rec_buf[i] = 0x55;
            }

            p.m_Port.ClearReadBuf();
            p.m_Port.SendData(rec_buf, 0, rec_buf.Length);

            // Polls up to 10 times at 30 ms, about 300 ms, for the first reply byte. The read
            // below happens whether or not a byte arrived.
            for (int i = 0; i < 10; i++)
            {
                if (p.m_Port.GetReadBufferNum >= 1)
                {
                    break;
                }
                System.Threading.Thread.Sleep(30);
            }


            p.m_Port.ReadData(tmp_buf, 0, 1);

            // The sync burst must be answered with 0xAA and the following 0x02 command with 0x00.
            // Any other byte fails the connection.
            if (tmp_buf[0] != 0xAA)
            {
                return false;
            }

            rec_buf[0] = 0x02;

            p.m_Port.ClearReadBuf();
            p.m_Port.SendData(rec_buf, 0, 1);

            if (p.m_Port.ReadData(tmp_buf, 0, 1) != 1)
            {
                return false;
            }

            if (tmp_buf[0] != 0x00)
            {
                return false;
            }

            return true;
        }

        public bool AX6800_Erase_HWConfig()
        {
            byte[] erase_HW = new byte[3];
            // Write command 0x58 to address 0x7F 0x00. Its eight 0xE0 bytes are overwritten with
            // the bytes read from that address before the erase, so those bytes are restored once
            // the area is erased.
            byte[] write_HW = new byte[] { 0x58, 0x7f, 0x00, 0xe0, 0xe0, 0xe0, 0xe0, 0xe0, 0xe0, 0xe0, 0xe0 };
            byte[] data_HW = new byte[8];

            erase_HW[0] = 0x48;
            erase_HW[1] = 0x7f;
            erase_HW[2] = 0x00;

            p.m_Port.ClearReadBuf();
            p.m_Port.SendData(erase_HW, 0, 3);

            System.Threading.Thread.Sleep(30);


            // Saves the eight bytes at 0x7F 0x00 after a 30 ms wait, so they can be written back
            // after the erase below.
            if (p.m_Port.ReadData(data_HW, 0, 8) != 8)
            {
                return false;
            }

            for (int i = 0; i < 8; i++)
            {
                write_HW[3 + i] = data_HW[i];
            }

            // The same single-byte 0x02 command used in the handshake, which must again return
            // 0x00.
            erase_HW[0] = 0x02;
            p.m_Port.SendData(erase_HW, 0, 1);

            System.Threading.Thread.Sleep(5);

            if (p.m_Port.ReadData(data_HW, 0, 1) != 1)
            {
                return false;
            }

            if (data_HW[0] != 0x00)
            {
                return false;
            }

            // Erase command 0x5B with a zero address, which the device must answer with 0xA4.
            erase_HW[0] = 0x5B;
            erase_HW[1] = 0;
            erase_HW[2] = 0;
            p.m_Port.SendData(erase_HW, 0, 3);

            System.Threading.Thread.Sleep(5);

            if (p.m_Port.ReadData(data_HW, 0, 1) != 1)
            {
                return false;
            }

            if (data_HW[0] != 0xA4)
            {
                return false;
            }

            // The erase command above zeroed the address, so the 0x7F 0x00 address of the first
            // read is set again and this read-back checks the same location.
            erase_HW[0] = 0x48;
            erase_HW[1] = 0x7f;
            erase_HW[2] = 0x00;

            p.m_Port.SendData(erase_HW, 0, 3);

            System.Threading.Thread.Sleep(5);

            if (p.m_Port.ReadData(data_HW, 0, 8) != 8)
            {
                return false;
            }

            // Every read-back byte must be 0xFF, confirming the erase took effect before the saved
            // bytes are written back.
            for (int i = 0; i < 8; i++)
            {
                if (data_HW[i] != 0xFF)
                {
                    return false;
                }
            }


            // Writes back the eight saved bytes, and the device must answer with 0xA7.
            p.m_Port.SendData(write_HW, 0, write_HW.Length);

            System.Threading.Thread.Sleep(5);

            if (p.m_Port.ReadData(data_HW, 0, 1) != 1)
            {
                return false;
            }

            if (data_HW[0] != 0xA7)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Erases three blocks whose third address byte is 0, 2 and 4. For each block, 0x1B must be
        /// answered with 0xE4, then 0x08 on the same address returns eight bytes, which are counted
        /// but not checked.
        /// </summary>
        public bool AX6800_Erase_Boot()
        {
            byte[] erase_Boot = new byte[3];
            byte[] data = new byte[8];

            for (int i = 0; i < 3; i++)
            {
                erase_Boot[0] = 0x1B;
                erase_Boot[1] = 0;
                erase_Boot[2] = (byte)(i * 2);
                p.m_Port.SendData(erase_Boot, 0, 3);
                if (p.m_Port.ReadData(data, 0, 1) != 1)
                {
                    return false;
                }

                if (data[0] != 0xE4)
                {
                    return false;
                }

                erase_Boot[0] = 0x08;
                erase_Boot[1] = 0;
                erase_Boot[2] = (byte)(i * 2);
                p.m_Port.SendData(erase_Boot, 0, 3);

                // Waits up to 10 times 5 ms for all eight reply bytes to arrive before reading
                // them.
                for (int j = 0; j < 10; j++)
                {
                    if (p.m_Port.GetReadBufferNum >= 8)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(5);
                }

                if (p.m_Port.ReadData(data, 0, 8) != 8)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same sequence as AX6800_Erase_Boot for i = 3 to 30, giving 28 blocks with third address
        /// byte 6, 8, ..., 60. The boot blocks 0, 2 and 4 are left alone.
        /// </summary>
        public bool AX6800_Erase_App()
        {
            byte[] erase_App = new byte[3];
            byte[] data = new byte[8];

            for (int i = 3; i <= 30; i++)
            {
                erase_App[0] = 0x1B;
                erase_App[1] = 0;
                erase_App[2] = (byte)(i * 2);
                p.m_Port.SendData(erase_App, 0, 3);
                if (p.m_Port.ReadData(data, 0, 1) != 1)
                {
                    return false;
                }

                if (data[0] != 0xE4)
                {
                    return false;
                }

                erase_App[0] = 0x08;
                erase_App[1] = 0;
                erase_App[2] = (byte)(i * 2);
                p.m_Port.SendData(erase_App, 0, 3);

                for (int j = 0; j < 10; j++)
                {
                    if (p.m_Port.GetReadBufferNum >= 8)
                    {
                        break;
                    }
                    System.Threading.Thread.Sleep(5);
                }

                if (p.m_Port.ReadData(data, 0, 8) != 8)
                {
                    return false;
                }
            }


            return true;
        }

        /// <summary>
        /// Sends one prepared frame in full and succeeds only if the first reply byte equals ack.
        /// It polls up to 10 times at 10 ms for that byte before reading it.
        /// </summary>
        public bool AX6800_WriteFlash(byte[] Cmd, byte ack)
        {
            byte[] rec_buf = new byte[2];
            p.m_Port.SendData(Cmd, 0, Cmd.Length);

            for (int i = 0; i < 10; i++)
            {
                if (p.m_Port.GetReadBufferNum >= 1)
                {
                    break;
                }
                System.Threading.Thread.Sleep(10);
            }


            if (p.m_Port.ReadData(rec_buf, 0, 1) != 1)
            {
                return false;
            }

            if (rec_buf[0] != ack)
            {
                return false;
            }
            return true;
        }


    }
}
