using NorvivexEXMLSeriesLib.Enums;

namespace NorvivexEXMLSeriesLib.Interfaces
{
	// The component interface is parameterized, but we need to be able to deal with all responses
	// indiscriminately.  This interface allows us to do so.
	public interface IResponse
	{
		ResponseTypes ResponseType { get; set; }
		/// <summary>
		/// Raw reply text kept for logging or later inspection.
		/// </summary>
		string OriginalResponse { get; set; }
	}

	/// <summary>
	/// Typed variant carrying the parsed value alongside the shared fields.
	/// </summary>
	public interface IResponse<T> : IResponse
	{
		T Response { get; set; }
	}

}
