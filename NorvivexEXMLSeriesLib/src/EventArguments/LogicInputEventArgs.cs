using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    /// <summary>
    /// The logic input state is carried as a ushort, and the parameterless form defaults to 0.
    /// </summary>
    public class LogicInputEventArgs : GenericEventArgs<ushort>
    {
        public LogicInputEventArgs() : base(0) { }
        public LogicInputEventArgs(ushort State) : base(State) { }
    }
}
