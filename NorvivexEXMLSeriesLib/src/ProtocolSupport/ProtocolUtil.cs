using System;

using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Utilities;

namespace NorvivexEXMLSeriesLib.ProtocolSupport
{
    /// <summary>
    /// Holds the command mnemonics and factories for each request. Channel and preset ranges noted
    /// below are not checked here, so out-of-range numbers are sent as given.
    /// </summary>
    public class ProtocolUtil
    {
        /// <summary>
        /// This is appended as the value field to turn a set command into a query.
        /// </summary>
        public const string QUERY_CHAR = "Q";
        public const string FIND_UNIT = "FU";
        public const string IDENTIFY = "ID";
        /// <summary>
        /// The heartbeat is the version query, and any reply to it counts as proof the link is
        /// alive.
        /// </summary>
        public const string HEARTBEAT = "VERSION";
        public const string INPUT_GAIN = "IG";
        public const string PHANTOM_POWER = "PP";
        public const string SET_LOGIC_OUTPUT = "WLO";
        public const string GET_LOGIC_OUTPUT = "RLO";
        public const string GET_LOGIC_INPUT = "RLI";
        /// <summary>
        /// The same mnemonic prefixes the device's unsolicited event lines that
        /// LogicEventNotification parses.
        /// </summary>
        public const string SET_LOGIC_EVENT = "EVNT";
        public const string SET_EVENT_ADDRESS = "SASIP";
        public const string SAVE_PRESET = "SAVE";
        public const string LOAD_PRESET = "LOAD";

        /// <summary>
        /// Builds Heartbeat command. Used for polling driver status.
        /// </summary>
        /// <returns>MessageBundle</returns>
        public static MessageBundle BuildHeartbeat(object Sender)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Heartbeat,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.HEARTBEAT)
            };
        }

        /// <summary>
        /// Builds Find Unit command. Used to cause the front panel LCD of the device to display “FOUND” during commissioning
        /// </summary>
        /// <returns>MessageBundle</returns>
        public static MessageBundle FindUnit(object Sender)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.FIND_UNIT)
            };

        }

        /// <summary>
        ///  Identify the module in an installation.
        /// </summary>
        /// <param name="State">false - identify off; true - identify on</param>
        /// <returns>MessageBundle</returns>
        public static MessageBundle IdentifyUnit(object Sender, bool State)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.IDENTIFY, CrestronSimplPlusHelper.ToCrestronBool(State).ToString())
            };

        }

        /*****************************************************************************
         ** INPUTS
         *****************************************************************************/

        /// <summary>
        /// Sets microphone input gain
        /// </summary>
        /// <param name="Channel">1-4</param> input channel
        /// <param name="Value">0-1750</param> input gain value
        /// <returns>MessageBundle</returns>
        public static MessageBundle SetInputGain(object Sender, ushort Channel, ushort Value)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.INPUT_GAIN, Channel.ToString(), Value.ToString())
            };
        }
        
        /// <summary>
        /// Gets microphone input gain
        /// </summary>
        /// <param name="Channel">1-4</param> input channel
        /// <returns>MessageBundle</returns>
        public static MessageBundle GetInputGain(object Sender, ushort Channel)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Get,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.INPUT_GAIN, Channel.ToString(), ProtocolUtil.QUERY_CHAR)
            };
        }

        /// <summary>
        /// Sets microphone phantom power
        /// </summary>
        /// <param name="Channel">1-4</param> input channel
        /// <param name="State">false off; true on</param>
        /// <returns>MessageBundle</returns>
        public static MessageBundle SetPhantomPower(object Sender, ushort Channel, bool State)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.PHANTOM_POWER, Channel.ToString(), CrestronSimplPlusHelper.ToCrestronBool(State).ToString())
            };
        }
        
        /// <summary>
        /// Gets microphone phantom power
        /// </summary>
        /// <param name="Channel">1-4</param> input channel
        /// <returns>MessageBundle</returns>
        public static MessageBundle GetPhantomPower(object Sender, ushort Channel)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Get,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.PHANTOM_POWER, Channel.ToString(), ProtocolUtil.QUERY_CHAR)
            };
        }

        /*****************************************************************************
         ** OUTPUTS
         *****************************************************************************/

        /// <summary>
        /// Set logic outputs
        /// </summary>
        /// <param name="Channel">1-8</param> output channel
        /// <param name="State">false off; true on</param>
        /// <returns>MessageBundle</returns>
        public static MessageBundle SetLogicOutput(object Sender, ushort Channel, bool State)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.SET_LOGIC_OUTPUT, Channel.ToString(), CrestronSimplPlusHelper.ToCrestronBool(State).ToString())
            };
        }

        /// <summary>
        /// Updates the status of the logic output
        /// </summary>
        /// <param name="Channel">1-8</param> output channel
        /// <returns>MessageBundle</returns>
        public static MessageBundle GetLogicOutput(object Sender, ushort Channel)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Get,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.GET_LOGIC_OUTPUT, Channel.ToString())
            };
        }

        /*****************************************************************************
         ** LOGIC INPUTS
         *****************************************************************************/

        /// <summary>
        /// Gets the state of the INPUT and updates the status.
        /// </summary>
        /// <param name="Channel">1-8</param> logic input channel
        /// <returns>MessageBundle</returns>
        public static MessageBundle GetLogicInput(object Sender, ushort Channel)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Get,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.GET_LOGIC_INPUT, Channel.ToString())
            };

        }

        /// <summary>
        /// Associates an event to a logic input port.
        /// </summary>
        /// <param name="Channel">1-8</param> logic input channel
        /// <param name="Event">event to associate</param>
        /// <returns>MessageBundle</returns>
        public static MessageBundle SetLogicEvent(object Sender, ushort Channel, EventTypes Event)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.SET_LOGIC_EVENT, Channel.ToString(), Event.ToString())
            };

        }

        /// <summary>
        /// Sets the IP Address and Port where event messages are sent.
        /// </summary>
        /// <param name="IPAddress">xxx.xxx.xxx.xxx</param>
        /// <param name="Port">port number</param>
        /// <returns>MessageBundle</returns>
        public static MessageBundle SetEventNotificationAddress(object Sender, string IPAddress, ushort Port)
        {

            string _address = String.Format("{0}:{1}", IPAddress, Port);
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.SET_EVENT_ADDRESS, _address)
            };

        }

        /*****************************************************************************
         ** PRESETS
         *****************************************************************************/

        /// <summary>
        /// Saves the current configuration to the specified preset.
        /// </summary>
        /// <param name="PresetNumber">1-10</param> preset number
        /// <returns>MessageBundle</returns>
        public static MessageBundle SavePreset(object Sender, ushort PresetNumber)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(ProtocolUtil.SAVE_PRESET, PresetNumber.ToString())
            };
        }

        /// <summary>
        /// Recalls the specified preset
        /// </summary>
        /// <param name="PresetNumber">1-10</param> preset number
        /// <returns>MessageBundle</returns>
        public static MessageBundle LoadPreset(object Sender, ushort PresetNumber)
        {
            return new MessageBundle()
            {
                Sender = Sender,
                RequestType = RequestType.Set,
                Message = MessageBuilder.BuildMessage(LOAD_PRESET, PresetNumber.ToString())
            };
        }

    }
}
