/*
 * Tests font export and persistence on a two-glyph font built in memory, where each glyph is 2 by
 * 2 with two data rows of two bytes. The export tests check the character table, the 256-entry
 * mapping table, the width and offset tables, the FONT_DEF struct and the byte count. The
 * round-trip test compares the exported source of the original and reloaded fonts.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace GLCDView.Tests
{
    public class GLCDFontTests
    {
        /// <summary>
        /// Only the first byte differs between glyphs, so the output for A and B can be told apart,
        /// while the rest is shared.
        /// </summary>
        private static CharData Glyph(char c, byte first)
        {
            return new CharData
            {
                Char = (byte)c,
                Comment = c.ToString(),
                Width = 2,
                Height = 2,
                DataRows = new[]
                {
                    new CharDataRow { Data = new byte[] { first, 0x81 }, Comment = "row 0" },
                    new CharDataRow { Data = new byte[] { 0x7e, 0x00 }, Comment = "row 1" },
                },
            };
        }

        private static GLCDFont NewFont()
        {
            // glyphHeight 2 shows up as glyph_height in the exported struct, while glyph_width
            // comes out as 0.
            var font = new GLCDFont { Name = "tiny", Chars = "AB", Font = new Font(FontFamily.GenericMonospace, 8f), glyphHeight = 2 };
            font.CharData.Add(Glyph('A', 0xff));
            font.CharData.Add(Glyph('B', 0x3c));
            return font;
        }

        [Fact]
        public void ExportWritesTheAvrSourceAndCountsItsBytes()
        {
            // GetTempFileName creates an empty file that the export overwrites, and the finally
            // block deletes it even when an assertion fails.
            var path = Path.GetTempFileName();
            try
            {
                var source = NewFont().ExportSourceFile(path);

                // The file is read back with Encoding.Default to match the returned string byte
                // for byte.
                Assert.Equal(source, File.ReadAllText(path, System.Text.Encoding.Default));
                Assert.Contains("const unsigned char tiny_char_table[] PROGMEM = {\r\n// A\r\n0xff, 0x81, // row 0 \r\n0x7e, 0x00, // row 1 \r\n", source);
                Assert.Contains("// B\r\n0x3c, 0x81, // row 0 \r\n", source);
                Assert.Contains("const unsigned char tiny_mapping_table[] PROGMEM = {\r\n", source);
                // Characters that have no glyph, such as C, map to index 0, the same as A.
                Assert.Contains("\r\n0, // 65 = A\r\n1, // 66 = B\r\n0, // 67 = C\r\n", source);
                // The last mapping entry, 255, has no trailing comma before the closing brace.
                Assert.Contains("\r\n0 // 255 = ", source);
                Assert.Contains("tiny_width_table[] PROGMEM = {\r\n2, // A \r\n2 // B \r\n};", source);
                // B starts at offset 4 because A occupies 2 rows of 2 bytes.
                Assert.Contains("tiny_offset_table[] PROGMEM = {\r\n0, // A \r\n4 // B \r\n};", source);
                Assert.Contains("const struct FONT_DEF tiny = {\r\n   0, \t// glyph_width\r\n   2, \t// glyph_height\r\n   tiny_char_table,", source);
                // 8 glyph bytes, 256 mapping bytes, 2 widths and 2 two-byte offsets.
                Assert.Contains("// AB\r\n// needed: 270 Bytes\r\n", source);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportWithoutPathOnlyReturnsTheSource()
        {
            var font = NewFont();
            // With a null path nothing is written, yet Size, the offset table and the mapping
            // table are still filled, as the asserts show.
            var source = font.ExportSourceFile(null);

            Assert.Equal(270, font.Size);
            Assert.Equal(new[] { 0, 4 }, font.offset_table);
            // mapping_table is indexed by character code, so 'B' (66) gives glyph index 1.
            Assert.Equal(1, font.mapping_table['B']);
            Assert.StartsWith("#include <stdlib.h>\r\n", source);
        }

        [Fact]
        public void SavedDataLoadsTheSameFont()
        {
            var font = NewFont();
            var data = font.ToData();
            var loaded = GLCDFont.FromData(data);

            Assert.Equal("tiny", loaded.ToString());
            Assert.Equal(font.Font, loaded.Font);
            Assert.Equal(new List<byte> { (byte)'A', (byte)'B' }, loaded.CharData.ConvertAll(c => c.Char));
            // Identical exported source shows that every field the export reads survived ToData
            // and FromData.
            Assert.Equal(font.ExportSourceFile(null), loaded.ExportSourceFile(null));
        }
    }
}
