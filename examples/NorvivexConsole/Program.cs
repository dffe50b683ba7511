/*
 * Parses four arguments, creates processor 1 with console printing hooked to its events and
 * initializes it. Its initialization handler creates and configures channels 1 to 4. Standard
 * input is then read line by line: the first word picks a command and the remaining words are
 * taken as ushort values that select a channel or give a value, until input ends or a line is
 * exactly "quit". Any malformed command prints the command list instead of stopping the program.
 */
using System;

using NorvivexEXMLSeriesLib.Components;

namespace NorvivexConsole
{
    /// <summary>
    /// Does the SIMPL+ module's part: "NorvivexConsole DEVICE_IP DEVICE_PORT EVENT_IP ENABLE_EVENTS"
    /// creates processor 1 and, once it reports initialization, channels 1 to 4, prints every
    /// event, and reads commands from standard input.
    /// </summary>
    public class Program
    {
        private const string COMMANDS = "gain C V | phantom C S | output C I S | refresh C | identify S | find | save P | load P | quit";

        /// <summary>
        /// Slot i-1 holds channel i. The slots stay null if initialization never completes, and a
        /// channel command then throws and prints the command list.
        /// </summary>
        private static NorvivexChannel[] channels = new NorvivexChannel[4];

        public static void Main(string[] Args)
        {
            if (Args.Length != 4)
            {
                Console.WriteLine("Usage: NorvivexConsole DEVICE_IP DEVICE_PORT EVENT_IP ENABLE_EVENTS");
                return;
            }

            NorvivexProcessor _processor = new NorvivexProcessor();
            _processor.OnCommunicatingChange += (s, e) => Console.WriteLine("Communicating {0}", e.Payload);
            _processor.OnDebug += (s, e) => Console.WriteLine("Debug {0}", e.Payload);
            _processor.OnIdentifyStateChange += (s, e) => Console.WriteLine("IdentifyState {0}", e.Payload);
            _processor.OnInitializationChange += (s, e) =>
            {
                Console.WriteLine("Initialization {0}", e.Payload);
                // Channels are created here because Initialize raises this only after adding the
                // processor to the lookup list, so Configure(1, ...) can find it.
                for (ushort i = 1; i <= channels.Length; i++)
                {
                    NorvivexChannel _channel = new NorvivexChannel();
                    // A copy is needed because the for variable is shared by every iteration.
                    // Without it, each handler would print 5, the value of i after the loop ends.
                    ushort _number = i;
                    _channel.OnInputGainChange += (x, y) => Console.WriteLine("Channel {0} InputGain {1}", _number, y.Payload);
                    _channel.OnPhantomPowerChange += (x, y) => Console.WriteLine("Channel {0} PhantomPower {1}", _number, y.Payload);
                    _channel.OnLogicOutputChange += (x, y) => Console.WriteLine("Channel {0} LogicOutput {1} {2}", _number, y.Index, y.Payload);
                    _channel.OnLogicInputChange += (x, y) => Console.WriteLine("Channel {0} LogicInput {1}", _number, y.Payload);
                    _channel.Configure(1, _number);
                    channels[i - 1] = _channel;
                }
            };
            // A port or flag that is not a number throws FormatException here. That ends the
            // program before the processor is initialized.
            _processor.Initialize(1, Args[0], UInt16.Parse(Args[1]), Args[2], UInt16.Parse(Args[3]));

            Console.WriteLine(COMMANDS);
            string _line;
            while ((_line = Console.ReadLine()) != null && _line != "quit")
            {
                try
                {
                    string[] _fields = _line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    // Every field is converted, including the command word, which becomes 0. A
                    // word that is not a number becomes 0, so "gain 2 x" sets channel 2's gain to
                    // 0.
                    ushort[] _values = Array.ConvertAll(_fields, x => UInt16.TryParse(x, out ushort _value) ? _value : (ushort)0);
                    // An empty line gives "", which falls to the default and prints the command
                    // list.
                    switch (_fields.Length > 0 ? _fields[0] : "")
                    {
                        // Channel 0 gives index -1, and too few fields run past _values. Both
                        // throw, and the catch prints the command list.
                        case "gain": channels[_values[1] - 1].SetInputGain(_values[2]); break;
                        case "phantom": channels[_values[1] - 1].SetPhantomPower(_values[2]); break;
                        case "output": channels[_values[1] - 1].SetLogicOutput(_values[2], _values[3]); break;
                        case "refresh": channels[_values[1] - 1].Refresh(); break;
                        case "identify": _processor.Identify(_values[1]); break;
                        case "find": _processor.FindUnit(); break;
                        case "save": _processor.SavePreset(_values[1]); break;
                        case "load": _processor.LoadPreset(_values[1]); break;
                        default: Console.WriteLine(COMMANDS); break;
                    }
                }
                catch (Exception)
                {
                    Console.WriteLine(COMMANDS);
                }
            }
        }
    }
}
