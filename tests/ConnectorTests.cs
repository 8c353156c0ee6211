/*
 * Exercises SerialConnector over a pair of linked ports that Device provides, and Netconnector
 * against a loopback TcpListener. The tests check sending, the two read calls (ReadData zero-fills
 * the rest of the buffer and ReadData_NC leaves it alone), clearing pending input, and reopening
 * or reconnecting after a close. Every serial read is preceded by a poll on the pending byte
 * count, because bytes cross the pair some time after the send returns.
 */
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ConnectorTool;
using Xunit;

public class ConnectorTests
{
    /// <summary>
    /// Opens a connector at 115200 baud with a 500 ms timeout and fails the test if the port won't
    /// open.
    /// </summary>
    static SerialConnector Serial(string port)
    {
        var serial = new SerialConnector();
        serial.SetSerialItem(new SerialPort());
        Assert.True(serial.OpenPort(port, 115200, 500));
        return serial;
    }

    /// <summary>
    /// Polls GetReadBufferNum for up to 5000 ms so that a read runs only after the bytes have
    /// crossed the pair.
    /// </summary>
    static void Arrive(SerialConnector serial, int count)
    {
        Ui.Until(() => serial.GetReadBufferNum >= count, 5000);
    }

    [Fact]
    public void SerialConnectorSendsReadsAndReleasesItsPort()
    {
        using (var pair = new Device(null))
        {
            // Device(null) gives the port name and a "dev" path in its folder; one connector is
            // opened on each end.
            SerialConnector host = Serial(pair.Port), dev = Serial(Path.Combine(pair.Folder, "dev"));
            Assert.True(host.SendData(new byte[] { 1, 2, 3 }, 0, 3));
            Arrive(dev, 3);
            // The 0xEE fill shows which bytes ReadData writes: the 3 received bytes are copied and
            // the remaining 2 are set to zero.
            byte[] buf = Enumerable.Repeat((byte)0xEE, 5).ToArray();
            Assert.Equal(3, dev.ReadData(buf, 0, 5));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 0 }, buf);

            dev.SendData(new byte[] { 4, 5 }, 0, 2);
            Arrive(host, 2);
            buf = Enumerable.Repeat((byte)0xEE, 4).ToArray();
            // ReadData_NC leaves everything past the bytes read untouched, so the last two stay
            // 0xEE.
            Assert.Equal(2, host.ReadData_NC(buf, 0, 4));
            Assert.Equal(new byte[] { 4, 5, 0xEE, 0xEE }, buf);

            dev.SendData(new byte[] { 6 }, 0, 1);
            Arrive(host, 1);
            // Once ClearReadBuf has dropped the pending byte, ReadData reports -1 rather than 0
            // for the empty buffer.
            host.ClearReadBuf();
            Assert.Equal(0, host.GetReadBufferNum);
            Assert.Equal(-1, host.ReadData(buf, 0, 1));

            Assert.True(host.ClosePort());
            Assert.False(host.IsOpen());
            var other = new SerialPort();
            // While the connector still holds a port, SetSerialItem keeps the old one; it takes
            // the new SerialPort only after ClearSerialItem.
            host.SetSerialItem(other);
            Assert.NotSame(other, host.Myport);
            host.ClearSerialItem();
            host.SetSerialItem(other);
            Assert.Same(other, host.Myport);
            Assert.True(host.OpenPort(pair.Port, 9600));
            Assert.Equal(9600, host.Buadrate);
            // Calling OpenPort again on the open port with a new rate succeeds, and Buadrate
            // follows the last rate given.
            Assert.True(host.OpenPort(pair.Port, 115200));
            Assert.Equal(115200, host.Buadrate);
            // A path that is not a port makes OpenPort return false instead of throwing.
            Assert.False(host.OpenPort("/tmp/no-such-port", 9600, 100));
            dev.ClosePort();
        }
    }

    [Fact]
    public void SerialConnectorSetsLineAndFraming()
    {
        using (var pair = new Device(null))
        {
            SerialConnector host = Serial(pair.Port), dev = Serial(Path.Combine(pair.Folder, "dev"));
            // Parity, framing and control lines are set on the open host and must read back as
            // set; the linked port reports neither DSR nor CTS.
            host.Parity = Parity.Even;
            host.DataBits = 8;
            host.StopBits = StopBits.Two;
            host.Handshake = Handshake.None;
            host.Rts = true;
            host.Dtr = false;
            host.Break = true;
            Assert.True(host.Break);
            // Break is switched off again before sending, and the byte sent afterwards must still
            // reach dev.
            host.Break = false;
            Assert.Equal(Parity.Even, host.Parity);
            Assert.True(host.Rts);
            Assert.False(host.Dtr);
            Assert.False(host.DsrHolding || host.CtsHolding);

            host.SendData(new byte[] { 0x41 }, 0, 1);
            Arrive(dev, 1);
            Assert.Equal(1, dev.ReadData(new byte[1], 0, 1));
            host.ClosePort();
            dev.ClosePort();
        }
    }

    [Fact]
    public void NetconnectorTalksToTcpPeer()
    {
        // Port 0 lets the system choose a free port, which is then read back from LocalEndpoint.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var net = new Netconnector();
        Assert.False(net.IsConnected());
        Assert.True(net.NetConnect(IPAddress.Loopback, port));
        // NetConnect has already returned true before this accept, because the connection waits in
        // the listener's backlog.
        Socket peer = listener.AcceptSocket();
        Assert.True(net.IsConnected());

        Assert.True(net.SendData(new byte[] { 9, 8, 7 }, 0, 3));
        byte[] got = new byte[3];
        Assert.Equal(3, peer.Receive(got));
        Assert.Equal(new byte[] { 9, 8, 7 }, got);

        peer.Send(new byte[] { 1, 2 });
        // Waits until DataAvailable counts both bytes, so a single ReadData call gets them
        // together.
        Ui.Until(() => net.DataAvailable() == 2, 5000);
        byte[] buf = Enumerable.Repeat((byte)0xEE, 4).ToArray();
        Assert.Equal(2, net.ReadData(buf, 0, 4));
        Assert.Equal(new byte[] { 1, 2, 0, 0 }, buf);
        peer.Send(new byte[] { 3 });
        buf = Enumerable.Repeat((byte)0xEE, 3).ToArray();
        // There is no wait before this call, yet ReadData_NC must still return the one byte just
        // sent and leave indices 1 and 2 as 0xEE.
        Assert.Equal(1, net.ReadData_NC(buf, 0, 3));
        Assert.Equal(new byte[] { 3, 0xEE, 0xEE }, buf);

        peer.Send(new byte[] { 4 });
        // The test fixes the expected counts: -1 right after a single byte is sent, then 3 once
        // the peer has sent three more bytes and closed.
        Assert.Equal(-1, net.ClearReadBuffer());
        peer.Send(new byte[] { 5, 6, 7 });
        peer.Close();
        Assert.Equal(3, net.ClearReadBuffer());
        net.NetClose();
        Assert.False(net.IsConnected());

        // The IPEndPoint overload connects to the same listener, and the accepted socket is closed
        // at once.
        Assert.True(net.NetConnect(new IPEndPoint(IPAddress.Loopback, port)));
        listener.AcceptSocket().Close();
        listener.Stop();
        // Once the listener has stopped, nothing accepts on its port and NetConnect returns false.
        Assert.False(net.NetConnect(IPAddress.Loopback, port));
    }
}
