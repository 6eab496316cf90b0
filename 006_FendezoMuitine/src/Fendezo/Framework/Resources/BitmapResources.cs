/*
 * Every property below calls Blank or, for the three file-type icons, BlankIcon, so each read
 * builds a separate object that the caller holds and disposes. BlankIcon writes a whole icon file
 * into memory, in the standard icon layout, and lets Icon parse it back.
 */
using System.Drawing;
using System.IO;

namespace Fendezo.Framework.Resources
{
    /// <summary>
    /// The framework's pictures. No picture came with the code, so each one is a blank bitmap
    /// (16x16 for icons; the logo 430x230, the contact window's size, room for the text drawn on
    /// it), made anew on each read like a resource would be.
    /// </summary>
    public static class BitmapResources
    {
        internal static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        /// <summary>
        /// A blank square icon of the given size, written as an icon file (one 32-bit image) and read back.
        /// </summary>
        internal static Icon BlankIcon(int size)
        {
            // For size 16: 32-bit colour takes 4 bytes a pixel, so 1024 bytes; each 1-bit mask row
            // is padded to a whole 32-bit word, (47/32)*4*16 = 64 bytes; with the 40-byte header
            // the image is 1128 bytes.
            int pixelBytes = size * size * 4;
            int maskBytes = (size + 31) / 32 * 4 * size;
            int imageBytes = 40 + pixelBytes + maskBytes;

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // File header: a reserved zero, type 1 for an icon, then a count of one image.
            writer.Write((short)0);
            writer.Write((short)1);
            writer.Write((short)1);

            // Directory entry: width and height as one byte each, no palette, a reserved byte, one
            // plane, 32 bits a pixel, the image size, and its offset past the 6-byte header and
            // this 16-byte entry.
            writer.Write((byte)size);
            writer.Write((byte)size);
            writer.Write((byte)0);
            writer.Write((byte)0);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(imageBytes);
            writer.Write(6 + 16);

            // Bitmap info header: the height is doubled because the pixel rows and the mask rows
            // are counted together; the zeros leave compression off and the resolution and palette
            // fields unset.
            writer.Write(40);
            writer.Write(size);
            writer.Write(size * 2);
            writer.Write((short)1);
            writer.Write((short)32);
            writer.Write(0);
            writer.Write(pixelBytes + maskBytes);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(0);
            writer.Write(new byte[pixelBytes + maskBytes]);
            writer.Flush();

            // Rewind so Icon reads the file from its first byte.
            stream.Position = 0;
            return new Icon(stream);
        }

        public static Bitmap FendezoLogo => Blank(430, 230);

        public static Bitmap ActivityIndicator => Blank(16, 16);

        public static Bitmap CancelButton => Blank(16, 16);

        public static Bitmap ClearButton => Blank(16, 16);

        public static Bitmap collapse => Blank(16, 16);

        public static Bitmap DataExchange => Blank(16, 16);

        public static Bitmap DeleteDocument => Blank(16, 16);

        public static Bitmap DeleteSmall => Blank(16, 16);

        public static Bitmap EditDocument => Blank(16, 16);

        public static Bitmap empty => Blank(16, 16);

        /// <summary>
        /// Excel, PDF and Word are the only members read as Icon; every other member is a Bitmap.
        /// </summary>
        public static Icon Excel => BlankIcon(16);

        public static Bitmap expand => Blank(16, 16);

        public static Bitmap ExportButton => Blank(16, 16);

        public static Bitmap Folder => Blank(16, 16);

        public static Bitmap Gear => Blank(16, 16);

        public static Bitmap HierarchyView => Blank(16, 16);

        public static Bitmap ImportButton => Blank(16, 16);

        public static Bitmap LevelDown => Blank(16, 16);

        public static Bitmap LevelUp => Blank(16, 16);

        public static Bitmap LoadingCircle => Blank(16, 16);

        public static Bitmap LoadMore => Blank(16, 16);

        public static Bitmap mail_send => Blank(16, 16);

        public static Bitmap NaviLine => Blank(16, 16);

        public static Bitmap NewDocument => Blank(16, 16);

        public static Icon PDF => BlankIcon(16);

        public static Bitmap PlusAdd => Blank(16, 16);

        public static Bitmap Print => Blank(16, 16);

        public static Bitmap RefreshData => Blank(16, 16);

        public static Bitmap Save => Blank(16, 16);

        public static Bitmap SaveButton => Blank(16, 16);

        public static Icon Word => BlankIcon(16);
    }
}
