using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    /// <summary>
    /// The identify state is carried as a ushort, and the parameterless form defaults to 0.
    /// </summary>
    public class IdentifyStateEventArgs : GenericEventArgs<ushort>
    {
        public IdentifyStateEventArgs() : base(0) { }
        public IdentifyStateEventArgs(ushort State) : base(State) { }
    }
}
