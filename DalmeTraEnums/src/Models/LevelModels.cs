/*
 * Declares one empty class per level code, each implementing INorvivexModel and holding no data,
 * so a lookup result is told apart only by its type, as the example program shows by printing the
 * type's name.
 */
namespace DalmeTra.ProtocolSupport.Models
{
    // The models that LevelAttributeMap hands out, one for each level code.
    public class InputVolumeModel : INorvivexModel { }
    public class InputGainModel : INorvivexModel { }
    public class OutputVolumeModel : INorvivexModel { }
    public class GainModuleVolumeModel : INorvivexModel { }
    public class StandardMixerInputVolumeModel : INorvivexModel { }
    public class StandardMixerOutputVolumeModel : INorvivexModel { }
    public class PSTNInputVolumeModel : INorvivexModel { }
    public class PSTNOutputVolumeModel : INorvivexModel { }
    public class VoipInputVolumeModel : INorvivexModel { }
    public class VoipOutputVolumeModel : INorvivexModel { }
    public class UsbInputVolumeModel : INorvivexModel { }
    public class UsbOutputVolumeModel : INorvivexModel { }
    public class AutomixerInputVolumeModel : INorvivexModel { }
    public class AutomixerOutputVolumeModel : INorvivexModel { }
    /// <summary>
    /// These two have no counterpart among the state models, just as the logic state models have
    /// none here.
    /// </summary>
    public class PSTNRingVolumeModel : INorvivexModel { }
    public class PSTNDTMFVolumeModel : INorvivexModel { }
}
