/*
 * Event arguments that carry a ushort state, which defaults to 0 when none is given.
 */
using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    public class CommunicatingEventArgs : GenericEventArgs<ushort>
    {
        public CommunicatingEventArgs() : base(0) { }
        public CommunicatingEventArgs(ushort State) : base(State) { }
    }
}
