using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    /// <summary>
    /// The state is carried as a ushort, with the index (0 or 1) of the channel's output that
    /// changed. The parameterless form defaults both to 0.
    /// </summary>
    public class LogicOutputEventArgs : GenericEventArgs<ushort>
    {
        private ushort _index;
        public ushort Index { get { return _index; } private set { _index = value; } }

        public LogicOutputEventArgs() : base(0) { }
        public LogicOutputEventArgs(ushort Index, ushort State) : base(State)
        {
            this.Index = Index;
        }
    }
}
