/*
 * Converts between a 16-bit short and two bytes in either byte order.
 */
using System;

namespace Utils
{
    /// <summary>
    /// short与字节互转，isBigEndian为网络字节序
    /// </summary>
    public class TypeConvert
    {
        public static short getShort(byte[] bytes, bool isBigEndian)
        {
            if (isBigEndian)
            {
                // Example: bytes 0x12, 0x34 give 0x1234 big-endian and 0x3412 little-endian.
                return (short)((bytes[0] << 8) | bytes[1]);
            }
            return (short)((bytes[1] << 8) | bytes[0]);
        }

        public static byte[] getBytes(short value, bool isBigEndian)
        {
            byte[] bytes = BitConverter.GetBytes(value);
            // BitConverter uses the machine's order, so bytes are reversed exactly when that order
            // differs from the requested one.
            if (BitConverter.IsLittleEndian == isBigEndian)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }
    }
}
