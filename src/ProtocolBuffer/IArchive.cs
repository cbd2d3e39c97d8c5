/*
 * One DoSomething overload per field type lets a packet's single Serialize method both write and
 * read it. The ref parameters let a reading archive store values straight into the fields.
 */
namespace ProtocolBuffer
{
    /// <summary>Visits one field; writing and reading archives implement it alike.</summary>
    public interface IArchive
    {
        /// <summary>
        /// Nested parts go through their own Serialize.
        /// </summary>
        void DoSomething(IExtensible t);
        void DoSomething(ref byte t);
        void DoSomething(ref sbyte t);
        void DoSomething(ref short t);
        void DoSomething(ref ushort t);
        void DoSomething(ref int t);
        void DoSomething(ref uint t);
        void DoSomething(ref long t);
        void DoSomething(ref ulong t);
        void DoSomething(ref float t);
        void DoSomething(ref double t);
        void DoSomething(ref bool t);
        void DoSomething(ref string t);
    }
}
