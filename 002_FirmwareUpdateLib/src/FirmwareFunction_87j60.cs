using System;
using System.Windows.Forms;

namespace FirmwareUpdateLib
{
    class FirmwareFunction_87j60
    {
        public Chip87J60 p;

        /// <summary>
        /// Flashes p.m_pBuf through the MCU boot loader: open the port, send the switch command
        /// when asked, wait for the power cycle, connect, erase every 1 KB block the image covers,
        /// write it in 64-byte frames, then start the application. Every way out closes the port
        /// and clears p.m_bTheadIsOn.
        /// </summary>
        public void Excute_Normal()
        {
            p.m_Port.OpenPort(p.DeviceBuadrate);
            if (!p.m_Port.IsOpen())
            {
                Finish("Fail to open COM port!");
                return;
            }

            if (p.NeedSwitchRS232)
            {
                if (!MCU_Ack(p.SwitchCmd, p.SwitchCmdLength))
                {
                    Finish("Fail to switch device");
                    return;
                }
            }

            // The prompt and the loading picture are shown on the dialog's thread, so the picture,
            // hidden until now, gets its window there and ShowLoading can marshal to it later.
            p.Invoke(new Action(() =>
            {
                MessageBox.Show(p, "Please power cycle the device, then click OK.");
                p.ShowLoading(true);
            }));

            if (!MCU_Connect())
            {
                Finish("Fail to connect device");
                return;
            }

            // A HEX file starts with ':' and is split into segments; any other file is one image
            // at address 0.
            byte[][] image;
            uint[] addr;
            if (p.m_pBuf.Length > 0 && p.m_pBuf[0] == ':')
            {
                // LoadFile reads the path shown in the dialog's file box.
                if (!p.LoadFile(null))
                {
                    Finish("Fail to load HEX file");
                    return;
                }
                image = p.FileBDSegment;
                addr = p.FileBDSegmentAddr;
            }
            else
            {
                image = new byte[][] { p.m_pBuf };
                addr = new uint[] { 0 };
            }

            long total = 0;
            for (int s = 0; s < image.Length; s++)
            {
                total += image[s].Length;
            }

            p.SetStatusInfo("Erase flash.");
            // All blocks are erased before any write, so a block shared by two segments is not
            // erased again after the first one is written.
            for (int s = 0; s < image.Length; s++)
            {
                for (uint a = addr[s] & ~0x3FFu; a < addr[s] + image[s].Length; a += 0x400)
                {
                    if (p.m_bStop)
                    {
                        Finish("Update aborted!");
                        return;
                    }
                    if (!MCU_Erase(a))
                    {
                        Finish("Fail to erase flash");
                        return;
                    }
                }
            }

            p.SetStatusInfo("Programming flash.");
            p.SetProgressNum("0%");
            p.ShowProgressText(true);
            long done = 0;
            for (int s = 0; s < image.Length; s++)
            {
                for (int i = 0; i < image[s].Length; i += 64)
                {
                    if (p.m_bStop)
                    {
                        Finish("Update aborted!");
                        return;
                    }
                    int l = Math.Min(64, image[s].Length - i);
                    if (!MCU_Write((uint)(addr[s] + i), image[s], i, l))
                    {
                        Finish("Fail to write flash");
                        return;
                    }
                    done += l;
                    p.SetProgressNum((done * 100 / total) + "%");
                }
            }

            if (!MCU_Run())
            {
                Finish("Fail to run application");
                return;
            }

            System.Media.SystemSounds.Beep.Play();
            Finish("Complete !");
        }

        private void Finish(string status)
        {
            p.m_Port.ClosePort();
            p.ShowLoading(false);
            p.SetStatusInfo(status);
            p.m_bTheadIsOn = false;
        }

        public bool MCU_Connect()
        {
            return MCU_Frame(new byte[3] { 0, 0x01, 0 });
        }

        public bool MCU_Erase(uint address)
        {
            return MCU_Frame(new byte[6] { 0, 0x02, (byte)(address >> 16), (byte)(address >> 8), (byte)address, 0 });
        }

        /// <summary>
        /// Writes count bytes of data from offset; a frame always carries 64 bytes, so a short
        /// last frame is padded with 0xFF, the erased flash value.
        /// </summary>
        public bool MCU_Write(uint address, byte[] data, int offset, int count)
        {
            byte[] frame = new byte[70];
            for (int j = 5; j < 69; j++)
            {
                frame[j] = 0xFF;
            }
            frame[1] = 0x03;
            frame[2] = (byte)(address >> 16);
            frame[3] = (byte)(address >> 8);
            frame[4] = (byte)address;
            Array.Copy(data, offset, frame, 5, count);
            return MCU_Frame(frame);
        }

        public bool MCU_Run()
        {
            return MCU_Frame(new byte[3] { 0, 0x04, 0 });
        }

        /// <summary>
        /// Fills in the frame format that Chip87J60.TXT_KeyUp builds for SwitchCmd: byte 0 is the
        /// length, counting itself and the checksum, and the last byte is the byte-wrapped sum of
        /// all bytes before it.
        /// </summary>
        public bool MCU_Frame(byte[] frame)
        {
            byte sum = 0;
            frame[0] = (byte)frame.Length;
            for (int i = 0; i < frame.Length - 1; i++)
            {
                sum += frame[i];
            }
            frame[frame.Length - 1] = sum;
            return MCU_Ack(frame, frame.Length);
        }

        /// <summary>
        /// Sends length bytes and succeeds only on the reply 0x06; the loader answers 0x15 to a
        /// frame it refuses. The wait for that byte is about 100 ms (10 x 10 ms) before the read.
        /// </summary>
        public bool MCU_Ack(byte[] cmd, int length)
        {
            byte[] rec_buf = new byte[2];
            p.m_Port.SendData(cmd, 0, length);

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

            return rec_buf[0] == 0x06;
        }
    }
}
