/*
 * Drives NorvivexProcessor and NorvivexChannel against a NorvivexUnit on loopback, turning every
 * event into a text line that a test then waits for. Each test calls Start, which hooks the
 * processor's events and blocks until communication is reported. It then builds channels whose
 * handlers tag each event with the channel's number. Events go both to a log, kept whole for
 * absence checks, and to a queue that Expect consumes in arrival order. Dispose stops the unit
 * after every test.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

using NorvivexDevice;
using NorvivexEXMLSeriesLib.Components;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each job through NorvivexProcessor and NorvivexChannel, against the unit's stand-in on
    /// 127.0.0.1. Every event is logged as text, as the console example prints it.
    /// </summary>
    public class ProcessorTests : IDisposable
    {
        /// <summary>
        /// Shared across instances, and xUnit builds a new instance per test, so each test takes
        /// the next value (101 for the first) as its own id.
        /// </summary>
        private static int nextID = 100;

        private NorvivexUnit unit = new NorvivexUnit(0);
        private NorvivexProcessor processor = new NorvivexProcessor();
        private ushort id = (ushort)Interlocked.Increment(ref nextID);
        /// <summary>
        /// Keeps every event for the DoesNotContain checks, because Expect removes what it reads
        /// from events.
        /// </summary>
        private ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        private BlockingCollection<string> events = new BlockingCollection<string>();

        public void Dispose()
        {
            this.unit.Stop();
        }

        private void Add(string Event)
        {
            this.log.Enqueue(Event);
            this.events.Add(Event);
        }

        /// <summary>
        /// Takes events until one equals Event and drops any others on the way, so a later Expect
        /// only sees events that came after this match, and events arriving in another order fail
        /// the test.
        /// </summary>
        private void Expect(string Event, int Seconds = 5)
        {
            // The wait shrinks to the time left before this deadline and is clamped at zero, so
            // TryTake never gets a negative span.
            DateTime _deadline = DateTime.Now.AddSeconds(Seconds);
            string _event;
            while (this.events.TryTake(out _event, TimeSpan.FromSeconds(Math.Max(0, (_deadline - DateTime.Now).TotalSeconds))))
                if (_event == Event)
                    return;
            Assert.Fail("No event: " + Event);
        }

        private void Start(ushort EnableLogicEvents)
        {
            // Handlers go on before Initialize so events raised during start-up are logged, and
            // the test then blocks until the processor reports communicating.
            this.processor.OnCommunicatingChange += (s, e) => this.Add("Communicating " + e.Payload);
            this.processor.OnDebug += (s, e) => this.Add("Debug " + e.Payload);
            this.processor.OnIdentifyStateChange += (s, e) => this.Add("IdentifyState " + e.Payload);
            this.processor.Initialize(this.id, "127.0.0.1", (ushort)this.unit.Port, "127.0.0.1", EnableLogicEvents);
            this.Expect("Communicating 1");
        }

        private NorvivexChannel Channel(ushort Number)
        {
            NorvivexChannel _channel = new NorvivexChannel();
            // Number is captured so each line says which channel raised it, and handlers are added
            // before Configure for the same reason as in Start.
            _channel.OnInputGainChange += (s, e) => this.Add(String.Format("Channel {0} InputGain {1}", Number, e.Payload));
            _channel.OnPhantomPowerChange += (s, e) => this.Add(String.Format("Channel {0} PhantomPower {1}", Number, e.Payload));
            _channel.OnLogicOutputChange += (s, e) => this.Add(String.Format("Channel {0} LogicOutput {1} {2}", Number, e.Index, e.Payload));
            _channel.OnLogicInputChange += (s, e) => this.Add(String.Format("Channel {0} LogicInput {1}", Number, e.Payload));
            _channel.Configure(this.id, Number);
            return _channel;
        }

        [Fact]
        public void CommunicatingTurnsOffOnceTheUnitStops()
        {
            this.Start(0);
            this.unit.Stop();
            // Allows 15 seconds rather than the default 5 for the processor to report the loss.
            this.Expect("Communicating 0", 15);
        }

        [Fact]
        public void InputGainIsSetAndQueriedOnItsChannelOnly()
        {
            this.Start(0);
            NorvivexChannel _first = this.Channel(1);
            NorvivexChannel _second = this.Channel(2);
            _second.SetInputGain(1200);
            this.Expect("Channel 2 InputGain 1200");
            // Both channels refresh; the next Expect matches channel 2's reply, and the log check
            // shows that channel 1 never reported channel 2's gain.
            _first.Refresh();
            _second.Refresh();
            this.Expect("Channel 2 InputGain 1200");
            Assert.DoesNotContain("Channel 1 InputGain 1200", this.log);
        }

        [Fact]
        public void PhantomPowerIsSet()
        {
            this.Start(0);
            this.Channel(1).SetPhantomPower(1);
            this.Expect("Channel 1 PhantomPower 1");
        }

        [Fact]
        public void LogicOutputIsSetByIndex()
        {
            this.Start(0);
            this.Channel(2).SetLogicOutput(1, 1);
            // Index 1 of channel 2 is output 4, because LogicOutputMap gives channel 2 the outputs
            // 3 and 4, so the unit is written WLO 4 1.
            this.Expect("Debug DataReceived: ACK WLO 4 1");
            this.Expect("Channel 2 LogicOutput 1 1");
        }

        [Fact]
        public void LogicInputIsPolledAndNotified()
        {
            // Set on the unit before Start so that the first read of channel 3 already gives 1,
            // and Start(1) turns logic events on.
            this.unit.SetLogicInput(3, 1);
            this.Start(1);
            this.Channel(3);
            this.Expect("Channel 3 LogicInput 1");
            // Must arrive after the channel's first LogicInput event, because Expect drops any
            // event it passes over.
            this.Expect("Debug DataReceived: ACK EVNT 3 BOTH");
            // A change made after start-up checks that a later state also reaches the channel, not
            // only the first read.
            this.unit.SetLogicInput(3, 0);
            this.Expect("Channel 3 LogicInput 0");
        }

        [Fact]
        public void IdentifyStateIsReported()
        {
            this.Start(0);
            this.processor.Identify(1);
            this.Expect("IdentifyState 1");
        }

        [Fact]
        public void FindUnitIsAcknowledged()
        {
            this.Start(0);
            this.processor.FindUnit();
            this.Expect("Debug DataReceived: ACK FU");
        }

        [Fact]
        public void LoadPresetRestoresTheSavedGain()
        {
            this.Start(0);
            NorvivexChannel _channel = this.Channel(1);
            _channel.SetInputGain(500);
            this.Expect("Channel 1 InputGain 500");
            // The gain is saved at 500 and then changed to 900, so the third gain event shows that
            // the load put back the saved value.
            this.processor.SavePreset(2);
            _channel.SetInputGain(900);
            this.Expect("Channel 1 InputGain 900");
            this.processor.LoadPreset(2);
            this.Expect("Channel 1 InputGain 500");
        }

        [Fact]
        public void OutOfRangeGainGivesANackAndNoGainEvent()
        {
            this.Start(0);
            this.Channel(1).SetInputGain(2000);
            // The NACK shows up only as a debug line, and the log confirms that no gain event for
            // 2000 was raised.
            this.Expect("Debug NACK IG 1 2000");
            Assert.DoesNotContain("Channel 1 InputGain 2000", this.log);
        }
    }
}
