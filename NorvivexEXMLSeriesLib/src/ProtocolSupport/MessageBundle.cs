using NorvivexEXMLSeriesLib.Enums;

using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.ProtocolSupport
{
    /// <summary>
    /// A framed command with the component that asked for it and the kind of request.
    /// </summary>
    public class MessageBundle
    {
        private object _sender;
        public object Sender { get { return _sender; } set { _sender = value; } }

        private RequestType _requestType;
        public RequestType RequestType { get { return _requestType; } set { _requestType = value; } }

        private ByteBuffer _message;
        public ByteBuffer Message { get { return _message; } set { _message = value; } }
    }
}
