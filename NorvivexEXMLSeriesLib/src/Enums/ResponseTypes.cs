/*
 * Tags each parsed reply with its kind, exposed through IResponse.ResponseType.
 */
namespace NorvivexEXMLSeriesLib.Enums
{
	public enum ResponseTypes
	{
		HEARTBEAT,
		ERROR,
		ACK,
		FIND_UNIT,
		IDENTIFY_UNIT,
		INPUT_GAIN,
		PHANTOM_POWER,
		LOGIC_OUTPUT,
		LOGIC_INPUT,
		LOGIC_EVENT,
		SAVE_PRESET
		
	}
}
