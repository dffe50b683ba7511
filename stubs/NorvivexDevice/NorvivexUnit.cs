// Stand-in for a Norvivex EXML unit, which is not here: it listens on 127.0.0.1, keeps the unit's
// state and answers each command line to its sender in the forms that NorvivexEXMLSeriesLib's
// parsers read. Program.cs runs it as a console program; the tests start the class.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace NorvivexDevice
{
    public class NorvivexUnit
    {
        private const ushort MAX_GAIN = 1750;
        private const ushort PRESETS = 10;
        private static readonly string[] EVENT_TYPES = { "RISE", "FALL", "BOTH", "OFF" };

        private object sync = new object();
        private Socket socket;
        private bool running = true;
        private ushort[] gains = new ushort[4];
        private ushort[] phantomPower = new ushort[4];
        private ushort[] outputs = new ushort[8];
        private ushort[] inputs = new ushort[8];
        private string[] events = { "OFF", "OFF", "OFF", "OFF", "OFF", "OFF", "OFF", "OFF" };
        private EndPoint eventAddress;
        private Dictionary<ushort, ushort[][]> presets = new Dictionary<ushort, ushort[][]>();

        private int _port;
        public int Port { get { return this._port; } private set { this._port = value; } }

        /// <summary>
        /// Port 0 listens on any free port, which Port gives.
        /// </summary>
        public NorvivexUnit(int Port)
        {
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            this.socket.Bind(new IPEndPoint(IPAddress.Loopback, Port));
            this.Port = ((IPEndPoint)this.socket.LocalEndPoint).Port;
            new Thread(this.Listen) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            this.running = false;
            this.socket.Close();
        }

        /// <summary>
        /// Sets logic input Input, and sends "EVNT GPIi=s" to the kept address when the input's
        /// event type fires for that edge.
        /// </summary>
        public void SetLogicInput(ushort Input, ushort State)
        {
            EndPoint _address;
            lock (this.sync)
            {
                ushort _previous = this.inputs[Input - 1];
                this.inputs[Input - 1] = State;
                string _type = this.events[Input - 1];
                if (_previous == State || this.eventAddress == null || (_type != "BOTH" && _type != (State == 1 ? "RISE" : "FALL")))
                    return;
                _address = this.eventAddress;
            }
            this.Send(String.Format("EVNT GPI{0}={1}", Input, State), _address);
        }

        private void Listen()
        {
            byte[] _buffer = new byte[1024];
            while (this.running)
            {
                try
                {
                    EndPoint _sender = new IPEndPoint(IPAddress.Any, 0);
                    int _length = this.socket.ReceiveFrom(_buffer, ref _sender);
                    foreach (string _command in Encoding.ASCII.GetString(_buffer, 0, _length).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string _reply;
                        lock (this.sync)
                            _reply = this.Execute(_command.Split(' '));
                        this.Send(_reply != null ? _reply : "NACK " + _command, _sender);
                    }
                }
                catch (Exception ex)
                {
                    if (this.running)
                        Console.WriteLine("NorvivexUnit.Listen.Exception.{0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// Gives the reply to a command, or null for one that is unknown or out of range.
        /// </summary>
        private string Execute(string[] Fields)
        {
            ushort _number;
            switch (Fields[0])
            {
                case "VERSION":
                    return Fields.Length == 1 ? "ACK VERSION 1.0.0" : null;
                case "FU":
                    if (Fields.Length != 1)
                        return null;
                    Console.WriteLine("FOUND");
                    return "ACK FU";
                case "ID":
                    return Fields.Length == 2 && Number(Fields[1], 0, 1, out _number) ? "ACK ID " + _number : null;
                case "IG":
                    return Fields.Length == 3 ? Value(Fields, this.gains, MAX_GAIN) : null;
                case "PP":
                    return Fields.Length == 3 ? Value(Fields, this.phantomPower, 1) : null;
                case "WLO":
                    return Fields.Length == 3 && Fields[2] != "Q" ? Value(Fields, this.outputs, 1) : null;
                case "RLO":
                    return Fields.Length == 2 ? Value(Fields, this.outputs, 1) : null;
                case "RLI":
                    return Fields.Length == 2 ? Value(Fields, this.inputs, 1) : null;
                case "EVNT":
                    if (Fields.Length != 3 || !Number(Fields[1], 1, this.inputs.Length, out _number) || Array.IndexOf(EVENT_TYPES, Fields[2]) < 0)
                        return null;
                    this.events[_number - 1] = Fields[2];
                    return "ACK " + String.Join(" ", Fields);
                case "SASIP":
                    IPEndPoint _address;
                    if (Fields.Length != 2 || !IPEndPoint.TryParse(Fields[1], out _address))
                        return null;
                    this.eventAddress = _address;
                    return "ACK " + String.Join(" ", Fields);
                case "SAVE":
                    if (Fields.Length != 2 || !Number(Fields[1], 1, PRESETS, out _number))
                        return null;
                    this.presets[_number] = new ushort[][] { (ushort[])this.gains.Clone(), (ushort[])this.phantomPower.Clone(), (ushort[])this.outputs.Clone() };
                    return "ACK SAVE " + _number;
                case "LOAD":
                    if (Fields.Length != 2 || !Number(Fields[1], 1, PRESETS, out _number))
                        return null;
                    ushort[][] _preset;
                    if (this.presets.TryGetValue(_number, out _preset))
                    {
                        _preset[0].CopyTo(this.gains, 0);
                        _preset[1].CopyTo(this.phantomPower, 0);
                        _preset[2].CopyTo(this.outputs, 0);
                    }
                    return "ACK LOAD " + _number;
            }
            return null;
        }

        /// <summary>
        /// "CMD n v" sets value n and "CMD n Q" or "CMD n" reads it; both answer "ACK CMD n v".
        /// </summary>
        private static string Value(string[] Fields, ushort[] Values, ushort Max)
        {
            ushort _index, _value;
            if (!Number(Fields[1], 1, Values.Length, out _index))
                return null;
            if (Fields.Length == 3 && Fields[2] != "Q")
            {
                if (!Number(Fields[2], 0, Max, out _value))
                    return null;
                Values[_index - 1] = _value;
            }
            return String.Format("ACK {0} {1} {2}", Fields[0], _index, Values[_index - 1]);
        }

        private static bool Number(string Text, int Min, int Max, out ushort Value)
        {
            return UInt16.TryParse(Text, out Value) && Value >= Min && Value <= Max;
        }

        private void Send(string Line, EndPoint To)
        {
            this.socket.SendTo(Encoding.ASCII.GetBytes(Line + "\r\n"), To);
        }
    }
}
