namespace ProtocolBuffer
{
    /// <summary>
    /// A packet or a part of one. Serialize visits every field in order through the archive, which
    /// writes them (SerializeArchive) or reads them back (DeserializeArchive).
    /// </summary>
    public interface IExtensible
    {
        void Serialize(IArchive ar);
    }
}
