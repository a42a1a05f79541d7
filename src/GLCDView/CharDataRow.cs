/*
 * Serializable row of glyph bytes plus a comment for export.
 */
using System;

namespace GLCDView {
    [Serializable]
    public struct CharDataRow {
        public byte[] Data;
        public string Comment;
    }
}
