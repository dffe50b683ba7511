/*
 * Owns the link to one unit. Initialize adds the processor to a static list where channels find it
 * by ID, starts the UDP transport and a heartbeat timer, and then raises OnInitializationChange.
 * Outgoing messages from the channels and from this class all go through SendMessage to the
 * transport. ProcessResponse parses each incoming buffer and dispatches on its type: a heartbeat
 * reply marks the link as communicating, which on the change sends the event address and refreshes
 * every channel, and channel values go to all registered channels, which filter by number.
 * Initialize must run before anything else, because until then there is no transport to send
 * through.
 */
using System;
using System.Collections.Generic;

using Crestron.SimplSharp;

using CCI.SimplSharp.Library.IO.Common;
using CCI.SimplSharp.Library.IO.Utilities;

using NorvivexEXMLSeriesLib.Enums;
using NorvivexEXMLSeriesLib.EventArguments;
using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.ProtocolSupport;
using NorvivexEXMLSeriesLib.Transport;

namespace NorvivexEXMLSeriesLib.Components
{
    /// <summary>
    /// Owns the link to one unit: sends the channels' messages, polls the unit with a heartbeat and
    /// hands each parsed reply to the channels that registered with it.
    /// </summary>
    public class NorvivexProcessor : INorvivexProcessor
    {
        /// <summary>
        /// Milliseconds, as CTimer takes them. A poll left unanswered is noticed on the next tick,
        /// so a lost link shows 3 to 6 seconds after the last answer.
        /// </summary>
        private const long HEARTBEAT_INTERVAL = 3000;

        /// <summary>
        /// Every initialized processor, where a channel finds it by ID.
        /// </summary>
        private static List<NorvivexProcessor> myList = new List<NorvivexProcessor>();

        public event CommunicatingEventHandler OnCommunicatingChange;
        public event DebugEventHandler OnDebug;
        public event IdentifyStateEventHandler OnIdentifyStateChange;
        public event InitializationEventHandler OnInitializationChange;

        private ushort _id;
        public ushort ID { get { return this._id; } private set { this._id = value; } }
        private bool _enableLogicEvents;
        public bool EnableLogicEvents { get { return this._enableLogicEvents; } private set { this._enableLogicEvents = value; } }
        /// <summary>
        /// The address sent to the unit as the place for logic events; it is used only when
        /// EnableLogicEvents is true.
        /// </summary>
        private string eventIPAddress;
        /// <summary>
        /// Changes only through SetCommunicating, which acts only when the value really changes.
        /// </summary>
        private bool communicating;
        /// <summary>
        /// Set when a poll is sent and cleared by the heartbeat reply. If it is still set at the
        /// next tick, that poll went unanswered.
        /// </summary>
        private bool heartbeatPending;
        private UDPTransportComm transport;
        private CTimer heartbeatTimer;
        /// <summary>
        /// Locked for every access; Channels() hands out a copy so that callbacks run outside the
        /// lock.
        /// </summary>
        private List<INorvivexChannel> channels = new List<INorvivexChannel>();

        public static NorvivexProcessor Find(ushort ID)
        {
            // Gives the first processor with that ID, or null. A second processor with the same ID
            // is never found.
            lock (myList)
                return myList.Find(x => x.ID == ID);
        }

        /// <summary>
        /// EventIPAddress is this controller's address as the unit sees it, where the unit sends
        /// logic events when EnableLogicEvents is 1.
        /// </summary>
        public void Initialize(ushort ID, string IPAddress, ushort Port, string EventIPAddress, ushort EnableLogicEvents)
        {
            try
            {
                this.ID = ID;
                this.eventIPAddress = EventIPAddress;
                // Only 1 enables logic events; any other value disables them.
                this.EnableLogicEvents = EnableLogicEvents == 1;
                // The processor is added before the transport is created. If creating or starting
                // the transport throws, the processor can still be found, but
                // OnInitializationChange is not raised, and every send fails into SendMessage's
                // catch.
                lock (myList)
                    myList.Add(this);

                this.transport = new UDPTransportComm(this, IPAddress, Port);
                this.transport.Start();
                // A due time of 0 sends the first poll at once. Communicating turns true only when
                // that poll is answered.
                this.heartbeatTimer = new CTimer(this.Heartbeat, null, 0, NorvivexProcessor.HEARTBEAT_INTERVAL);

                // This is raised after the list add, which is why handlers may configure channels
                // here, as the console example does.
                if (this.OnInitializationChange != null)
                    this.OnInitializationChange(this, new InitializationEventArgs(1));
            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("NorvivexProcessor.Initialize.Exception.{0}", ex.Message));
            }
        }

        public void Register(INorvivexChannel Channel)
        {
            lock (this.channels)
                this.channels.Add(Channel);
        }

        public void FindUnit()
        {
            this.SendMessage(ProtocolUtil.FindUnit(this));
        }

        public void Identify(ushort State)
        {
            this.SendMessage(ProtocolUtil.IdentifyUnit(this, State == 1));
        }

        public void SavePreset(ushort PresetNumber)
        {
            this.SendMessage(ProtocolUtil.SavePreset(this, PresetNumber));
        }

        public void LoadPreset(ushort PresetNumber)
        {
            this.SendMessage(ProtocolUtil.LoadPreset(this, PresetNumber));
            // The channels are refreshed straight after the load command, so their events report
            // the preset's values once the unit answers the queries.
            this.RefreshChannels();
        }

