/*
 * Checks the .pof parser and the header builder against files made by WritePof. The tests cover
 * which inputs the parser refuses, how OPTION_BITS or a Page_0 range chooses the bytes in Data,
 * how setting Offset rewrites those bytes, and what CreateHeader puts in its 16 bytes. UpdateTests
 * also uses WritePof to build the FPGA and option images it sends.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using FenveLia.FA1010.Updater.Parser;
using FenveLia.IncamProp.FA95Updater;
using Xunit;

namespace FenveLia.FA1010.Updater.Tests {
	public class ParserTests {
		/// <summary>
		/// A .pof made of the signature, an option chunk holding the given text, and a data chunk
		/// with one 64 KiB block whose byte i is i % 251.
		/// </summary>
		public static string WritePof(string name, string options) {
			// Each call overwrites the file of that name in the temp folder.
			var path = Path.Combine(Path.GetTempPath(), name);
			using(var writer = new BinaryWriter(File.Create(path))) {
				writer.Write(Encoding.ASCII.GetBytes("POF\0"));
				var text = Encoding.ASCII.GetBytes(options);
				// BinaryWriter writes little-endian. Each chunk length is a 32-bit value written
				// as two shorts: here the low half is 12 plus the text length and the high half is
				// 0, which covers the 12 zero bytes and the text.
				writer.Write((short)PofChunk.ID_OPTION);
				writer.Write((short)(12 + text.Length));
				writer.Write((short)0);
				writer.Write(new byte[12]);
				writer.Write(text);
				writer.Write((short)PofChunk.ID_DATA);
				// The shorts 2 and 1 form the length 0x10002 = 65538, which is the two zero bytes
				// plus the 64 KiB block.
				writer.Write((short)2);
				writer.Write((short)1);
				writer.Write(new byte[2]);
				// Because 251 does not divide 256, a slice taken from the wrong start yields
				// different values, so the cut tests can spot it.
				writer.Write(Enumerable.Range(0, 65536).Select(i => (byte)(i % 251)).ToArray());
			}
			return path;
		}

		[Fact]
		public void PofParserRejectsAMissingFileAWrongSignatureAndACutImage() {
			Assert.Throws<FileNotFoundException>(() => new PofParser(Path.Combine(Path.GetTempPath(), "FA1010_none.pof")));
			var path = Path.Combine(Path.GetTempPath(), "FA1010_bad.pof");
			File.WriteAllBytes(path, Encoding.ASCII.GetBytes("POT\0rest"));
			// The signature reads POT rather than POF.
			Assert.Throws<InvalidDataException>(() => new PofParser(path));
			var whole = File.ReadAllBytes(WritePof("FA1010_cut.pof", "oOPTION_BITS 20 0;"));
			// Dropping the last 1000 bytes leaves the data chunk shorter than its stated length.
			File.WriteAllBytes(path, whole.Take(whole.Length - 1000).ToArray());
			Assert.Throws<InvalidDataException>(() => new PofParser(path));
		}

		[Fact]
		public void OptionBitsMoveTheImageByOffset() {
			var image = new PofParser(WritePof("FA1010_bits.pof", "oOPTION_BITS 20 0;mOTHER 1 2;"));
			Assert.True(image.HasOptionBits);
			// These four bytes sit at 0x20, matching the 20 in OPTION_BITS. The test expects
			// Offset to read 0x10000 from 10 00 18 00.
			image.Data[0x20] = 0x10;
			image.Data[0x21] = 0;
			image.Data[0x22] = 0x18;
			image.Data[0x23] = 0;
			Assert.Equal(0x10000, image.Offset);

			// Setting Offset rewrites the same four bytes in place and leaves the length
			// unchanged.
			image.Offset = 0x02000000;
			Assert.Equal(new byte[] { 0x00, 0x20, 0x08, 0x20 }, image.Data.Skip(0x20).Take(4).ToArray());
			Assert.Equal(65536, image.Data.Length);
		}

		[Fact]
		public void PageRangeCutsTheImageWithoutOptionBits() {
			// 0x1234 bits round up to byte 768; 0x800 bits are 256 bytes.
			var image = new PofParser(WritePof("FA1010_page.pof", "mPage_0 1234 800;"));
			Assert.False(image.HasOptionBits);
			Assert.Equal(Enumerable.Range(768, 256).Select(i => (byte)(i % 251)).ToArray(), image.Data);
			// With no option bits, reading Offset throws.
			Assert.Throws<NotSupportedException>(() => image.Offset);
		}

		[Fact]
		public void HeaderCarriesSlotMagicAndChecksum() {
			var header = SubFxn.CreateHeader(3, 542328129, TargetType.FA95_FPGA);
			Assert.Equal(16, header.Length);
			// Bytes 4 to 7 hold a value the test pins for FA95_FPGA. Bytes 10 and 11 hold the
			// slot.
			Assert.Equal(542328129, BitConverter.ToInt32(header, 0));
			Assert.Equal(541478736, BitConverter.ToInt32(header, 4));
			Assert.Equal(3, BitConverter.ToInt16(header, 10));
			Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF }, header.Skip(12).ToArray());
			// The checksum at byte 8 is the short-wrapping sum of the other seven 16-bit words.
			short sum = 0;
			for(int i = 0; i < 16; i += 2) {
				if(i != 8)
					sum += BitConverter.ToInt16(header, i);
			}
			Assert.Equal(sum, BitConverter.ToInt16(header, 8));
		}
	}
}
