/*
 * Parses an input gain reply into a channel and a numeric gain value, tagged INPUT_GAIN. A fresh
 * model is made on every call, so a reply that does not match leaves both channel and value at 0.
 */
using System.Text.RegularExpressions;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class InputGainResponse : AResponse<ChannelValueResponseModel<ushort>>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.INPUT_GAIN;
            Response = new ChannelValueResponseModel<ushort>();

            // The channel is a single digit, and the spaces and '=' before the value are optional.
            // So "ACK IG 2=1200" and "ACK IG 2 1200" both give channel 2 and value 1200.
            string pattern = "ACK IG[\\s]*(?<Channel>[\\d])[\\s]*[=]*(?<Value>[\\d]+)";

            Match _matches = Regex.Match(response.ToString(), pattern);
            if(_matches.Success)
            {
                Response.Channel = ushort.Parse(_matches.Groups["Channel"].Value);
                // A value above 65535 makes ushort.Parse throw.
                Response.Value = ushort.Parse(_matches.Groups["Value"].Value);
            }

            return this;
        }
    }
}
