/*
 * Signature for handlers that receive CommunicatingEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void CommunicatingEventHandler (object sender, CommunicatingEventArgs args);
}
