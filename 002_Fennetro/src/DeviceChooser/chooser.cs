/*
 * Opens a numbered COM port and runs a handshake on a background thread to decide whether a device
 * answers there. The constructor opens the port and starts device_loop, which calls the
 * overridable connection_loop, sets bo_Connected only when it returns 0, then closes the port.
 * alcoplus supplies the handshake by matching 0xa8-delimited replies against expected frames.
 * end_search clears the flags the loops poll, closes the port and stops the thread.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace DeviceChooser
{
    class device
    {
        protected bool bo_Connected;
        protected Thread Thr_Connection;
        public bool bo_connected
        {
            get { return bo_Connected; }
        }

        protected bool bo_stayConnected = true;
        protected bool bo_stayAlive = true;
        protected SerialPort comPort = new SerialPort();

        /// <summary>
        /// Static, so all device instances share one lock and their end_search calls run one at a
        /// time.
        /// </summary>
        protected static Object block = new Object();

        /// <summary>
        /// number becomes the port name, e.g. 3 gives "COM3"; timeout is the read timeout in
        /// milliseconds. If configuring or opening the port throws, end_search runs and the thread
        /// never starts.
        /// </summary>
        public device(int number, int baud, int timeout)
        {
            comPort.PortName = "COM" + number.ToString();
            Thr_Connection = new Thread(device_loop);
            try
            {
                comPort.BaudRate = baud;
                comPort.ReadTimeout = timeout;
                comPort.Open();
                comPort.DiscardInBuffer();
                bo_Connected = false;
                bo_stayConnected = true;
                Thr_Connection.Start();
            }
            catch
            {
                end_search();
            }
        }

        /// <summary>
        /// Clears the flags first so a running loop can exit; the 100 ms sleep gives it time to
        /// leave its current step before the port is closed.
        /// </summary>
        public void end_search()
        {
            lock (block)
            {
                bo_stayConnected = false;
                bo_stayAlive = false;
                bo_Connected = false;
                Thread.Sleep(100);
                comPort.Close();
            }
            Thr_Connection.Abort();
        }

        /// <summary>
        /// Success comes only from a 0 return of connection_loop; the finally closes the port
        /// whatever the outcome and ignores close errors.
        /// </summary>
        protected void device_loop()
        {
            try
            {
                if (connection_loop() == 0)
                {
                    bo_Connected = true;
                }
            }
            finally
            {
                if (comPort.IsOpen)
                {
                    try
                    {
                        comPort.Close();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// The base version returns failure, so a plain device never becomes connected.
        /// </summary>
        protected virtual int connection_loop()
        {
            return 1;
        }
        protected virtual void command_loop()
        {
            return;
        }
        /// <summary>
        /// A timeout or other read error yields 0x00, which cannot be told apart from a real zero
        /// byte.
        /// </summary>
        protected virtual byte get_byte()
        {
            byte bytMessage;
            try
            {
                bytMessage = (byte)comPort.ReadByte();
            }
            catch (Exception)
            {
                bytMessage = 0x00;
                return (bytMessage);
            }
            return (bytMessage);
        }

    }

    class alcoplus : device
    {
        private byte[] byA_connect = null;
        private byte[] byA_connect_reply = 
        { 
            0xa8, 0x00, 0x02, 0x00, 0x02, 0xa8 
        };
        private byte[] byA_command = 
        { 
            0xA8, 0x01, 0x00, 0x01, 0xA8 
        };
        private byte[] byA_command_reply = 
        { 
            0xA8, 0x00, 0x01, 0x00, 0x01, 0xA8 
        };

        /// <summary>
        /// type picks the connect frame; a type outside 1 to 4 leaves byA_connect null, and
        /// send_message then catches the resulting exception, so nothing is written.
        /// </summary>
        public alcoplus(int number, byte type)
            : base(number, 115200, 10)
        {
            switch (type)
            {
                case 0x01: byA_connect = new byte[] { 0xa8, 0x02, 0x01, 0x02, 0x03, 0xa8 }; break;
                case 0x02: byA_connect = new byte[] { 0xa8, 0x02, 0x02, 0x06, 0x04, 0xa8 }; break;
                case 0x03: byA_connect = new byte[] { 0xa8, 0x02, 0x03, 0x06, 0x05, 0xa8 }; break;
                case 0x04: byA_connect = new byte[] { 0xa8, 0x02, 0x04, 0x02, 0x06, 0xa8 }; break;
                default: break;
            }
        }

        /// <summary>
        /// Retries a write-then-read round about every 150 ms; returns 0 on a reply equal to
        /// byA_connect_reply, and 1 if BytesToRead throws or bo_stayConnected is cleared.
        /// </summary>
        protected override int connection_loop()
        {
            byte[] byA_compare;
            int nOK;
            int nAvailableBytes;

            do
            {
                // read back
                try
                {
                    // Counted before this round's send, so a reply is read in the round after it
                    // arrived.
                    nAvailableBytes = comPort.BytesToRead;
                }
                catch (Exception)
                {
                    return (1);
                }

                // do the reading and writing
                nOK = 0;
                send_message(byA_connect);
                Thread.Sleep(100);
                if (nAvailableBytes > 0)
                {
                    byA_compare = read_message();
                    if (byA_compare.Length == byA_connect_reply.Length)
                    {
                        for (int i = 0; i < byA_connect_reply.Length; i++)
                        {
                            if (byA_compare[i] == byA_connect_reply[i])
                            {
                                nOK++;
                            }
                        }
                        if (nOK == byA_connect_reply.Length)
                        {
                            return (0);
                        }
                    }
                }
                Thread.Sleep(50);
            } while (bo_stayConnected);
            return(1);
        }

        /// <summary>
        /// Sends byA_command about every 550 ms; stops when a 6-byte reply differs from
        /// byA_command_reply, when bo_stayAlive is cleared, or on any exception. Replies of other
        /// lengths and silent rounds keep it going.
        /// </summary>
        protected override void command_loop()
        {
            byte[] byA_compare;
            int nEqualBytes;

            try
            {
                // do the reading and writing
                bo_Connected = true;
                while (true)
                {
                    nEqualBytes = 0;
                    comPort.DiscardInBuffer();
                    if (!bo_stayAlive)
                    {
                        break;
                    }
                    send_message(byA_command);
                    Thread.Sleep(50);
                    if (comPort.BytesToRead > 0)
                    {
                        byA_compare = read_message();
                        if (byA_compare.Length == byA_command_reply.Length)
                        {
                            for (int i = 0; i < byA_command_reply.Length; i++)
                            {
                                if (byA_compare[i] == byA_command_reply[i])
                                {
                                    nEqualBytes++;
                                }
                            }
                            if (nEqualBytes != 6)
                            {
                                break;
                            }
                        }
                    }
                    if (!bo_stayAlive)
                    {
                        break;
                    }
                    Thread.Sleep(500);
                }
            }
            catch { }
        }
        /// <summary>
        /// Returns an empty array if the first byte is not 0xa8; otherwise grows the array a byte
        /// at a time until another 0xa8 arrives or i reaches 50, so at most 51 bytes. E.g. a8 00 02
        /// 00 02 a8 stops at i = 5 with length 6. Timeouts read as 0x00, so a silent port costs 50
        /// reads, about 500 ms.
        /// </summary>
        byte[] read_message()
        {
            byte[] response = new byte[1];
            response[0] = get_byte();
            if (response[0] != 0xa8)
            {
                return new byte[0];
            }
            UInt16 i = 0;
            do
            {
                i++;
                Array.Resize(ref response, i + 1);
                response[i] = get_byte();
            }
            while ((response[i] != 0xa8) && (i < 50));
            return response;
        }
        private int send_message(byte[] command)
        {
            try
            {
                comPort.Write(command, 0, command.Length);
            }
            catch (Exception) { }
            return 1;
        }
    }
}
