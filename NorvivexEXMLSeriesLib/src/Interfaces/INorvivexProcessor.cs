/*
 * Joins a MessageBundle communication utility with ITransportListener, so one object both sends
 * bundles and takes raw transport replies.
 */
using CCI.SimplSharp.Library.Comm.Common;
using CCI.SimplSharp.Library.Components.Common;

using NorvivexEXMLSeriesLib.ProtocolSupport;
using NorvivexEXMLSeriesLib.Transport;

namespace NorvivexEXMLSeriesLib.Interfaces
{
	public interface INorvivexProcessor : ICommUtil<MessageBundle>, ITransportListener
    {
		bool EnableLogicEvents { get; }
	}
}
