/*
 * Holds a bitmap font as an ordered list of glyphs and exports it as C source with four PROGMEM
 * tables and a FONT_DEF struct. ExportSourceFile walks CharData once per table, so CharData order
 * fixes each glyph's index. The char table joins all glyph bytes in that order, the 256-entry
 * mapping table turns a byte value into a glyph index, and the width and offset tables are read at
 * that index. Export also stores each table and their byte total in the public fields. ToData and
 * FromData round-trip the whole font through a hex string built by binary serialization.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using VelraRo;

namespace GLCDView
{
    [Serializable]
    public class CharData
    {
        public string Comment;
        /// <summary>
        /// The byte value this glyph stands for; when several glyphs share one, the mapping table
        /// uses the first.
        /// </summary>
        public byte Char;
        public int Height;
        public int Width;

        /// <summary>
        /// Rows go into the char table back to back, and offset math takes every row to be as long
        /// as DataRows[0].
        /// </summary>
        public CharDataRow[] DataRows;
    }

    [Serializable]
    public class GLCDFont
    {
        public string Chars = DefaultChars;
        public int PaddingLeft = 1;
        public int PaddingRight = 1;
        public int PaddingTop = 1;
        public int PaddingBottom = 1;
        public string Reference = DefaultReference;

        public List<CharData> CharData = new List<CharData>();

        public static string DefaultChars = " 0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz.,;:-_+*#öäüÖÄÜ?!°^/()&%$@|<>";
        public static string DefaultReference = "Ü_g9";

        public int Size;
        public Font Font;
        public string Name;
       
        public bool FixedSize;
        public int glyphHeight;
        public int glyphWidth;
        /// <summary>
        /// These tables are null until ExportSourceFile fills them.
        /// </summary>
        public byte[] char_table;
        public int[] offset_table;
        public byte[] mapping_table;
        public byte[] width_table;

        public override string ToString()
        {
            return Name;
        }


        public string ExportSourceFile(string pathName)
        {
            var sb = new StringBuilder();

            var tempData = new List<byte>();
            sb.Append("#include <stdlib.h>\r\n");
            sb.Append("#include <avr/pgmspace.h>\r\n");
            sb.Append("#include \"font.h\"\r\n\r\n");
            sb.AppendFormat("const unsigned char {0}_char_table[] PROGMEM = {{\r\n", Name);

            // Reset so a repeated export does not add to the last total.
            this.Size = 0;
            foreach (var data in CharData)
            {
                sb.Append("// ");
                sb.Append(data.Comment);
                sb.Append("\r\n");
                for (var d = 0; d < data.DataRows.Length; d++)
                {
                    for (var i = 0; i < data.DataRows[d].Data.Length; i++)
                    {
                        tempData.Add(data.DataRows[d].Data[i]);
                        sb.AppendFormat("0x{0:x2}, ", data.DataRows[d].Data[i]);
                    }
                    sb.AppendFormat("// {0} \r\n", data.DataRows[d].Comment);
                }
                sb.Append("\r\n\r\n");
            }

            this.char_table = tempData.ToArray();
            Size += char_table.Length;

            sb.Append("};\r\n\r\n");
            sb.AppendFormat("const unsigned char {0}_mapping_table[] PROGMEM = {{\r\n", Name);
            tempData.Clear();

            var temp = new byte[1];
            // char index
            for (var i = 0; i <= 0xff; i++)
            {
                temp[0] = (byte)i;
                var index = 0;

                for (var j = 0; j < this.CharData.Count; j++)
                {
                    if (this.CharData[j].Char == temp[0])
                    {
                        // With no match, index stays 0, so byte values with no glyph map to the
                        // first glyph.
                        index = j;
                        break;
                    }
                }
                // Stored as a byte, so only glyph positions 0 to 255 fit.
                tempData.Add((byte)index);

                var desc = "0";
                // Control codes and the listed values show as a space in the comment; for 0x5c, a
                // backslash before the line break would splice the next entry into the C comment.
                if (i == 0 || (i >= 0 && i < 32) || i == 0x5c || i == 0x7f || i == 0x81 || i == 0x8d || i == 0x8f || i == 0x90 || i == 0x9d)
                {
                    desc = " ";
                }
                else
                {
                    // Encoding.Default is the system ANSI code page, so the comment text depends
                    // on the machine.
                    desc = Encoding.Default.GetString(temp);
                }

                // If 'A' sits at index 11, the line for 65 reads "11, // 65 = A"; the comma is
                // left off after entry 255.
                sb.AppendFormat("{2}{3} // {0} = {1}\r\n", i, desc, index, i < 255 ? "," : "");
            }

            this.mapping_table = tempData.ToArray();
            Size += mapping_table.Length;

            sb.Append("};\r\n\r\n");

            sb.AppendFormat("const unsigned char {0}_width_table[] PROGMEM = {{\r\n", Name);
            tempData.Clear();

            // char widths
            for (var i = 0; i < this.CharData.Count; i++)
            {
                temp[0] = this.CharData[i].Char;
                // The width is cut down to a byte.
                tempData.Add((byte)this.CharData[i].Width);
                sb.AppendFormat("{0}{2} // {1} \r\n", this.CharData[i].Width, Encoding.Default.GetString(temp), (i < this.CharData.Count - 1)?",":"");
            }

            this.width_table = tempData.ToArray();
            Size += width_table.Length;
            sb.Append("};\r\n\r\n");

            sb.AppendFormat("const unsigned int {0}_offset_table[] PROGMEM = {{\r\n", Name);
            this.offset_table = new int[this.CharData.Count];
            var offset = 0;
            for (var i = 0; i < this.CharData.Count; i++)
            {
                temp[0] = this.CharData[i].Char;
                offset_table[i] = offset;
                sb.AppendFormat("{0}{2} // {1} \r\n", offset, Encoding.Default.GetString(temp), (i < this.CharData.Count - 1) ? "," : "");
                // Advances by rows times the bytes in row 0, so a glyph of 2 rows of 8 bytes moves
                // the next offset from 0 to 16. A glyph with no rows throws here.
                offset += this.CharData[i].DataRows.Length * this.CharData[i].DataRows[0].Data.Length;
            }

            // Each offset entry is counted as two bytes.
            Size += offset_table.Length * 2;
            sb.Append("};\r\n\r\n");


            // glyph_width is always written as 0, and glyph_height comes from glyphHeight, which
            // this method does not set.
            sb.AppendFormat("const struct FONT_DEF {0} = {{\r\n   0, \t// glyph_width\r\n   {1}, \t// glyph_height\r\n   {0}_char_table, \t// ptr to glyph_table\r\n   {0}_mapping_table, \t// ptr to mapping_table\r\n   {0}_width_table,\r\n   {0}_offset_table\r\n}};\r\n", Name, glyphHeight);
            sb.Append("\r\n\r\n");
            // Font must be set, or this line throws.
            sb.AppendFormat("// Font: {0}\r\n// {1}\r\n// needed: {2} Bytes\r\n", Font.ToString(), Chars, this.Size);

            if (!string.IsNullOrEmpty(pathName))
            {
                // Overwrites any existing file, in the same ANSI code page used for the comments.
                using (var sw = new StreamWriter(pathName, false, Encoding.Default))
                {
                    sw.Write(sb.ToString());
                }
            }

            // The text is returned whether or not a file was written.
            return sb.ToString();
        }

        public string ToData()
        {
            return ObjectSerialize.ObjectToString(this);
        }

        public static GLCDFont FromData(string data)
        {
            // Returns null when the stored object is not a GLCDFont; malformed hex throws.
            return ObjectSerialize.StringToObject(data) as GLCDFont;
        }
    }
}
