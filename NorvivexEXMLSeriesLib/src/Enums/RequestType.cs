/*
 * Distinguishes three kinds of request: Set, Get and Heartbeat.
 */
namespace NorvivexEXMLSeriesLib.Enums
{
	public enum RequestType
	{
		Set,
		Get,
		Heartbeat
	}
}
