/*
 * Loads a .pof file into memory and exposes its data block, plus a movable 16-bit start/end pair
 * inside that block when one is declared. The constructor checks the signature and reads chunks
 * with PofChunk until the file ends. It takes the data block that follows the DATA chunk, then
 * parses the OPTION chunk's text into named pairs of hex numbers. Offset and Data both work on the
 * same body array, so a change made through Offset shows up in Data.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace FenveLia.FA1010.Updater.Parser
{
    /// <summary>
    /// .pof のパーサ実装
    /// </summary>
    class PofParser : IParser
    {
        /// <summary>
        /// The name of the option whose first value is the byte offset of the start/end pair inside
        /// body.
        /// </summary>
        private const string OPTION_BITS = "oOPTION_BITS";

        /// <summary>
        /// .pof内のデータ部分を保持する。
        /// </summary>
        private byte[] body;
        /// <summary>
        /// Every chunk read from the file, keyed by its type.
        /// </summary>
        private Dictionary<int, PofChunk> info = new Dictionary<int, PofChunk>();
        /// <summary>
        /// Maps each option name to its two hex values; it is filled only from the OPTION chunk.
        /// </summary>
        private Dictionary<string, int[]> options = new Dictionary<string, int[]>();
        /// <summary>
        /// The byte offset in body of the 16-bit start value; the end value sits 2 bytes after it.
        /// </summary>
        private int optionBits;


        /// <summary>
        /// .pofファイルが与えられた時の初期化
        /// </summary>
        /// <param name="filename"></param>
        /// <exception cref="FileNotFoundException">.pofが見つからない場合に発生</exception>
        /// <exception cref="InvalidDataException">.pofの形式が怪しい場合に発生</exception>
        public PofParser(string filename)
        {
            if (!File.Exists(filename))
                throw new FileNotFoundException();

            FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read);

            try
            {
                byte[] signature = new byte[4];

                stream.Read(signature, 0, 4);

                if (Encoding.ASCII.GetString(signature) != "POF\0")
                    throw new InvalidDataException();

                //チャンクの読み切り
                while (stream.Position < stream.Length)
                {
                    PofChunk ck = new PofChunk(stream);

                    // A second chunk with the same type makes Add throw ArgumentException, which
                    // ends the load.
                    info.Add(ck.Type, ck);

                    //ボディが来た場合は64kBごとのサブデータ数から展開しておく
                    if (ck.Type == PofChunk.ID_DATA)
                    { 
                        // The data block is not part of the chunk payload; it follows the payload
                        // in the stream. It is SubLength × 65536 bytes, so SubLength 3 reads
                        // 196608 bytes.
                        body = new byte[ck.SubLength * 65536];
                        if (stream.Read(body, 0, body.Length) != body.Length)
                            throw new InvalidDataException();
                    }
                }

                //.potだった場合のオプション設定を検索したい
                if (info.ContainsKey(PofChunk.ID_OPTION))
                {
                    byte[] opt = info[PofChunk.ID_OPTION].Data;
                    string decoded = Encoding.ASCII.GetString(opt, 12, opt.Length - 12);  //オプションは12バイトから
                    string[] ops = decoded.Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);  //;で区切られている

                    foreach (string s in ops)
                    {
                        // Each entry is expected as a name, a start and an end separated by
                        // spaces. Entries with any other token count are skipped. A non-hex value
                        // makes int.Parse throw FormatException, and a repeated name makes Add
                        // throw.
                        string[] temp = s.Split(new char[]{' ', ';'}, StringSplitOptions.RemoveEmptyEntries);
                        if (temp.Length == 3)
                            options.Add(temp[0], new int[]{ int.Parse(temp[1], System.Globalization.NumberStyles.AllowHexSpecifier),
                                                                int.Parse(temp[2], System.Globalization.NumberStyles.AllowHexSpecifier)});
                    }

                    if (options.ContainsKey(OPTION_BITS))
                    {
                        HasOptionBits = true;
                        optionBits = options[OPTION_BITS][0];
                    }
                    else
                    {
                        //.potの場合の処理
                        HasOptionBits = false;

                        int[] range = null;
                        // Without OPTION_BITS, body is cut down to the range named mPage_0 if that
                        // option exists; otherwise it is kept whole.
                        if (options.TryGetValue("mPage_0", out range))
                        {
                            var pageBody = new List<byte>(body);
                            int[] byteRange = new int[2] { range[0], range[1] };
                            // Each bound is divided by 8 and then rounded up to a multiple of 256.
                            // For example, 4200 / 8 = 525, 525 + 255 = 780, and 780 - (780 & 255)
                            // = 768.
                            byteRange[0] /= 8;
                            byteRange[0] += 255;
                            byteRange[0] -= byteRange[0] & 255;

                            byteRange[1] /= 8;
                            byteRange[1] += 255;
                            byteRange[1] -= byteRange[1] & 255;

                            // byteRange[1] is used as the byte count starting at byteRange[0]; a
                            // range past the end of body throws ArgumentException.
                            body = pageBody.GetRange(byteRange[0], byteRange[1]).ToArray();
                        }
                    }
                }
                else
                {
                    // With no OPTION chunk, body is kept whole and Offset is unavailable.
                    HasOptionBits = false;
                }
                
            }
            finally
            {
                // Runs even when parsing throws, so the file is closed on both success and
                // failure.
                stream.Close();
            }
        }

        /// <summary>
        /// この実装では機械語データと2バイトのオプション情報が得られる
        /// </summary>
        public int Offset
        {
            get {
                if (HasOptionBits)
                {
                    // The stored value counts 4096-byte units, so a stored 0x0010 gives an offset
                    // of 0x10000.
                    return BitConverter.ToInt16(body, optionBits) << 12;
                }
                else
                    throw new NotSupportedException();
            }
            set
            {
                if (HasOptionBits)
                {
                    // Drops the low 12 bits of the new offset. It then writes the new start, and
                    // the new start plus the old end-minus-start length, so the span keeps its
                    // size. For example, start 0x10 and end 0x18 with value 0x20000 give start
                    // 0x20 and end 0x28.
                    value = value >> 12;
                    int len = BitConverter.ToInt16(body, optionBits + 2) - BitConverter.ToInt16(body, optionBits);

                    byte[] op = BitConverter.GetBytes((Int16)value);
                    byte[] ed = BitConverter.GetBytes((Int16)(value + len));

                    // Writes in the same byte order that BitConverter reads in, so the getter
                    // reads back exactly what was written here.
                    for (int i = 0; i < 2; i++)
                    {
                        body[optionBits + i] = op[i];
                        body[optionBits + i + 2] = ed[i];
                    }
                }
                else
                    throw new NotSupportedException();
            }
        }
        /// <summary>
        /// データ部分への直接アクセスプロパティ
        /// </summary>
        public byte[] Data
        {
            // Returns the array itself rather than a copy, so callers see changes made through
            // Offset and can change bytes in place.
            get { return body; }
            
        }

        /// <summary>
        /// オフセットを書き換える必要があるとtrueを返す
        /// </summary>
        public bool HasOptionBits
        {
            // Set once by the constructor; while it is false, Offset throws NotSupportedException.
            get;
            private set;
        }
    }
}