        public void SendMessage(MessageBundle Message)
        {
            try
            {
                // Any exception here, including a transport that is still null before Initialize,
                // is logged and the message is dropped without a retry.
                this.transport.SendMessage(Message.Message);
            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("NorvivexProcessor.SendMessage.Exception.{0}", ex.Message));
            }
        }

        public void ProcessResponse(ByteBuffer msg)
        {
            try
            {
                // A null result is ignored, and so is any response type that the switch below does
                // not list.
                IResponse _response = ParserUtil.ParseResponse(msg);
                if (_response == null)
                    return;

                switch (_response.ResponseType)
                {
                    case ResponseTypes.ERROR:
                        // Error replies are not handled beyond passing the raw text to OnDebug.
                        this.Debug(_response.OriginalResponse);
                        break;
                    case ResponseTypes.HEARTBEAT:
                        // Clearing the flag tells the next Heartbeat tick that the poll was
                        // answered. SetCommunicating does its work only on the first reply after a
                        // loss.
                        this.heartbeatPending = false;
                        this.SetCommunicating(true);
                        break;
                    case ResponseTypes.IDENTIFY_UNIT:
                        if (this.OnIdentifyStateChange != null)
                            this.OnIdentifyStateChange(this, new IdentifyStateEventArgs(CrestronSimplPlusHelper.ToCrestronBool(((IResponse<bool>)_response).Response)));
                        break;
                    case ResponseTypes.INPUT_GAIN:
                        // The casts expect the parser to return this generic form for each type. A
                        // mismatch throws InvalidCastException, which the catch below logs.
                        ChannelValueResponseModel<ushort> _gain = ((IResponse<ChannelValueResponseModel<ushort>>)_response).Response;
                        // Every registered channel gets the value, and each keeps only its own
                        // number.
                        foreach (INorvivexChannel _channel in this.Channels())
                            _channel.UpdateInputGain(_gain.Channel, _gain.Value);
                        break;
                    case ResponseTypes.PHANTOM_POWER:
                        ChannelValueResponseModel<bool> _power = ((IResponse<ChannelValueResponseModel<bool>>)_response).Response;
                        foreach (INorvivexChannel _channel in this.Channels())
                            _channel.UpdatePhantomPower(_power.Channel, _power.Value);
                        break;
                    case ResponseTypes.LOGIC_INPUT:
                        ChannelValueResponseModel<bool> _input = ((IResponse<ChannelValueResponseModel<bool>>)_response).Response;
                        foreach (INorvivexChannel _channel in this.Channels())
                            _channel.UpdateLogicInput(_input.Channel, _input.Value);
                        break;
                    case ResponseTypes.LOGIC_OUTPUT:
                        ChannelValueResponseModel<bool> _output = ((IResponse<ChannelValueResponseModel<bool>>)_response).Response;
                        foreach (INorvivexChannel _channel in this.Channels())
                            _channel.UpdateLogicOutput(LogicOutputMap.FindChannel(_output.Channel), _output.Channel, _output.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("NorvivexProcessor.ProcessResponse.Exception.{0}", ex.Message));
            }
        }

        public void Debug(string msg)
        {
            if (this.OnDebug != null)
                this.OnDebug(this, new DebugEventArgs(msg));
        }

        /// <summary>
        /// A poll that finds the previous one unanswered ends communication and restarts the
        /// transport.
        /// </summary>
        private void Heartbeat(object UserSpecific)
        {
            try
            {
                if (this.heartbeatPending)
                {
                    // While the unit stays silent, every tick restarts the transport again.
                    // SetCommunicating returns early after the first loss.
                    this.SetCommunicating(false);
                    this.transport.Restart();
                }

                // The flag is set before sending, so a reply that arrives very quickly clears it
                // instead of being overwritten by a later set.
                this.heartbeatPending = true;
                this.SendMessage(ProtocolUtil.BuildHeartbeat(this));
            }
            catch (Exception ex)
            {
                CrestronConsole.PrintLine(String.Format("NorvivexProcessor.Heartbeat.Exception.{0}", ex.Message));
            }
        }

        /// <summary>
        /// When communication begins the unit is told where to send logic events, on the port the
        /// transport has now, and every channel is refreshed before the change is raised.
        /// </summary>
        private void SetCommunicating(bool State)
        {
            // Returning early on no change keeps the event address, the refresh and the event to
            // one occurrence per transition.
            if (this.communicating == State)
                return;

            this.communicating = State;
            if (State)
            {
                if (this.EnableLogicEvents)
                    this.SendMessage(ProtocolUtil.SetEventNotificationAddress(this, this.eventIPAddress, (ushort)this.transport.LocalPort));
                this.RefreshChannels();
            }

            if (this.OnCommunicatingChange != null)
                this.OnCommunicatingChange(this, new CommunicatingEventArgs(CrestronSimplPlusHelper.ToCrestronBool(State)));
        }

        private void RefreshChannels()
        {
            foreach (INorvivexChannel _channel in this.Channels())
                _channel.Refresh();
        }

        /// <summary>
        /// A snapshot taken under the lock lets a channel register during dispatch without breaking
        /// the loop over the channels.
        /// </summary>
        private INorvivexChannel[] Channels()
        {
            lock (this.channels)
                return this.channels.ToArray();
        }
    }
}
