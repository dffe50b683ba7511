/*
 * Adds start, stop and restart control to a message-sending transport.
 */
using CCI.SimplSharp.Library.Components.Common;

namespace NorvivexEXMLSeriesLib.Transport
{
	public interface IUDPTransport : ITransport
	{
		void Start();

		void Stop();

		void Restart();
	}
}
