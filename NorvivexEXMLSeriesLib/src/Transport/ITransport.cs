/*
 * Abstracts sending one ByteBuffer message out over some transport.
 */
using CCI.SimplSharp.Library.IO.Common;
using CCI.SimplSharp.Library.Components.Common;

namespace NorvivexEXMLSeriesLib.Transport
{
	public interface ITransport
	{
		void SendMessage (ByteBuffer msg);
	}
}
