/*
 * A mutable pair of a channel number and a value of any type, filled by the reply parsers.
 */
namespace NorvivexEXMLSeriesLib.ProtocolSupport
{
    public class ChannelValueResponseModel<T>
    {
        private ushort _channel;
        public ushort Channel { get { return _channel; } set { _channel = value; } }

        private T _value;
        public T Value { get { return _value; } set { _value = value; } }
    }
}
