/*
 * Signature for handlers that receive PhantomPowerEventArgs from a sender.
 */
namespace NorvivexEXMLSeriesLib.EventArguments
{
	public delegate void PhantomPowerEventHandler (object sender, PhantomPowerEventArgs args);
}
