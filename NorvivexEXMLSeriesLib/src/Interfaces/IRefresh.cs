/*
 * Lets a component be told to refresh through one parameterless call.
 */
namespace NorvivexEXMLSeriesLib.Interfaces
{
	public interface IRefresh
	{
		void Refresh();
	}
}
