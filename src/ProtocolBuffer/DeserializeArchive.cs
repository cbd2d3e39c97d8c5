/*
 * Reads a byte array field by field from a start offset, moving a cursor past each field. The
 * order of the caller's Serialize calls therefore sets the layout. SetInit must run before any
 * read, and a buffer too short for the fields makes a read throw.
 */
using System;
using System.Text;

namespace ProtocolBuffer
{
    /// <summary>
    /// Reads fields back in the order and layout SerializeArchive writes them: machine byte order,
    /// a bool as one byte, a string as a ushort byte count then UTF-8.
    /// </summary>
    class DeserializeArchive : IArchive
    {
        private byte[] m_Buffer;
        /// <summary>
        /// The next byte to read; each read moves it past the bytes it used.
        /// </summary>
        private int m_Index;

        /// <summary>
        /// offset is where the first field starts; the array is kept by reference.
        /// </summary>
        public void SetInit(byte[] buffer, int offset)
        {
            m_Buffer = buffer;
            m_Index = offset;
        }
        /// <summary>
        /// Recurses with this same archive, so a nested part continues at the current cursor.
        /// </summary>
        public void DoSomething(IExtensible t)
        {
            t.Serialize(this);
        }
        public void DoSomething(ref byte t)
        {
            t = m_Buffer[m_Index];
            m_Index += 1;
        }
        public void DoSomething(ref sbyte t)
        {
            t = (sbyte)m_Buffer[m_Index];
            m_Index += 1;
        }
        public void DoSomething(ref short t)
        {
            // BitConverter uses machine byte order, so bytes 01 00 give 1 on a little-endian
            // device.
            t = BitConverter.ToInt16(m_Buffer, m_Index);
            m_Index += 2;
        }
        public void DoSomething(ref ushort t)
        {
            t = BitConverter.ToUInt16(m_Buffer, m_Index);
            m_Index += 2;
        }
        public void DoSomething(ref int t)
        {
            t = BitConverter.ToInt32(m_Buffer, m_Index);
            m_Index += 4;
        }
        public void DoSomething(ref uint t)
        {
            t = BitConverter.ToUInt32(m_Buffer, m_Index);
            m_Index += 4;
        }
        public void DoSomething(ref long t)
        {
            t = BitConverter.ToInt64(m_Buffer, m_Index);
            m_Index += 8;
        }
        public void DoSomething(ref ulong t)
        {
            t = BitConverter.ToUInt64(m_Buffer, m_Index);
            m_Index += 8;
        }
        public void DoSomething(ref float t)
        {
            t = BitConverter.ToSingle(m_Buffer, m_Index);
            m_Index += 4;
        }
        public void DoSomething(ref double t)
        {
            t = BitConverter.ToDouble(m_Buffer, m_Index);
            m_Index += 8;
        }
        public void DoSomething(ref bool t)
        {
            byte u = 0;
            DoSomething(ref u);
            // Only 1 reads as true; 0, 2 or any other byte gives false.
            t = u == 1;
        }
        public void DoSomething(ref string t)
        {
            ushort length = 0;
            DoSomething(ref length);
            // Bytes 03 00 followed by "abc" give length 3 and the string abc, which moves the
            // cursor 5 bytes; length 0 gives an empty string.
            t = Encoding.UTF8.GetString(m_Buffer, m_Index, length);
            m_Index += length;
        }
    }
}
