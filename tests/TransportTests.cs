/*
 * Sends raw datagrams from a loopback UdpClient to UDPTransportComm and checks that the listener,
 * which is the test itself, gets each line separately. Either a carriage return or CR LF ends a
 * line, and trailing text with no terminator is still delivered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;

using CCI.SimplSharp.Library.IO.Common;
using NorvivexEXMLSeriesLib.Transport;
using Xunit;

namespace Tests
{
    public class TransportTests : ITransportListener
    {
        /// <summary>
        /// Starts empty for each theory case, because xUnit builds a new instance for each.
        /// </summary>
        private BlockingCollection<string> lines = new BlockingCollection<string>();

        void ITransportListener.ProcessResponse(ByteBuffer msg)
        {
            this.lines.Add(msg.ToString());
        }

        void ITransportListener.Debug(string msg)
        {
        }

        [Theory]
        [InlineData("A\r", "A")]
        [InlineData("A\r\n", "A")]
        [InlineData("A\rB\r\nC\r", "A|B|C")]
        [InlineData("A\r\nB", "A|B")]
        public void DatagramReachesTheListenerAsLines(string Datagram, string Lines)
        {
            // Port 0 lets the OS choose a free port, which becomes the transport's remote port,
            // while the datagram is sent to the transport's own LocalPort.
            using (UdpClient _device = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UDPTransportComm _transport = new UDPTransportComm(this, "127.0.0.1", ((IPEndPoint)_device.Client.LocalEndPoint).Port);
                _transport.Start();
                byte[] _datagram = Encoding.ASCII.GetBytes(Datagram);
                _device.Send(_datagram, _datagram.Length, new IPEndPoint(IPAddress.Loopback, _transport.LocalPort));

                List<string> _received = new List<string>();
                string _line;
                // Stops at the expected number of lines or when none arrives within 5 seconds, so
                // a missing line fails the comparison instead of hanging.
                while (_received.Count < Lines.Split('|').Length && this.lines.TryTake(out _line, TimeSpan.FromSeconds(5)))
                    _received.Add(_line);
                // Stopped before comparing, so the transport is closed whether or not the lines
                // match.
                _transport.Stop();
                Assert.Equal(Lines, String.Join("|", _received));
            }
        }
    }
}
