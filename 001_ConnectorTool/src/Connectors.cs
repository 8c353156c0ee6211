/*
 * Wraps a serial port and a TCP client behind two interfaces with matching send, read and
 * buffer-clear calls, so callers can talk to a device over either link in the same way.
 * SerialConnector works on a SerialPort handed in through SetSerialItem, which must come first
 * because the other members read through Myport. Netconnector creates and owns its TcpClient and
 * NetworkStream in NetConnect, which must succeed before the other members are used. Open, send
 * and read calls catch every exception and return false, -1 or 0 instead of throwing. Each side
 * has two reads: ReadData zeroes the target range first, while ReadData_NC leaves it untouched.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Net;
using System.Net.Sockets;

namespace ConnectorTool
{
    /// <summary>
    /// Makes ISerialConnector visible to COM clients, so its members can be called from outside
    /// .NET.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]

    public interface ISerialConnector
    {
        void SetSerialItem(SerialPort m_port);
        void ClearSerialItem();
        bool OpenPort();
        bool OpenPort(int buadrate);
        bool OpenPort(string Portname, int buadrate);
        bool OpenPort(string Portname, int buadrate, int timeout);
        bool ClosePort();
        bool IsOpen();
        bool SendData(byte[] cmd, int offset, int Length);
        int ReadData(byte[] buf, int offset, int Len);
        int ReadData_NC(byte[] buf, int offset, int Len);
        void ClearReadBuf();
        int GetReadBufferNum
        {
            get;
        }
        int Buadrate
        {
            get;
            set;
        }
        bool Break
        {
            get;
            set;
        }
        bool Rts
        {
            get;
            set;
        }
        bool Dtr
        {
            get;
            set;
        }
        bool DsrHolding
        {
            get;
        }
        bool CtsHolding
        {
            get;
        }
        Parity Parity
        {
            get;
            set;
        }
        int DataBits
        {
            get;
            set;
        }
        StopBits StopBits
        {
            get;
            set;
        }
        Handshake Handshake
        {
            get;
            set;
        }
        string PortName
        {
            get;
            set;
        }
        int ReadTimeout
        {
            get;
            set;
        }
        int WriteTimeout
        {
            get;
            set;
        }
    }
    public class SerialConnector : ISerialConnector
    {
        /// <summary>
        /// Null until SetSerialItem assigns it; public, so callers can also reach the SerialPort
        /// directly.
        /// </summary>
        public SerialPort Myport;

        #region ◇◆◇◆◇ SerialConnector ◇◆◇◆◇
        public void SetSerialItem(SerialPort m_port)
        {
            // Takes the port only while none is held, so a second call with another port is
            // ignored until ClearSerialItem runs.
            if (Myport == null)
            {
                Myport = m_port;
            }
        }
        public void ClearSerialItem()
        {
            // Drops the reference without closing the port, so an open port stays open.
            Myport = null;
        }
        public bool ClosePort()
        {
            try
            {
                // With no port set, the NullReferenceException is caught and the method returns
                // false.
                if (Myport.IsOpen == true)
                {
                    Myport.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool IsOpen()
        {
            // Not inside a try, so this throws when no port has been set.
            return Myport.IsOpen;        
        }
        public bool OpenPort()
        {
            try
            {
                // Closing first avoids the exception SerialPort.Open throws on a port that is
                // already open, so this overload always reopens.
                if (Myport.IsOpen == true)
                {
                    Myport.Close();
                }
                Myport.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool OpenPort(int buadrate)
        {
            try
            {                
                // The rate is set before the close here, unlike the other overloads, but the
                // reopened port uses the new rate either way.
                Myport.BaudRate = buadrate;

                if (Myport.IsOpen == true)
                {
                    Myport.Close();
                }
                
                Myport.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool OpenPort(string Portname, int buadrate)
        {
            try
            {
                if (Myport.IsOpen == true)
                {
                    Myport.Close();
                }
                // Closing comes first because SerialPort refuses a PortName change while the port
                // is open.
                Myport.BaudRate = buadrate;
                Myport.PortName = Portname;
                Myport.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool OpenPort(string Portname,int buadrate, int timeout)
        {
            try
            {
                if (Myport.IsOpen == true)
                {
                    Myport.Close();
                }
                Myport.BaudRate = buadrate;
                Myport.PortName = Portname;
                // The one timeout value, in milliseconds, is applied to both reads and writes.
                Myport.ReadTimeout = timeout;
                Myport.WriteTimeout = timeout;
                Myport.Open();
                return true;
            }
            catch
            {
                return false;
            }
        }
        public bool SendData(byte[] cmd, int offset,int Length)
        {
            try
            {
                
                // Unread input is thrown away before the write, so bytes left from an earlier
                // exchange are not taken as the reply to this command.
                Myport.DiscardInBuffer();
                Myport.Write(cmd,offset, Length);
                
                return true; 
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Zeroes buf[offset..offset+Len) and then reads up to Len bytes, returning how many
        /// arrived; if Len is 8 and only 3 bytes come, it returns 3 and buf[offset+3..offset+7]
        /// stay zero. A timeout or bad range gives -1.
        /// </summary>
        public int ReadData(byte[] buf,int offset,int Len)
        {
            try
            {
                Array.Clear(buf, offset, Len);
                return Myport.Read(buf, offset, Len);
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Same as ReadData without the zeroing, so bytes past the returned count keep whatever the
        /// caller left in buf.
        /// </summary>
        public int ReadData_NC(byte[] buf, int offset, int Len)
        {
            try
            {
                return Myport.Read(buf, offset, Len);
            }
            catch
            {
                return -1;
            }
        }
        
        public void ClearReadBuf()
        {
            // Not inside a try, so a missing or closed port throws here.
            Myport.DiscardInBuffer();
        }

        public int GetReadBufferNum
        {
            get
            {
                // Counts bytes already received and waiting, without reading them.
                return Myport.BytesToRead;
            }
        }
        /// <summary>
        /// This and the properties below forward straight to Myport with no try, so SerialPort
        /// exceptions and a missing port reach the caller.
        /// </summary>
        public int Buadrate
        {
            get
            { return Myport.BaudRate; }
            set
            { Myport.BaudRate = value; }
        }
        public bool Break
        {
            get
            { return Myport.BreakState; }
            set
            {
                Myport.BreakState = value;
            }
        }
        public bool Rts
        {
            get
            {  return Myport.RtsEnable;}
            set
            {
                Myport.RtsEnable = value;
            }
        }
        public bool Dtr
        {
            get
            { return Myport.DtrEnable; }
            set
            {
                Myport.DtrEnable = value;
            }
        }
        public Parity Parity
        {
            get { return Myport.Parity; }
            set
            {
                Myport.Parity = value;
            }
        }
        public int DataBits
        {
            get { return Myport.DataBits; }
            set { Myport.DataBits = value; }
        }
        public StopBits StopBits
        {
            get { return Myport.StopBits; }
            set
            {
                Myport.StopBits = value;
            }
        }
        public Handshake Handshake
        {
            get
            {
                return Myport.Handshake;
            }
            set
            {
                Myport.Handshake = value;
            }
        }
        /// <summary>
        /// The DSR and CTS inputs can only be read, so these two have no setter.
        /// </summary>
        public bool DsrHolding
        {
            get { return Myport.DsrHolding; }
        }
        public bool CtsHolding
        {
            get { return Myport.CtsHolding; }
        }
        public string PortName
        {
            get
            {
                return Myport.PortName;
            }
            set
            {
                Myport.PortName = value;
            }
        }
        public int ReadTimeout
        {
            get
            {
                return Myport.ReadTimeout;
            }
            set
            {
                Myport.ReadTimeout = value;
            }
        }
        public int WriteTimeout
        {
            get
            {
                return Myport.WriteTimeout;
            }
            set
            {
                Myport.WriteTimeout = value;
            }
        }
        #endregion

    }
    public interface INetconnector
    {
        bool NetConnect(IPAddress m_IP, int m_port);
        bool NetConnect(IPEndPoint m_IPEndPoint);
        bool SendData(byte[] cmd, int offset, int Length);
        int ReadData(byte[] recieve, int offset, int Length);
        int ReadData_NC(byte[] recieve, int offset, int Length);
        int ClearReadBuffer();
        bool IsConnected();
        int DataAvailable();
        void NetClose();
        int RecieveBufferSize
        {
            get;
            set;
        }
        int ReadTimeout
        {
            get;
            set;
        }
        int SendBufferSize
        {
            get;
            set;
        }
        int SendTimeout
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Unlike SerialConnector, this class builds its own connection, so NetConnect must succeed
    /// before any other member is used.
    /// </summary>
    public class Netconnector : INetconnector
    {
        protected Cursor m_Cursor=Cursors.Default;

        #region Netconnector
        /// <summary>
        /// Both stay null until NetConnect runs; NetClose and the properties below throw before
        /// that.
        /// </summary>
        private TcpClient m_Net;
        private NetworkStream myNetworkStream;

        public bool NetConnect(IPAddress m_IP, int m_port)
        {
            try
            {
                // An earlier client and stream are closed before being replaced, so reconnecting
                // does not leave the old socket open.
                if (m_Net != null)
                {
                    m_Net.Close();
                    if (myNetworkStream != null)
                        myNetworkStream.Close();
                }
                // A new TcpClient is made on each call because a closed one cannot connect again.
                m_Net = new TcpClient();
                m_Net.Connect(m_IP, m_port);
                myNetworkStream = m_Net.GetStream();
                // Reads on the stream give up after 500 ms; the timeout exception is caught by the
                // read methods.
                myNetworkStream.ReadTimeout = 500;
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Same steps as the other overload, with address and port taken from one endpoint.
        /// </summary>
        public bool NetConnect(IPEndPoint m_IPEndPoint)
        {
            try
            {
                if (m_Net != null)
                {
                    m_Net.Close();
                    if (myNetworkStream != null)
                        myNetworkStream.Close();
                }
                m_Net = new TcpClient();
                m_Net.Connect(m_IPEndPoint);
                myNetworkStream = m_Net.GetStream();
                myNetworkStream.ReadTimeout = 500;
                return true;
            }
            catch
            {
                return false;
            }
        }
        public void NetClose()
        {
            // Stream first, then client; both must exist, since there is no null check.
            myNetworkStream.Close();
            m_Net.Close();
        }
        public int DataAvailable()
        {
            // Bytes received from the network and not yet read.
            return m_Net.Available;
        }
        public bool SendData(byte[] cmd, int offset, int Length)
        {
            try
            {
                // No discard of pending input here, unlike the serial SendData.
                myNetworkStream.Write(cmd, offset, Length);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns 0 both on timeout or error and when the peer has closed the connection, so the
        /// caller cannot tell these cases apart.
        /// </summary>
        public int ReadData(byte[] recieve, int offset, int Length)
        {
            try
            {
                Array.Clear(recieve, offset, Length);
                return myNetworkStream.Read(recieve, offset, Length);
            }
            catch
            {
                return 0;
            }

        }
        /// <summary>
        /// Same as ReadData without the zeroing; bytes past the returned count keep their earlier
        /// values.
        /// </summary>
        public int ReadData_NC(byte[] recieve, int offset, int Length)
        {
            try
            {
                return myNetworkStream.Read(recieve, offset, Length);
            }
            catch
            {
                return 0;
            }

        }
        /// <summary>
        /// Reads and drops one byte at a time until ReadByte returns -1, which happens when the
        /// peer closes. On a live connection the loop instead waits for the read timeout, whose
        /// exception makes it return -1; with 3 pending bytes it discards them, waits, and returns
        /// -1 rather than 3.
        /// </summary>
        public int ClearReadBuffer()
        {
            int nSize=0;
            try
            {
                
                while (myNetworkStream.ReadByte() != -1)
                { 
                       
                    nSize++;   
                }

                return nSize;
            }
            catch
            {
                return -1;
            }
        }
        public bool IsConnected()
        {
            // TcpClient.Connected reflects the last socket operation, so a peer that has gone away
            // may still show as connected until the next send or read.
            if (m_Net != null && m_Net.Connected == true)
                return true;
            return false;
        }

        /// <summary>
        /// These properties forward to the TcpClient and throw if NetConnect has not yet created
        /// it.
        /// </summary>
        public int RecieveBufferSize
        {
            get { return m_Net.ReceiveBufferSize; }
            set { m_Net.ReceiveBufferSize = value; }
        }

        public int ReadTimeout
        {
            // ReadTimeout maps to the socket's ReceiveTimeout, not to the stream field set in
            // NetConnect.
            get { return m_Net.ReceiveTimeout; }
            set { m_Net.ReceiveTimeout = value; }
        }

        public int SendBufferSize
        {
            get { return m_Net.SendBufferSize; }
            set { m_Net.SendBufferSize = value; }
        }

        public int SendTimeout
        {
            get { return m_Net.SendTimeout; }
            set { m_Net.SendTimeout = value; }
        }
        #endregion
    }
   
}
