/*
 * Event arguments that carry a debug text payload, which defaults to an empty string.
 */
using System;

using CCI.SimplSharp.Library.Components.EventArguments;

namespace NorvivexEXMLSeriesLib.EventArguments
{
    public class DebugEventArgs : GenericEventArgs<string>
    {
        public DebugEventArgs() : base(String.Empty) { }
        public DebugEventArgs(string Payload) : base(Payload) { }
    }
}
