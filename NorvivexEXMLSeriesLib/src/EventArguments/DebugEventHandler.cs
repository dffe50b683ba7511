/*
 * Signature for handlers that receive DebugEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void DebugEventHandler (object sender, DebugEventArgs args);
}
