// The console program of the unit's stand-in: "NorvivexDevice [PORT]" listens on 127.0.0.1 (port 0
// or none: any free port, which it prints), and a line "gpi i s" on standard input sets logic
// input i to s.
using System;
using System.Threading;

namespace NorvivexDevice
{
    public class Program
    {
        public static void Main(string[] Args)
        {
            NorvivexUnit _unit = new NorvivexUnit(Args.Length > 0 ? Int32.Parse(Args[0]) : 0);
            Console.WriteLine("Listening on 127.0.0.1:{0}", _unit.Port);

            string _line;
            while ((_line = Console.ReadLine()) != null)
            {
                string[] _fields = _line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ushort _input, _state;
                if (_fields.Length == 3 && _fields[0] == "gpi" && UInt16.TryParse(_fields[1], out _input) && _input >= 1 && _input <= 8 && UInt16.TryParse(_fields[2], out _state) && _state <= 1)
                    _unit.SetLogicInput(_input, _state);
                else
                    Console.WriteLine("Usage: gpi INPUT STATE");
            }

            // Standard input has ended: go on answering until the program is stopped.
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
