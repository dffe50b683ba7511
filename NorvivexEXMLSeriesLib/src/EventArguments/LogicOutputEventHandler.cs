/*
 * Signature for handlers that receive LogicOutputEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void LogicOutputEventHandler (object sender, LogicOutputEventArgs args);
}
