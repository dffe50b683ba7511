/*
 * Receives raw ByteBuffer replies from a transport, plus debug text.
 */
using CCI.SimplSharp.Library.IO.Common;

namespace NorvivexEXMLSeriesLib.Transport
{
	public interface ITransportListener
	{
		void ProcessResponse (ByteBuffer msg);

		void Debug (string msg);
	}
}
