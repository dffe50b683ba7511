/*
 * Checks the protocol helpers without a network: ParserUtil turns reply text into a typed
 * response, and LogicOutputMap maps between channels and output numbers. ProtocolUtil builds
 * command messages, and the attribute maps pick a model by code. Replies and commands are ASCII
 * text held in a ByteBuffer.
 */
using System.Text;

using CCI.SimplSharp.Library.IO.Common;
using DalmeTra.Enums;
using DalmeTra.ProtocolSupport.Models;
using NorvivexEXMLSeriesLib.Enums;
using NorvivexEXMLSeriesLib.ProtocolSupport;
using Xunit;

namespace Tests
{
    public class ProtocolTests
    {
        private static ByteBuffer Buffer(string Text)
        {
            ByteBuffer _buffer = new ByteBuffer();
            _buffer.Append(Encoding.ASCII.GetBytes(Text));
            return _buffer;
        }

        [Theory]
        [InlineData("NACK IG 9 5", ResponseTypes.ERROR, "NACK IG 9 5")]
        [InlineData("ACK VERSION 1.0", ResponseTypes.HEARTBEAT, "ACK VERSION 1.0")]
        [InlineData("ACK ID 1", ResponseTypes.IDENTIFY_UNIT, "True")]
        [InlineData("ACK IG 2 1200", ResponseTypes.INPUT_GAIN, "2 1200")]
        [InlineData("ACK PP 3 1", ResponseTypes.PHANTOM_POWER, "3 True")]
        [InlineData("ACK WLO 4 1", ResponseTypes.LOGIC_OUTPUT, "4 True")]
        [InlineData("ACK RLO 7 0", ResponseTypes.LOGIC_OUTPUT, "7 False")]
        [InlineData("ACK RLI 5 1", ResponseTypes.LOGIC_INPUT, "5 True")]
        [InlineData("ACK SAVE 3", ResponseTypes.HEARTBEAT, "ACK SAVE 3")]
        [InlineData("ACK LOAD 3", ResponseTypes.HEARTBEAT, "ACK LOAD 3")]
        [InlineData("EVNT GPI4=1", ResponseTypes.LOGIC_INPUT, "4 True")]
        [InlineData("ACK EVNT 4 BOTH", ResponseTypes.ACK, "ACK EVNT 4 BOTH")]
        public void EachReplyGivesItsTypeAndValues(string Text, ResponseTypes Type, string Values)
        {
            // dynamic lets the test read ResponseType and Response without naming the response's
            // type.
            dynamic _response = ParserUtil.ParseResponse(Buffer(Text));
            Assert.Equal(Type, (ResponseTypes)_response.ResponseType);

            dynamic _payload = _response.Response;
            // Replies that are kept whole come back as a ByteBuffer and ACK ID as a bool; the rest
            // carry Channel and Value, so for ACK PP 3 1 that is channel 3 and true, printed "3
            // True".
            string _values = _payload is ByteBuffer || _payload is bool ? _payload.ToString() : _payload.Channel + " " + _payload.Value;
            Assert.Equal(Values, _values);
        }

        [Fact]
        public void UnknownReplyGivesNull()
        {
            // A reply in no known form gives null rather than a response.
            Assert.Null(ParserUtil.ParseResponse(Buffer("HELLO")));
        }

        [Fact]
        public void LogicOutputMapLookups()
        {
            // Channel 2 owns outputs 3 and 4, and output 6 belongs to channel 3 at index 1. An
            // unknown channel gives null, while an unknown output gives channel 0 and index 0, the
            // same index as a channel's first output such as 5.
            Assert.Equal(new ushort[] { 3, 4 }, LogicOutputMap.FindOutputNumbers(2));
            Assert.Null(LogicOutputMap.FindOutputNumbers(9));
            Assert.Equal(3, LogicOutputMap.FindChannel(6));
            Assert.Equal(0, LogicOutputMap.FindChannel(17));
            Assert.Equal(1, LogicOutputMap.FindIndexOfOutputNumber(6));
            Assert.Equal(0, LogicOutputMap.FindIndexOfOutputNumber(5));
            Assert.Equal(0, LogicOutputMap.FindIndexOfOutputNumber(17));
        }

        [Fact]
        public void MessagesOfQuerySetAndEventAddress()
        {
            // Each message ends in a carriage return; a query carries Q as its value, and a logic
            // output set to true is written as 1.
            Assert.Equal("IG 2 Q\r", ProtocolUtil.GetInputGain(null, 2).Message.ToString());
            Assert.Equal("WLO 4 1\r", ProtocolUtil.SetLogicOutput(null, 4, true).Message.ToString());
            // The event address is sent as address:port.
            Assert.Equal("SASIP 127.0.0.1:5000\r", ProtocolUtil.SetEventNotificationAddress(null, "127.0.0.1", 5000).Message.ToString());
        }

        [Fact]
        public void AttributeMapsGiveTheModelOfAKnownCode()
        {
            // Codes outside each map, 17 and 0 here, give null.
            Assert.IsType<InputGainModel>(LevelAttributeMap.GetModel(2));
            Assert.Null(LevelAttributeMap.GetModel(17));
            Assert.IsType<LogicInputStateModel>(StateAttributeMap.GetModel(14));
            Assert.Null(StateAttributeMap.GetModel(0));
        }
    }
}
