/*
 * Names four event modes: RISE, FALL, BOTH and OFF.
 */
namespace NorvivexEXMLSeriesLib.Enums
{
	public enum EventTypes
	{
		RISE,
		FALL,
		BOTH,
		OFF
	}
}
