using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    /// <summary>
    /// The initialization state is carried as a ushort, and the parameterless form defaults to 0.
    /// </summary>
    public class InitializationEventArgs : GenericEventArgs<ushort>
    {
        public InitializationEventArgs() : base(0) { }
        public InitializationEventArgs(ushort State) : base(State) { }
    }
}
