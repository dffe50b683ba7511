/*
 * Carries device messages over a Crestron UDPServer and splits incoming data into lines for a
 * listener. The constructors create the server and the lock. Start clears the receive buffer,
 * enables the server, arms one asynchronous receive and records the port the server reports. Each
 * receive callback appends the new bytes under the lock and hands each line ending in a carriage
 * return, plus any leftover bytes, to the listener's ProcessResponse; it then arms the next
 * receive. Failures in Start, Stop, Restart, sending and receiving go to the listener's Debug
 * method and are not thrown, while constructor failures are printed to the console and rethrown.
 */
using System;
using System.Net.Sockets;

using Crestron.SimplSharp;
using Crestron.SimplSharp.CrestronSockets;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.Transport
{
    public class UDPTransportComm : IUDPTransport
    {
        /// <summary>
        /// Buffer size given to the UDPServer at construction.
        /// </summary>
        private const Int32 MAX_BUFFER = 1024;

        private string remoteIP;
        private int remotePort;
        private int localPort;
        public int LocalPort { get { return this.localPort; } private set { this.localPort = value; } }
        private ITransportListener listener;
        private ByteBuffer buffer;
        private UDPServer server;

        /// <summary>
        /// Taken by ReceiveData around all its work on buffer, so callbacks append and split one at
        /// a time.
        /// </summary>
        private CCriticalSection myLock = null;

        /// <summary>
        /// If anything here fails, the message is printed to the console and the exception is
        /// rethrown, so no instance is returned.
        /// </summary>
        public UDPTransportComm(ITransportListener listener, string remoteIP, int remotePort, int localPort)
        {
            try
            {
                this.listener = listener;
                this.remoteIP = remoteIP;
                this.remotePort = remotePort;
                this.localPort = localPort;
                this.buffer = new ByteBuffer();
                server = new UDPServer(this.remoteIP, this.localPort, UDPTransportComm.MAX_BUFFER, this.remotePort);
                myLock = new CCriticalSection();

            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("UDPComm.Constructor.Exception.{0}", ex.Message));
                throw;
            }
        }

        public UDPTransportComm(ITransportListener listener, string remoteIP, int remotePort)
        {
            try
            {
                this.listener = listener;
                this.remoteIP = remoteIP;
                this.remotePort = remotePort;
                this.buffer = new ByteBuffer();
                // Local port 0 is passed here. Start later copies the port the server reports into
                // LocalPort.
                this.server = new UDPServer(this.remoteIP, 0, UDPTransportComm.MAX_BUFFER, this.remotePort);
                myLock = new CCriticalSection();
            }
            catch(Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("UDPComm.Constructor.Exception.{0}", ex.Message));
                throw;
            }
        }

        public void Start()
        {
            try
            {
                // Discards any partial data left from an earlier session before receiving resumes.
                this.Reset();

                if(server != null)
                {
                    this.server.EnableUDPServer();

                    // Only one receive is armed at a time; ReceiveData arms the next one in its
                    // finally block.
                    this.server.ReceiveDataAsync(ReceiveData);

                    // Read after enabling, so LocalPort holds the port the server reports once it
                    // is running.
                    this.LocalPort = this.server.PortNumber;
                }
                    
            }
            catch(Exception ex)
            {
                this.Debug(String.Format("UDPComm.Start.Exception.{0}", ex.Message));
                
            }
        }

        public void Stop()
        {
            try
            {
                this.Reset();

                if(this.server != null)
                    this.server.DisableUDPServer();
            }
            catch (Exception ex)
            {
                this.Debug(String.Format("UDPComm.Stop.Exception.{0}", ex.Message));
            }
        }

        public void Restart()
        {
            try
            {
                // Stop and Start each catch their own exceptions, so Start still runs when
                // stopping fails.
                this.Stop();

                this.Start();
            }
            catch(Exception ex)
            {
                this.Debug(String.Format("UDPComm.Restart.Exception.{0}", ex.Message));
            }
        }

        public void SendMessage(ByteBuffer message)
        {
            try
            {
                // A null message is skipped without any report; otherwise the buffer's bytes go
                // out through SendData.
                if(message != null)
                {
                    byte[] _message = message.ToArray();
                    this.server.SendData(_message, _message.Length);
                }
                
            }
            catch (Exception ex)
            {
                this.Debug(String.Format("UDPComm.SendMessage.Exception.{0}", ex.Message));
            }
        }

        private void Reset()
        {
            try
            {
                // A new buffer replaces the old one instead of clearing it.
                buffer = new ByteBuffer();
            }
            catch (Exception ex)
            {
                this.Debug(String.Format("UDPComm.Reset.Exception.{0}", ex.Message));
            }
        }

        /// <summary>
        /// Runs for each completed receive, with the count of bytes read into
        /// sender.IncomingDataBuffer.
        /// </summary>
        private void ReceiveData(UDPServer sender, int byteReceived)
        {
            
            try
            {
                
                myLock.Enter();

                // An empty receive returns early, but the finally block still releases the lock
                // and arms the next receive.
                if (byteReceived == 0)
                    return;

                if (buffer == null) buffer = new ByteBuffer();
                buffer.Append(sender.IncomingDataBuffer, byteReceived);

                // Each pass removes either a terminated line or all remaining bytes, so the loop
                // ends with the buffer empty.
                while(buffer.Length() > 0)
                {


                    // Both terminators are searched because replies may end in CRLF or a bare CR.
                    // A line ends at the first CR, and an LF right after it is removed with it.
                    int indexCRLF = buffer.IndexOf("\r\n");
                    int indexCR = buffer.IndexOf("\r");
                    
                    if (indexCRLF >= 0 || indexCR >= 0)
                    {
                        // The terminator length is 2 for CRLF and 1 for a bare CR.
                        int terminatorLength = (indexCRLF == indexCR ? 2 : 1);
                        // Takes the bytes before the first CR. For example, "ACK ID 1\r\nACK PP 1
                        // 1\r" is handled in two passes. First both indexes are 8, so "ACK ID 1"
                        // goes out and 10 bytes are deleted. Then only a bare CR at 10 is found,
                        // so "ACK PP 1 1" goes out and 11 bytes are deleted.
                        ByteBuffer _message = buffer.SubByteBuffer(0, indexCR);
                        this.Debug(String.Format("DataReceived: {0}", _message));

                        buffer.Delete(0, indexCR + terminatorLength);

                        // The listener runs while the lock is held and before the next receive is
                        // armed, so a slow ProcessResponse holds up further input.
                        if (listener != null)
                            listener.ProcessResponse(_message);
                    }
                    else
                    {
                        // Bytes with no CR are passed on at once as a message of their own, not
                        // kept for the next datagram. So a line split over two datagrams reaches
                        // the listener in two pieces.
                        if (buffer.Length() > 0)
                        {
                            ByteBuffer _message = buffer.SubByteBuffer(0, buffer.Length());
                            this.Debug(String.Format("DataReceived: {0}", _message));
                            buffer.Delete(0, buffer.Length());

                            if (listener != null)
                                listener.ProcessResponse(_message);
                        }
                        else
                            break;
                            
                    }
                }

                this.buffer.Clear();
                
            }
            catch(Exception ex)
            {
                this.Debug(String.Format("UDPComm.ReceiveData.Exception.{0}", ex.Message));
            }
            finally
            {
                // Runs on every path, including the early return and any caught exception, so each
                // callback releases the lock and arms the next receive.
                myLock.Leave();
                server.ReceiveDataAsync(ReceiveData);
            }

        }

        /// <summary>
        /// Forwards the message to the listener when one is set; with no listener, the message is
        /// dropped.
        /// </summary>
        private void Debug(String msg)
        {
            if (this.listener != null)
                listener.Debug(msg);
        }
    }
}
