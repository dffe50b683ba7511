/*
 * Turns one raw device reply held in a ByteBuffer into a typed IResponse. The reply text is tested
 * against a fixed chain of prefixes and substrings, and the first match builds its response class
 * and calls that class's Parse. The order of the chain decides the result, because several tests
 * can match the same reply. Any exception is printed to the Crestron console and turned into null,
 * so callers must handle a null result.
 */
using System;
using NorvivexEXMLSeriesLib.ProtocolSupport.ResponseHandling;
using NorvivexEXMLSeriesLib.Interfaces;
using CCI.SimplSharp.Library.IO.Common;
using Crestron.SimplSharp;

namespace NorvivexEXMLSeriesLib.ProtocolSupport
{
	public class ParserUtil
	{


		public static IResponse ParseResponse(ByteBuffer response)
		{
			try
			{
				IResponse value = null;

				if (response.StartsWith("NACK"))
				{
					ErrorResponse er = new ErrorResponse();
					value = er.Parse(response);
				}

				else if (response.Contains("VERSION"))
				{
					// Reached for a reply that contains VERSION anywhere in it, even one that
					// starts with ACK, because this test runs before every ACK branch below.
					HeartbeatResponse hb = new HeartbeatResponse();
					value = hb.Parse(response);
				}

				else if (response.StartsWith("ACK ID"))
				{
					IdentifyResponse id = new IdentifyResponse();
					value = id.Parse(response);
				}
				// Input Gain Message
				else if (response.StartsWith("ACK IG"))
				{
					InputGainResponse ig = new InputGainResponse();
					value = ig.Parse(response);
				}
				// Phantom Power Message
				else if (response.StartsWith("ACK PP"))
				{
					PhantomPowerResponse pp = new PhantomPowerResponse();
					value = pp.Parse(response);
				}
				// Logic Output Message
				else if (response.Contains ("WLO") || response.Contains ("RLO"))
				{
					// Matches WLO or RLO anywhere in the reply, whatever its prefix, so it runs
					// ahead of the ACK RLI test and the SAVE and LOAD tests.
					LogicOutputResponse lo = new LogicOutputResponse ();
					value = lo.Parse (response);
				}

				// Logic Input Message
				else if (response.StartsWith("ACK RLI"))
				{
					
					LogicInputResponse li = new LogicInputResponse ();
					value = li.Parse (response);
				}

				else if (response.Contains("SAVE"))
				{
					SavePresetResponse sp = new SavePresetResponse ();
					value = sp.Parse (response);
				}

				else if (response.Contains("LOAD"))
				{
					LoadPresetResponse lp = new LoadPresetResponse ();
					value = lp.Parse (response);
				}

				else if (response.Contains ("EVNT GPI"))
				{
					LogicEventNotification lei = new LogicEventNotification ();
					value = lei.Parse (response);
				}

				// Acknowledgement Messages
				else if (response.StartsWith("ACK"))
				{
					// This branch is the catch-all for any other ACK reply, so it must stay last
					// or it would take replies meant for the specific ACK branches above.
					AcknowledgementResponse ar = new AcknowledgementResponse();
					value = ar.Parse(response);
				}

				// Still null when no branch matched, for example a reply that starts with neither
				// ACK nor NACK and has none of the listed substrings.
				return value;

			}
			catch(Exception e)
			{
				CrestronConsole.PrintLine ("ParserUtil.Exception.{0}", e.Message);
				return null;
			}
		}
	}

}
