/*
 * Parses the acknowledgement of both the write and the read logic output commands into a channel
 * and an on/off state, tagged LOGIC_OUTPUT.
 */
using System.Text.RegularExpressions;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class LogicOutputResponse : AResponse<ChannelValueResponseModel<bool>>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.LOGIC_OUTPUT;
            Response = new ChannelValueResponseModel<bool>();

            // The alternation accepts either command name, so "ACK WLO 7 1" and "ACK RLO 7 1" both
            // give channel 7 and true. No match leaves channel 0 and false.
            string pattern = "ACK (WLO|RLO) (?<Channel>[\\d]+) (?<Value>[\\d])";

            Match _matches = Regex.Match(response.ToString(), pattern);
            if(_matches.Success)
            {
                Response.Channel = ushort.Parse(_matches.Groups["Channel"].Value);
                Response.Value = _matches.Groups["Value"].Value == "1";
            }

            return this;
        }
    }
}
