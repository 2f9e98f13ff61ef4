/*
 * Talks to a monitor over TCP in two ways: a framed message protocol with a 4-byte header (command
 * and size, each low byte first) followed by a payload, and Modbus TCP requests for registers and
 * device identification. Connect opens the socket through TcpClientWithTimeout, which bounds the
 * connection attempt. Once connected, Read and Write wrap the network stream and turn the
 * exceptions they catch into a -1 result. Each Modbus call builds an MBAP header and PDU, holds a
 * per-instance mutex from request to response, reads a 6-byte header to learn the remaining
 * length, then reads the rest. The typed register helpers pack and unpack big-endian values on top
 * of these calls.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Text;

namespace G3Live
{
	public class G3Client
	{
        /// <summary>
        /// Both constructors copy this into m_port, so SetDefaultPort affects only instances
        /// created afterwards.
        /// </summary>
        static private int m_DefaultPort = 6606;	// Socket Port of G3 TCP Server
        /// <summary>
        /// ConnectModbus switches m_port to this value, so any later Connect on the same instance
        /// also uses it.
        /// </summary>
        static private int m_ModbusPort = 502;

		       int    m_port;
		       string m_monitorid = "";		// IP Address of G3 Monitor
               string m_USBSerial = "";		// USB Serial Number of G3 Monitor
		
		// TCP Socket Information
        private System.Net.Sockets.TcpClient    m_client;
        private System.Net.Sockets.NetworkStream m_stream;
               /// <summary>
               /// Sent big-endian in bytes 0-1 of each Modbus request; as a ushort it wraps from
               /// 65535 to 0.
               /// </summary>
               ushort m_ModbusTransID = 0;

        // define timeout values
        private const int USB_TIMEOUT       = 4000;
        private const int TCP_TIMEOUT       = 4000;
        /// <summary>
        /// Connect and stream timeout used by ConnectModbus, so an unanswered register request
        /// fails after a quarter second.
        /// </summary>
        private const int MODBUS_TCP_TIMEOUT= 250;
        private const uint FTDI_BAUD_RATE   = 230400; // System baud rate target
        private const uint READ_TIMEOUT     = 2000;
        private const uint WRITE_TIMEOUT    = 2000;
        static private Mutex m_USBMutex     = new Mutex();
        /// <summary>
        /// Keeps one Modbus request paired with its own response on the shared stream; Read and
        /// Write do not take it themselves.
        /// </summary>
        private Mutex m_ModbusMutex         = new Mutex();
        public G3Client()
		{
			m_port = m_DefaultPort;
			m_monitorid = "";
            m_USBSerial = "";
			return;
		}

		public G3Client(string monid)
		{
			m_port = m_DefaultPort;
			m_monitorid = monid;
            m_USBSerial = "";
			return;
		}

		public void SetIPAddress(string ipaddress)
		{
			m_monitorid = ipaddress;
            return;
		}

		public void SetPort(int port)
		{
			m_port = port;
            return;
		}

		public static void SetDefaultPort(int port)
		{
			m_DefaultPort = port;
			return;
		}

        public static int GetUSBDevices(out string[] usbdevices)
        {
            usbdevices = new string[0];
            return 0;
        }

        public int Connect()
        {
            return Connect(TCP_TIMEOUT);
        }

        public int ConnectModbus()
        {
            this.m_port = m_ModbusPort;
            return Connect(MODBUS_TCP_TIMEOUT);
        }

        /// <summary>
        /// Returns 0 on success and -1 on any exception, including the TimeoutException from
        /// TcpClientWithTimeout; the exception itself is discarded.
        /// </summary>
        public int Connect(int timeout)
		{
            int stat = -1;
            try
            {
                m_client = new TcpClientWithTimeout(m_monitorid, m_port, timeout).Connect();

                // Small frames, such as 12-byte Modbus requests, go out at once instead of being
                // held to coalesce.
                m_client.NoDelay = true;
                m_client.ReceiveTimeout = timeout;

                m_stream = m_client.GetStream();
                // With these set, a blocked Read or Write throws IOException after the timeout,
                // which Read and Write report as -1.
                m_stream.ReadTimeout = timeout;
                m_stream.WriteTimeout = timeout;

                stat = 0;
            }
            catch (SocketException )
            {
            }
            catch (Exception )
            {
            }
            return (stat);
        }

        
		/// <summary>
		/// m_stream and m_client are only assigned by a successful Connect, so this must follow
		/// one.
		/// </summary>
		public int Disconnect()
		{
            m_stream.Close();
            m_client.Close();
            return(0);
		}

		/// <summary>
		/// Fills exactly len bytes from buff[idx], looping because one network read can return
		/// fewer bytes than asked. For example, len 10 answered by reads of 6 and then 4 moves idx
		/// from 0 to 6 to 10. Returns 0 when all bytes arrived, or -1 after printing the exception
		/// on a timeout, a closed connection or any other error.
		/// </summary>
		public int Read(byte[] buff, int len, int idx)
        {
            try
            {
                int count = 0;
                while (count < len)
                {
                    int rc = m_stream.Read(buff, idx, len - count); //Blocking read
                    // A read of 0 means the peer closed the connection; throwing here sends it to
                    // the catch, which returns -1.
                    if (rc == 0)
                    {
                        throw (new Exception("Reached end of stream."));
                    }

                    //move index and count up by bytes received
                    idx += rc;
                    count += rc;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return -1;
            }
            return (0);
        }

		public int Read(byte[] buff, int len)
        {
            return (this.Read(buff, len, 0));
        }

        /// <summary>
        /// Returns -1 only for socket, IO or disposed-stream exceptions; any other exception
        /// propagates to the caller.
        /// </summary>
        public int Write(byte[] buff, int len)
        {
            try
            {
                m_stream.Write(buff, 0, len);
            }
            catch (SocketException e)
            {
                Console.WriteLine("SocketException: {0}", e);
                return -1;
            }
            catch (System.IO.IOException e)
            {
                Console.WriteLine("IOException: {0}", e);
                return -1;
            }
            catch (System.ObjectDisposedException e)
            {
                Console.WriteLine("ObjectDisposedException: {0}", e);
                return -1;
            }

            return (0); 
        }

	
        /// <summary>
        /// Header is the command then the size, each low byte first. For example, command 0x0102
        /// with size 5 sends 02 01 05 00 followed by 5 data bytes. The payload is written only if
        /// the header write succeeded and the size is non-zero; the result is that of the last
        /// Write.
        /// </summary>
        public int WriteMsg(EPAMsg msg)
		{
			byte[] buff = new byte[4];

            int stat = 0;

            buff[0] = (byte)msg.GetCmd();
			buff[1] = (byte)(msg.GetCmd()>>8);

			buff[2] = (byte)msg.GetSz();
			buff[3] = (byte)(msg.GetSz()>>8);

            stat = this.Write(buff, buff.Length);
			
            if (stat >= 0 && msg.GetSz() > 0)
            {
                //write data
                stat = this.Write(msg.GetData(), msg.GetSz());
            }
            
            return stat;
		}

		// Modbus TCP Requests

		private void LockModbus()
		{
			m_ModbusMutex.WaitOne();
		}

		private void UnlockModbus()
		{
			m_ModbusMutex.ReleaseMutex();
		}

		// Read bytes from G3 Monitor Modbus Server
		// Assumes byte swapping and ordering already done
		public int ReadModbusRegs(int regid, byte[] buff)
		{
			// Function 3 request of 12 bytes: transaction id, protocol 0, length 6, unit 0,
			// function code, start address and register count. The count is buff.Length/2, so a
			// 4-byte buff asks for 2 registers starting at regid.
			m_ModbusTransID ++;

            int len = 12; // MBAP header + PDU header
			byte[] buff1 = new byte[12];

			buff1[0] = (byte)(m_ModbusTransID>>8);
			buff1[1] = (byte)(m_ModbusTransID);
			buff1[2] = 0;
			buff1[3] = 0;
			buff1[4] = 0;	// length of PDU (in bytes)
			buff1[5] = 6;
			buff1[6] = 0;	// slave id
			buff1[7] = 0x03;	// funtion code

			buff1[8] = (byte)(regid>>8);	// register id (start address in modbus speak)
			buff1[9] = (byte)(regid);
			
			ushort nreg = (ushort)(buff.Length/2);
			buff1[10] = (byte)(nreg>>8);	// # of regs to read
			buff1[11] = (byte)(nreg);

			LockModbus();

			int stat = Write(buff1, buff1.Length);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			// The reply is the 6-byte MBAP prefix, then unit id, function code and byte count,
			// then the data, hence buff.Length + 9 with data from offset 9.
			buff1 = new byte[buff.Length + 9];

			stat = Read(buff1, 6);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			// Get Length from TCP Payload
			len = (((ushort)buff1[4])<<8) + buff1[5];

			// The MBAP length counts the bytes after offset 5. A value larger than the buffer can
			// hold fails with -1 instead of reading past its end.
			if (len > buff1.Length - 6)
			{
				UnlockModbus();
				return -1;
			}

			// Reads the rest of the frame into the buffer after the 6 header bytes.
			stat = Read(buff1, len, 6);
			
			// Released only after the whole response is consumed, so the next request cannot pick
			// up this reply's bytes.
			UnlockModbus();

			if (stat < 0)
			{
				return stat;
			}

			// -99 marks a Modbus exception reply, apart from the -1 of a transport error.
			if (CheckForModbusException(buff1) < 0)
			{
				System.Console.WriteLine ("Modbus Exception");
				return -99;
			}

			for (int i = 0; i < buff.Length; i++)
			{
				// If the server sent fewer data bytes than requested, the remaining positions get
				// zeros from the freshly allocated buff1.
				if (9 + i < buff1.Length)
				{
					buff[i] = buff1[9+i];
				}
			}

			return 0;
		}

	
		/// <summary>
		/// Function 0x10 request: the same header as a read, plus a one-byte byte count at offset
		/// 12 and the data from offset 13. For example, a 4-byte buff gives a 17-byte frame, an
		/// MBAP length of 11 and a register count of 2.
		/// </summary>
		private int WriteModbusRegs(int regid, byte[] buff)
		{
            int len = 13 + buff.Length; // MBAP header + PDU header + Data Bytes
			byte[] buff1 = new byte[len];

			buff1[0] = (byte)(m_ModbusTransID>>8);
			buff1[1] = (byte)(m_ModbusTransID);
			buff1[2] = 0;
			buff1[3] = 0;

			int plen = 7 + buff.Length;
			buff1[4] = (byte)(plen>>8);	// length of PDU (in bytes)
			buff1[5] = (byte)plen;
			buff1[6] = 0;	// slave id
			buff1[7] = 0x10;	// funtion code

			buff1[8] = (byte)(regid>>8);	// register id (start address in modbus speak)
			buff1[9] = (byte)(regid);
			
			ushort nreg = (ushort)(buff.Length/2);
			buff1[10] = (byte)(nreg>>8);	// # of regs to write
			buff1[11] = (byte)(nreg);

			buff1[12] = (byte)(buff.Length);	// # of bytes to write
			
			for (int i = 0; i < buff.Length; i++)
			{
				buff1[13+i] = buff[i];
			}

			LockModbus();
			
			int stat = Write(buff1, buff1.Length);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			// The reply only needs its 6-byte header plus the length it declares; the check below
			// rejects a length over 250.
			buff1 = new byte[256];

			stat = Read(buff1, 6);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			// Get Length from TCP Payload
			len = (((ushort)buff1[4])<<8) + buff1[5];

			if (len > buff1.Length - 6)
			{
				UnlockModbus();
				return -1;
			}

			stat = Read(buff1, len, 6);

			UnlockModbus();
			
			if (stat < 0)
			{
				return stat;
			}

			// The id rises after the exchange here, so this request carried the value left by the
			// previous call.
			m_ModbusTransID ++;

			if (CheckForModbusException(buff1) < 0)
			{
				System.Console.WriteLine ("Modbus Exception");
				return -99;
			}
			
			return 0;
		}
		/// <summary>
		/// Sends function 0x2B with MEI type 14, read code 1 and starting object 0. It then parses
		/// three length-prefixed ASCII strings from the reply, in order: manufacturer, product code
		/// and version. The outputs are cleared first, so a failure leaves them empty or only
		/// partly filled. Returns 0, a transport error, -1 for a reply too short to parse, or -99
		/// for a Modbus exception.
		/// </summary>
		public int ReadModbusDeviceID(ref string ManufactName, ref string ProductCode, ref string VersionNumber)
		{
			ManufactName = "";
			ProductCode = "";
			VersionNumber = "";

			m_ModbusTransID ++;

            int len = 11; // MBAP header + PDU
			byte[] bytebuff = new byte[len];

			bytebuff[0] = (byte)(m_ModbusTransID>>8);
			bytebuff[1] = (byte)m_ModbusTransID;
			bytebuff[2] = 0;
			bytebuff[3] = 0;
			bytebuff[4] = 0;	// length of PDU (in bytes)
			bytebuff[5] = 5;
			bytebuff[6] = 0;	// slave id
			bytebuff[7] = 0x2B;	// funtion code - 43 encapsulated Modbus Interface where type is 14 reads Device Info
			bytebuff[8] = 14;
			bytebuff[9] = 1;	// READ_DEVICE_ID_CODE = 01: Request to get the basic device information (stream access and individual objects)
			bytebuff[10] = 0;	// Object ID '00' = VendorName 


			LockModbus();

			int stat = Write(bytebuff, bytebuff.Length);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			bytebuff = new byte[256];

			stat = Read(bytebuff, 6);
			
			if (stat < 0)
			{
				UnlockModbus();
				return stat;
			}

			// Get Length from TCP Payload
			len = (((ushort)bytebuff[4])<<8) + bytebuff[5];

			if (len > bytebuff.Length - 6)
			{
				UnlockModbus();
				return -1;
			}

			stat = Read(bytebuff, len, 6);
			
			UnlockModbus();

			if (stat < 0)
			{
				return stat;
			}

			if (CheckForModbusException(bytebuff) < 0)
			{
				System.Console.WriteLine ("Modbus Exception");
				return -99;
			}

			//process data and separate names
			int end = 6 + len;	// End of received data
			int idx = 14;		// Skip a bunch of response bytes
			// Parsing starts at offset 14: that byte is taken as the object count, the next is
			// skipped as an object id, and the one after gives the first string's length. Each
			// check compares against end = 6 + len, the end of what was actually received, and
			// returns -1 instead of reading unreceived bytes.
			if (idx + 3 > end)
			{
				return -1;
			}
			int num_objects = bytebuff[idx++];	// Number of Objects

			idx++;	// Skip Object ID

			int slen = bytebuff[idx++];
			if (idx + slen > end)
			{
				return -1;
			}

			// A length byte of 5 takes the next 5 bytes as the string, then idx moves past them to
			// the next object id.
			ManufactName = Encoding.ASCII.GetString(bytebuff, idx, slen);

			idx += slen;
			// Two more bytes are needed: the object id and the string length.
			if (idx + 2 > end)
			{
				return -1;
			}
			idx++;	// Skip Object ID
			slen = bytebuff[idx++];
			if (idx + slen > end)
			{
				return -1;
			}
			ProductCode = Encoding.ASCII.GetString(bytebuff, idx, slen);

			idx += slen;

			if (idx + 2 > end)
			{
				return -1;
			}
			idx++;	// Skip Object ID
			slen = bytebuff[idx++];
			if (idx + slen > end)
			{
				return -1;
			}
			VersionNumber = Encoding.ASCII.GetString(bytebuff, idx, slen);

			return 0;
		}

		/// <summary>
		/// Offset 7 holds the reply's function code, and an exception reply has its top bit set;
		/// for example, 0x83 answers function 3.
		/// </summary>
		private int CheckForModbusException(byte[] buff)
		{
			if ((buff[7] & 0x80) != 0)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// One register, high byte first. For example, the bytes FF FE sum to 0xFFFE in int
		/// arithmetic, and the cast makes that -2.
		/// </summary>
		public int ReadModbusRegI16(int regid, ref short val)
		{
			byte[] buff = new byte[2];
			int stat = ReadModbusRegs(regid, buff);
            if (stat != 0)
            {
                return stat;
            }
			val = (short)((((short)buff[0])<<8) + buff[1]);
			return 0;
		}

		public int ReadModbusRegU16(int regid, ref ushort val)
		{
			byte[] buff = new byte[2];
			int stat = ReadModbusRegs(regid, buff);
            if (stat != 0)
            {
                return stat;
            }
			val = (ushort)((((ushort)buff[0])<<8) + buff[1]);
			return 0;
		}

		/// <summary>
		/// Two consecutive registers, the first holding the high 16 bits. For example, the bytes 00
		/// 01 00 02 give 65538.
		/// </summary>
		public int ReadModbusRegI32(int regid, ref Int32 val)
		{
			byte[] buff = new byte[4];
			int stat = ReadModbusRegs(regid, buff);
            if (stat != 0)
            {
                return stat;
            }
			val = (Int32)(((Int32)buff[0]<<24) + ((Int32)buff[1]<<16) + ((Int32)buff[2]<<8) + buff[3]);
			return 0;
		}
		public int ReadModbusRegU32(int regid, ref uint val)
		{
			byte[] buff = new byte[4];
			int stat = ReadModbusRegs(regid, buff);
            if (stat != 0)
            {
                return stat;
            }
			val = (uint)(((uint)buff[0]<<24) + ((uint)buff[1]<<16) + ((uint)buff[2]<<8) + buff[3]);
			return 0;
		}

		/// <summary>
		/// High byte first, so -2 is sent as FF FE in one register.
		/// </summary>
		public int WriteModbusRegI16(int regid, short val)
		{
			byte[] buff = new byte[2];
			buff[0] = (byte)(val>>8);
			buff[1] = (byte)val;
			return WriteModbusRegs(regid, buff);
		}

		public int WriteModbusRegU16(int regid, ushort val)
		{
			byte[] buff = new byte[2];
			buff[0] = (byte)(val>>8);
			buff[1] = (byte)val;
			return WriteModbusRegs(regid, buff);
		}

		/// <summary>
		/// Fills two registers: the high word goes to regid and the low word to regid + 1.
		/// </summary>
		public int WriteModbusRegI32(int regid, Int32 val)
		{
			byte[] buff = new byte[4];
			buff[0] = (byte)(val>>24);
			buff[1] = (byte)(val>>16);
			buff[2] = (byte)(val>>8);
			buff[3] = (byte)val;
			return WriteModbusRegs(regid, buff);
		}

		public int WriteModbusRegU32(int regid, uint val)
		{
			byte[] buff = new byte[4];
			buff[0] = (byte)(val>>24);
			buff[1] = (byte)(val>>16);
			buff[2] = (byte)(val>>8);
			buff[3] = (byte)val;
			return WriteModbusRegs(regid, buff);
		}

        // Read an EPA Message
        // Return < 0 if timeout or error
        // Otherwise, return 0
        public int ReadMsg(EPAMsg msg)
        {
            // The header is read low byte first, the command and then the payload length. For
            // example, 02 01 05 00 gives command 0x0102 and length 5. The command is set on msg
            // even if the header read failed; buff1 is then all zero, so the command is 0 and no
            // payload is read. Returns a negative value on error, otherwise 0.
            byte[] buff1 = new byte[4];

            int stat = Read(buff1, 4);

            ushort cmd = (ushort)(buff1[0] + (buff1[1] << 8));
            msg.SetCmd(cmd);

            int len = (ushort)(buff1[2] + (buff1[3] << 8));

            if (stat >= 0 && len > 0 )
            {
                buff1 = new byte[len];
                stat = Read(buff1, len);
                msg.SetData(buff1);
                return stat;
            }
            else
            {
				// With no payload or a failed header read, msg's data is set to null rather than
				// left holding an earlier payload.
				msg.SetData(null);
                return stat;
            }
        }
    }  // close class G3Client

    /// <summary>
    /// TCP/IP network client with a configurable timeout in milliseconds.
    /// </summary>
    public class TcpClientWithTimeout
    {
        /// <summary>
        /// Set once by the constructor and read by both connect methods.
        /// </summary>
        protected string _hostname;
        protected int _port;
        protected int _timeout_milliseconds;
        protected TcpClient connection;
        protected bool connected;
        protected Exception exception;

        /// <summary>
        /// Prepares a new TCP connection to the specified host on the specified port,
        /// with a user defined timeout in milliseconds.
        /// </summary>
        /// <param name="hostname"></param>
        /// <param name="port"></param>
        /// <param name="timeout_milliseconds"></param>
        public TcpClientWithTimeout(string hostname, int port, int timeout_milliseconds)
        {
            _hostname = hostname;
            _port = port;
            _timeout_milliseconds = timeout_milliseconds;
        }

        /// <summary>
        /// Creates the connection with the specified timeout.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="T:System.TimeoutException">Thrown when the TCP connection times out</exception>
        public TcpClient Connect()
        {
            connected = false;
            connection = new TcpClient();

            // Starts an asynchronous connect and waits on its handle for at most the timeout. If
            // the wait expires, the client is closed and TimeoutException is thrown. Otherwise
            // EndConnect completes the connection and rethrows any connection error.
            IAsyncResult result = connection.BeginConnect(_hostname, _port, null, null);

            var wait_handle = result.AsyncWaitHandle;

            try
            {
                if (!result.AsyncWaitHandle.WaitOne(TimeSpan.FromMilliseconds(_timeout_milliseconds), false))
                {
                    connection.Close();
                    throw new TimeoutException();
                }

                connection.EndConnect(result);
            }
            finally

            {
                connected = true;
                // The wait handle is closed on both the success and the failure path.
                wait_handle.Close();
            }

            return connection;
        }

        /// <summary>
        /// Connect to the server.
        /// </summary>
        protected void BeginConnect()
        {
            // A blocking connect with no timeout; any error is stored in exception instead of
            // being thrown, and connected stays false.
            try
            {
                connection = new TcpClient();
                connection.Connect(_hostname, _port);
                connected = true;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
        }
    }
}
