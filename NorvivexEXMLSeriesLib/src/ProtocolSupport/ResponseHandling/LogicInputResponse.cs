/*
 * Parses a polled logic input reply into a channel and an on/off state, tagged LOGIC_INPUT. A
 * reply that does not match leaves channel 0 and false.
 */
using System.Text.RegularExpressions;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class LogicInputResponse : AResponse<ChannelValueResponseModel<bool>>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.LOGIC_INPUT;
            Response = new ChannelValueResponseModel<bool>();

            // Exactly one space separates each part, and the channel may have several digits. So
            // "ACK RLI 5 0" gives channel 5 and false, and only a value of "1" gives true.
            string pattern = "ACK RLI (?<Channel>[\\d]+) (?<Value>[\\d])";

            Match _matches = Regex.Match(response.ToString(), pattern);
            if (_matches.Success)
            {
                Response.Channel = ushort.Parse(_matches.Groups["Channel"].Value);
                Response.Value = _matches.Groups["Value"].Value == "1";
            }

            return this;
        }
    }
}
