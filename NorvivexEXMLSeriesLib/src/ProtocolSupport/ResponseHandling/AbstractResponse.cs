/*
 * Defines the shared shape of a parsed device reply, plus the simplest parsers. Each Parse stores
 * the reply text in OriginalResponse and sets a ResponseTypes tag that tells consumers what kind
 * of reply it is. It then fills Response and returns the same instance, so one object is filled
 * per call. The error, heartbeat and acknowledgement parsers keep the raw buffer as Response; the
 * identify parser turns the reply into a bool.
 */
using System;

using NorvivexEXMLSeriesLib.Interfaces;
using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling
{
    public abstract class AResponse<T> : IResponse<T>
    {
        private string _originalResponse;
        public string OriginalResponse { get { return _originalResponse; }
            set { _originalResponse = value; }
        }
        private T _response;
        public T Response { get { return _response; } set { _response = value; } }
        private ResponseTypes _responseType;
        public ResponseTypes ResponseType { get { return _responseType; } set { _responseType = value; } }

        protected AResponse()
        {
        }

        /// <summary>
        /// Implementations fill this instance and return it as the non-generic IResponse.
        /// </summary>
        public abstract IResponse Parse(ByteBuffer response);
    }

    public class ErrorResponse : AResponse<ByteBuffer>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.ERROR;
            Response = response;
            return this;
        }
    }

    public class HeartbeatResponse : AResponse<ByteBuffer>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.HEARTBEAT;
            Response = response;
            return this;
        }
    }

    public class AcknowledgementResponse : AResponse<ByteBuffer>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.ACK;
            Response = response;
            return this;
        }
    }

    public class IdentifyResponse : AResponse<bool>
    {
        public override IResponse Parse(ByteBuffer response)
        {
            OriginalResponse = response.ToString();
            ResponseType = ResponseTypes.IDENTIFY_UNIT;
            // OriginalResponse is taken before this call alters the passed buffer. The rest must
            // then parse as a ushort: "ACK ID 1" gives true and "ACK ID 0" gives false, while any
            // non-numeric rest makes UInt16.Parse throw out of Parse.
            response.Remove(0, "ACK ID ");
            ushort _value = UInt16.Parse(response.ToString());
            Response = _value == 1;
            return this;
        }
    }
}
