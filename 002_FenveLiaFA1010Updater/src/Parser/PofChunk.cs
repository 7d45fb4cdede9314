/*
 * Reads one chunk of a POF stream: a 6-byte header of three 16-bit values (type, length and
 * sub-length), then the chunk's payload. PofParser creates one of these per chunk, in order. Each
 * construction leaves the stream positioned just after this chunk's payload.
 */
using System;
using System.IO;

namespace FenveLia.FA1010.Updater.Parser
{
    class PofChunk
    {

        /// <summary>
        /// チャンクID。このチャンクがFileInformationであることを示す。
        /// </summary>
        public const int ID_FILEINFO = 0;
        /// <summary>
        /// チャンクID。このチャンクがBulderであることを示す。
        /// </summary>
        public const int ID_BUILDER = 1;
        /// <summary>
        /// チャンクID。このチャンクが着地アドレスに関わるフォーマット指定だったことを示す。
        /// </summary>
        public const int ID_FORMAT = 2;
        /// <summary>
        /// チャンクID。このチャンクがタイトルだったことを示す。
        /// </summary>
        public const int ID_TITLE = 3;
        /// <summary>
        /// チャンクID。このチャンクが目的データだったことを示す。
        /// </summary>
        public const int ID_DATA = 17;
        /// <summary>
        /// チャンクID。このチャンクは.potで使われた未知
        /// </summary>
        public const int ID_UNKNOWN1 = 0x1E;
        /// <summary>
        /// チャンクID。このチャンクは.potで着地設定に関わる
        /// </summary>
        public const int ID_OPTION = 0x1A;
        /// <summary>
        /// チャンクID。この後には緒言が続くことを示す。
        /// </summary>
        public const int ID_END = 8;


        /// <summary>
        /// Throws InvalidDataException if the stream ends before the 6 header bytes or the full
        /// payload can be read.
        /// </summary>
        public PofChunk(Stream stream)
        {

            byte[] temp = new byte[6];

            if (stream.Read(temp, 0, 6) != 6)
                throw new InvalidDataException();

            Type = BitConverter.ToInt16(temp, 0);
            int length = BitConverter.ToInt16(temp, 2);
            SubLength = BitConverter.ToInt16(temp, 4);


            // For FILEINFO chunks the length field counts 2-byte units, so a length of 5 reads 10
            // bytes. For every other type it is a byte count.
            Data = new byte[(Type == ID_FILEINFO) ? length * 2 : length];


            if (stream.Read(Data, 0, Data.Length) != Data.Length)
                throw new InvalidDataException();

        }

        /// <summary>
        /// 緒言以外のチャンクのデータ部分
        /// </summary>
        public byte[] Data { get; private set; }
        /// <summary>
        /// チャンクの識別子
        /// </summary>
        public int Type { get; private set; }

        /// <summary>
        /// A count of 64 KiB blocks. PofParser uses it on the DATA chunk to size the block that
        /// follows that chunk.
        /// </summary>
        public int SubLength { get; private set; }
    }
}
