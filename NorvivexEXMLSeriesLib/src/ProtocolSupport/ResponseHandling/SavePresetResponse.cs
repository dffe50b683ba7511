/*
 * Wraps a preset-save reply without parsing it. The raw buffer becomes Response and its text
 * becomes OriginalResponse.
 */
using NorvivexEXMLSeriesLib.Enums;
using NorvivexEXMLSeriesLib.Interfaces;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public class SavePresetResponse : AResponse<ByteBuffer>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.HEARTBEAT;
            Response = response;
            return this;
        }
    }
}
