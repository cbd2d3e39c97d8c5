/*
 * Writes packet fields into a caller-supplied byte array as fixed-size binary values, and reads
 * them back through a second archive. Serializer keeps one shared archive for each direction and
 * locks it for the whole call. It points the archive at the buffer and offset, then lets the
 * packet's own Serialize method drive the field calls. SerializeArchive writes each value at its
 * running index and advances past it.
 */
using System;

namespace ProtocolBuffer
{
    public static class Serializer
    {
        public static int Uesd = 0;
        static private SerializeArchive _SerializeArchive = new SerializeArchive();
        static private DeserializeArchive _DeserializeArchive = new DeserializeArchive();
        public static void Serialize(IExtensible packet, byte[] Buffer, ref int Length)
        {
            lock (_SerializeArchive)
            {
                // Writing starts at index 4, leaving the first four bytes to the caller, and
                // GetUsed counts them: a packet of one int and one bool gives Length 9.
                _SerializeArchive.SetInit(Buffer, 4);
                packet.Serialize(_SerializeArchive);
                Length = _SerializeArchive.GetUsed();
            }
        }
        public static void Deserialize(IExtensible packet, byte[] Buffer, int offset = 0)
        {
            lock (_DeserializeArchive)
            {
                _DeserializeArchive.SetInit(Buffer, offset);
                // The packet's same Serialize method is called with the deserializing archive, so
                // the archive passed in decides the direction.
                packet.Serialize(_DeserializeArchive);
            }
        }
    }
    /// <summary>
    /// The buffer must be large enough for every field; writing past its end throws from the array
    /// access or from Array.Copy.
    /// </summary>
    class SerializeArchive : IArchive
    {
        public SerializeArchive()
        {
        }
        public void SetInit(byte[] buffer, int offset)
        {
            m_Buffer = buffer;
            m_Index = offset; ;
        }
        private byte[] m_Buffer;
        private int m_Index;
        public void DoSomething(IExtensible t)
        {
            t.Serialize(this);
        }
        public void DoSomething(ref byte t)
        {
            m_Buffer[m_Index] = t;
            m_Index += 1;
        }
        public void DoSomething(ref sbyte t)
        {
            // The cast keeps the bit pattern, so -1 is written as 255.
            m_Buffer[m_Index] = (byte)t;
            m_Index += 1;
        }
        public void DoSomething(ref short t)
        {
            // BitConverter uses the host machine's byte order; a short takes 2 bytes, an int 4 and
            // a long 8.
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref ushort t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref int t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref uint t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref long t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref ulong t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref float t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref double t)
        {
            byte[] buffer = System.BitConverter.GetBytes(t);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public void DoSomething(ref bool t)
        {
            // A bool takes one byte, 1 for true and 0 for false.
            byte u = 0;
            if (t == true)
                u = 1;
            DoSomething(ref u);
        }
        public void DoSomething(ref string t)
        {
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(t);
            // A string is written as a 2-byte count of its UTF-8 bytes followed by those bytes,
            // with no terminator: "ab" advances the index by 4.
            ushort eof = (ushort)buffer.Length;
            DoSomething(ref eof);
            System.Array.Copy(buffer, 0, m_Buffer, m_Index, buffer.Length);
            m_Index += buffer.Length;
        }
        public int GetUsed()
        {
            return m_Index;
        }
    }
}
