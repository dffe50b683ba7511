/*
 * Signature for handlers that receive IdentifyStateEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void IdentifyStateEventHandler (object sender, IdentifyStateEventArgs args);
}
