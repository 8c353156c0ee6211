/*
 * Turns the hex byte arguments into one command, sends it once over a serial port or a TCP
 * connection, reads a single reply of up to 256 bytes and prints it as dash-separated hex.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using ConnectorTool;

// Sends the hex bytes given on the command line and prints the reply in hex:
//   ConnectorExample serial <port name> <baud rate> <timeout ms> <byte>...
//   ConnectorExample tcp <address> <port> <byte>...
class ConnectorExample
{
    static int Main(string[] args)
    {
        byte[] reply = new byte[256];
        int count;
        // Any first argument other than "serial" takes the TCP path.
        if (args[0] == "serial")
        {
            // The bytes start after the four leading arguments; Convert.ToByte with base 16 turns
            // "0A" into 10 and throws on text that isn't hex.
            byte[] cmd = args.Skip(4).Select(s => Convert.ToByte(s, 16)).ToArray();
            SerialConnector serial = new SerialConnector();
            serial.SetSerialItem(new SerialPort());
            if (!serial.OpenPort(args[1], int.Parse(args[2]), int.Parse(args[3])))
            {
                Console.Error.WriteLine("Cannot open " + args[1]);
                return 1;
            }
            serial.SendData(cmd, 0, cmd.Length);
            // Only one read is made, so the count covers what the connector hands back in that
            // single call.
            count = serial.ReadData(reply, 0, reply.Length);
            serial.ClosePort();
        }
        else
        {
            // The TCP form has one argument fewer, so its bytes start after the third.
            byte[] cmd = args.Skip(3).Select(s => Convert.ToByte(s, 16)).ToArray();
            Netconnector net = new Netconnector();
            if (!net.NetConnect(IPAddress.Parse(args[1]), int.Parse(args[2])))
            {
                Console.Error.WriteLine("Cannot connect to " + args[1] + ":" + args[2]);
                return 1;
            }
            net.SendData(cmd, 0, cmd.Length);
            count = net.ReadData(reply, 0, reply.Length);
            net.NetClose();
        }
        // A count of zero or less, such as the -1 a read gives on an empty buffer, prints "No
        // reply".
        Console.WriteLine(count > 0 ? BitConverter.ToString(reply, 0, count) : "No reply");
        return 0;
    }
}
