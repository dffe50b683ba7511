/*
 * Wraps one ushort gain value in GenericEventArgs; the parameterless constructor passes 0.
 */
using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
	public class InputGainEventArgs : GenericEventArgs<ushort>
	{
		public InputGainEventArgs() : base(0)
		{
			
		}

		public InputGainEventArgs(ushort State) : base(State)
		{

		}
	}

}
