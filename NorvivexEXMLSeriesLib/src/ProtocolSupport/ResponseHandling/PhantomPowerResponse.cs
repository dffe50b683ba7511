/*
 * Parses a phantom power reply into a channel and an on/off flag, tagged PHANTOM_POWER. The state
 * may be given as a digit or as ON/OFF text.
 */
using System.Text.RegularExpressions;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class PhantomPowerResponse : AResponse<ChannelValueResponseModel<bool>>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.PHANTOM_POWER;
            Response = new ChannelValueResponseModel<bool>();

            // The brackets form a character class of digits, '|', O, N and F, not an alternation.
            // So "ACK PP 3=ON" captures "ON" and "ACK PP 3 OFF" captures "OFF".
            string pattern = "ACK PP[\\s]*(?<Channel>[\\d])[\\s]*[=]*(?<Value>[\\d|ON|OFF]+)";

            Match _matches = Regex.Match(response.ToString(), pattern);
            if (_matches.Success)
            {
                Response.Channel = ushort.Parse(_matches.Groups["Channel"].Value);
                string value = _matches.Groups["Value"].Value;
                // Only an exact "1" or "ON" counts as on; "0", "OFF" and anything else give false.
                Response.Value = value == "1" || value == "ON";
            }

            return this;
        }
    }
}
