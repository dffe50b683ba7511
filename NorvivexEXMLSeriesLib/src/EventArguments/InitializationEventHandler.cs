/*
 * Signature for handlers that receive InitializationEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void InitializationEventHandler (object sender, InitializationEventArgs args);
}
