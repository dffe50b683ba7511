// Stand-in for the Crestron SDK's UDPServer (Crestron.SimplSharp.CrestronSockets), the host
// framework that no registry here serves: the members that UDPTransportComm calls, on real UDP
// sockets.
using System;
using System.Net;
using System.Net.Sockets;

namespace Crestron.SimplSharp.CrestronSockets
{
    public delegate void UDPServerReceiveCallback(UDPServer Server, int NumberOfBytesReceived);

    public class UDPServer
    {
        private IPEndPoint remoteEndPoint;
        private int localPort;
        private Socket socket;

        private byte[] _incomingDataBuffer;
        public byte[] IncomingDataBuffer { get { return this._incomingDataBuffer; } private set { this._incomingDataBuffer = value; } }
        private int _portNumber;
        public int PortNumber { get { return this._portNumber; } private set { this._portNumber = value; } }

        /// <summary>
        /// LocalPort 0 binds any free port, which PortNumber gives once the server is enabled.
        /// </summary>
        public UDPServer(string RemoteAddress, int LocalPort, int BufferSize, int RemotePort)
        {
            this.remoteEndPoint = new IPEndPoint(IPAddress.Parse(RemoteAddress), RemotePort);
            this.localPort = LocalPort;
            this.PortNumber = LocalPort;
            this.IncomingDataBuffer = new byte[BufferSize];
        }

        public void EnableUDPServer()
        {
            Socket _socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            _socket.Bind(new IPEndPoint(IPAddress.Any, this.localPort));
            this.PortNumber = ((IPEndPoint)_socket.LocalEndPoint).Port;
            this.socket = _socket;
        }

        public void DisableUDPServer()
        {
            Socket _socket = this.socket;
            this.socket = null;
            if (_socket != null)
                _socket.Close();
        }

        /// <summary>
        /// Receives one datagram into IncomingDataBuffer and calls back with its length, or with 0
        /// on a socket error. Nothing is called back when the server was disabled meanwhile.
        /// </summary>
        public void ReceiveDataAsync(UDPServerReceiveCallback Callback)
        {
            Socket _socket = this.socket;
            if (_socket == null)
                return;

            _socket.ReceiveAsync(new ArraySegment<byte>(this.IncomingDataBuffer), SocketFlags.None).ContinueWith(x =>
            {
                if (_socket == this.socket)
                    Callback(this, x.IsCompletedSuccessfully ? x.Result : 0);
            });
        }

        public void SendData(byte[] Data, int Length)
        {
            this.socket.SendTo(Data, 0, Length, SocketFlags.None, this.remoteEndPoint);
        }
    }
}
