/*
 * Parses an unsolicited logic input event into a channel and an on/off state. It is tagged
 * LOGIC_INPUT, the same type the polled logic input reply carries.
 */
using System.Text.RegularExpressions;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class LogicEventNotification : AResponse<ChannelValueResponseModel<bool>>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.LOGIC_INPUT;
            Response = new ChannelValueResponseModel<bool>();

            // No spaces are allowed: "EVNT GPI3=1" gives channel 3 and true. Any other value digit
            // gives false, and a failed match leaves channel 0 and false.
            string pattern = "EVNT GPI(?<Channel>[\\d])=(?<Value>[\\d])";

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
