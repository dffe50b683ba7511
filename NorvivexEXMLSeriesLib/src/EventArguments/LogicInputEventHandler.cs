/*
 * Signature for handlers that receive LogicInputEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void LogicInputEventHandler (object sender, LogicInputEventArgs args);
}
