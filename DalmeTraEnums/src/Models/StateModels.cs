/*
 * Declares one empty class per state code, each implementing INorvivexModel and holding no data,
 * so only the type of a returned model tells which code it stands for.
 */
namespace DalmeTra.ProtocolSupport.Models
{
    // The models that StateAttributeMap hands out, one for each state code.
    public class InputStateModel : INorvivexModel { }
    public class OutputStateModel : INorvivexModel { }
    public class GainModuleStateModel : INorvivexModel { }
    public class StandardMixerInputStateModel : INorvivexModel { }
    public class StandardMixerOutputStateModel : INorvivexModel { }
    public class PSTNInputStateModel : INorvivexModel { }
    public class PSTNOutputStateModel : INorvivexModel { }
    public class VoipInputStateModel : INorvivexModel { }
    public class VoipOutputStateModel : INorvivexModel { }
    public class UsbInputStateModel : INorvivexModel { }
    public class UsbOutputStateModel : INorvivexModel { }
    public class AutomixerInputStateModel : INorvivexModel { }
    public class AutomixerOutputStateModel : INorvivexModel { }
    /// <summary>
    /// The logic input and output models exist only on the state side, and there is no state model
    /// for input gain.
    /// </summary>
    public class LogicInputStateModel : INorvivexModel { }
    public class LogicOutputStateModel : INorvivexModel { }
}
