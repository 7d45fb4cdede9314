/*
 * Byte helpers for the updater's protocol. One searches a byte array for an ASCII character. The
 * other builds a 16-byte send header whose sum field holds the 16-bit sum of the header's other
 * words.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using FenveLia.IncamProp.FA95Updater;
namespace FenveLia.FA1010.Updater
{
    static class SubFxn
    {
        /// <summary>
        /// With sequential layout and Pack 4, the struct is 16 bytes with no padding: magic 4,
        /// target 4, sum 2, slot 2 and reserved 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct SendHeader
        {
            public Int32 magic;
            public Int32 target;
            public Int16 sum;       //このヘッダのチェックサム
            public Int16 slot;      //速度設定のslot。0-7どれでもよい。
            public uint reserved;
        };

        public static int MemChr(byte[] raw, int startIndex, char charctor)
        {
            // Searches from startIndex to the end of raw.
            return MemChr(raw, startIndex, charctor, raw.Length - startIndex);
        }

        public static int MemChr(byte[] raw, int startIndex, char charctor, int count)
        {
            // Encoding.ASCII maps chars outside 0-127 to '?'. The method returns the index of the
            // first matching byte within count bytes, or -1.
            byte bin = Encoding.ASCII.GetBytes(new char[] { charctor })[0];

            return Array.FindIndex<byte>(raw, startIndex, count, (c) => { return c == bin; });
        }

        public static byte[] CreateHeader(int slot, int magic, TargetType target)
        {
            IntPtr ptr = IntPtr.Zero;
            SendHeader header;

            short sum = 0;
            byte[] retHeader = null;

            header.magic = magic;
            // Picks one of two fixed target codes depending on whether target is FA95_FPGA.
            header.target = (target == TargetType.FA95_FPGA) ? 541478736 : 538976288;
            header.sum = 0; //とりあえず空で
            header.slot = (Int16)slot;
            header.reserved = 0xFFFFFFFF;

            try
            {
                // Views the header as eight 16-bit words, in machine byte order, for summing.
                short[] temp = new short[Marshal.SizeOf(typeof(SendHeader)) / 2];
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SendHeader)));

                Marshal.StructureToPtr(header, ptr, false);
                Marshal.Copy(ptr, temp, 0, temp.Length);

                sum = 0;
                // The sum is taken while the sum field is still 0, so it covers the other fields
                // only; in the default unchecked context the short addition wraps on overflow.
                foreach (short s in temp)
                    sum += s;

            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            header.sum = sum; //でこのヘッダのチェックサムを代入したのがこちら

            // Marshals a second time so the returned bytes include the computed sum.
            try
            {
                retHeader = new byte[Marshal.SizeOf(typeof(SendHeader))];
                ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(SendHeader)));

                Marshal.StructureToPtr(header, ptr, false);
                Marshal.Copy(ptr, retHeader, 0, retHeader.Length);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }

            return retHeader;
        }
    }
}
