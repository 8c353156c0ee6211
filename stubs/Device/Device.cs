// Stand-in for the device on the other end of the serial line, which is not here. It answers one
// of two loaders on a pseudo-terminal: "kvm", the KVM board's loader as FirmwareFunction_KVMAX6800
// drives it, or "mcu", the MCU boot loader of FirmwareFunction_87j60.
//   mono Device.exe kvm|mcu <port> <folder>
// Memories start as 0xFF, are read from flash.bin (128 KB) and, for kvm, info.bin (1 KB
// information memory) in the folder when those exist, and are written back after each change.
// Programming only clears bits, as on real flash. The mcu loader prints each frame it takes.
using System;
using System.IO;

class Device
{
    static Stream input, output;
    static string folder;

    static void Main(string[] args)
    {
        folder = args[2];
        input = new FileStream(args[1], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
        output = new FileStream(args[1], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        byte[] flash = Load("flash.bin", 0x20000);
        if (args[0] == "kvm")
            Kvm(flash, Load("info.bin", 0x400));
        else
            Mcu(flash);
    }

    static byte[] Load(string name, int size)
    {
        byte[] mem = new byte[size];
        Erase(mem, 0, size);
        string path = Path.Combine(folder, name);
        if (File.Exists(path))
        {
            byte[] file = File.ReadAllBytes(path);
            Array.Copy(file, mem, Math.Min(file.Length, size));
        }
        return mem;
    }

    static void Erase(byte[] mem, int at, int count)
    {
        for (int i = at; i < at + count; i++)
            mem[i] = 0xFF;
    }

    static void Program(byte[] mem, int at, byte[] data, int offset, int count)
    {
        for (int i = 0; i < count; i++)
            mem[at + i] &= data[offset + i];
    }

    static byte[] Read(int count)
    {
        byte[] buf = new byte[count];
        for (int i = 0; i < count; i++)
        {
            int b = input.ReadByte();
            if (b < 0)
                Environment.Exit(0);
            buf[i] = (byte)b;
        }
        return buf;
    }

    static void Reply(byte[] data, int offset, int count)
    {
        output.Write(data, offset, count);
        output.Flush();
    }

    static void Kvm(byte[] flash, byte[] info)
    {
        int sync = 0;
        while (true)
        {
            byte cmd = Read(1)[0];
            if (cmd == 0x55)
            {
                if (++sync == 259)
                {
                    sync = 0;
                    Reply(new byte[] { 0xAA }, 0, 1);
                }
                continue;
            }
            sync = 0;
            if (cmd == 0x02)
            {
                Reply(new byte[] { 0x00 }, 0, 1);
                continue;
            }
            byte[] a = Read(2);
            int at = (a[1] * 256 + a[0]) * 8;
            byte[] ack = { 0 };
            switch (cmd)
            {
                case 0x48: Reply(info, at, 8); continue;
                case 0x08: Reply(flash, at, 8); continue;
                case 0x5B: Erase(info, 0, info.Length); ack[0] = 0xA4; break;
                case 0x58: Program(info, at, Read(8), 0, 8); ack[0] = 0xA7; break;
                case 0x59: Program(info, at, Read(256), 0, 256); ack[0] = 0xA6; break;
                case 0x1B: Erase(flash, at, 4096); ack[0] = 0xE4; break;
                case 0x19: Program(flash, at, Read(256), 0, 256); ack[0] = 0xE6; break;
                default: continue;
            }
            // 0x5B, 0x58 and 0x59 change the information memory, 0x1B and 0x19 the flash.
            if (cmd >= 0x58)
                File.WriteAllBytes(Path.Combine(folder, "info.bin"), info);
            else
                File.WriteAllBytes(Path.Combine(folder, "flash.bin"), flash);
            Reply(ack, 0, 1);
        }
    }

    // A frame is its length (counting itself and the checksum), a command, for erase and write a
    // 3-byte address (upper, high, low) and the data, then the byte-wrapped sum of all bytes before
    // it. 0x06 answers a frame done, 0x15 one refused.
    static void Mcu(byte[] flash)
    {
        while (true)
        {
            byte[] frame = Read(1);
            bool ok = frame[0] >= 3;
            if (ok)
            {
                Array.Resize(ref frame, frame[0]);
                Array.Copy(Read(frame.Length - 1), 0, frame, 1, frame.Length - 1);
                Console.WriteLine(BitConverter.ToString(frame));
                byte sum = 0;
                for (int i = 0; i < frame.Length - 1; i++)
                    sum += frame[i];
                ok = sum == frame[frame.Length - 1];
            }
            if (ok && (frame[1] == 0x02 || frame[1] == 0x03))
            {
                int at = frame.Length < 6 ? -1 : (frame[2] << 16) | (frame[3] << 8) | frame[4];
                int count = frame[1] == 0x02 ? 1 : frame.Length - 6;
                ok = at >= 0 && at + count <= flash.Length;
                if (ok)
                {
                    if (frame[1] == 0x02)
                        Erase(flash, at & ~0x3FF, 0x400);
                    else
                        Program(flash, at, frame, 5, count);
                    File.WriteAllBytes(Path.Combine(folder, "flash.bin"), flash);
                }
            }
            Reply(new byte[] { (byte)(ok ? 0x06 : 0x15) }, 0, 1);
        }
    }
}
