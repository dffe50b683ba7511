/*
 * Signature for handlers that receive InputGainEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void InputGainEventHandler (object sender, InputGainEventArgs args);
}
