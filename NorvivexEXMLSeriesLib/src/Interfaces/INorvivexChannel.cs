/*
 * Describes a channel component that exchanges MessageBundle requests for IResponse replies and
 * can be refreshed on demand. It also takes pushed updates for input gain, phantom power and logic
 * output and input states, each keyed by a channel number.
 */
using NorvivexEXMLSeriesLib.ProtocolSupport;

using CCI.SimplSharp.Library.Components.Common;

namespace NorvivexEXMLSeriesLib.Interfaces
{
	public interface INorvivexChannel : IComponent<MessageBundle, IResponse>, IRefresh
	{
		ushort ChannelNumber { get;}

		void UpdateInputGain (ushort Channel, ushort Value);

		void UpdatePhantomPower (ushort Channel, bool State);

		void UpdateLogicOutput (ushort Channel, ushort LogicOutputNumber, bool State);

		void UpdateLogicInput (ushort Channel, bool State);
	}
}
