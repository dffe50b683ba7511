namespace DalmeTra.ProtocolSupport.Models
{
    /// <summary>
    /// Common type of the models that the attribute maps hand out for a code.
    /// </summary>
    public interface INorvivexModel
    {
    }
}
