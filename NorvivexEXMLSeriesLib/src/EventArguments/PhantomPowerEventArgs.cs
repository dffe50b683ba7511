/*
 * Event arguments that carry a ushort phantom power state, which defaults to 0 when none is given.
 */
using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    public class PhantomPowerEventArgs : GenericEventArgs<ushort>
    {
        public PhantomPowerEventArgs() : base(0) { }
        public PhantomPowerEventArgs(ushort State) : base(State)  { }
    }
}
