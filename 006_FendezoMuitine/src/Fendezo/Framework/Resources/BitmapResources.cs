using System.Drawing;

namespace Fendezo.Framework.Resources
{
    /// <summary>
    /// The framework's pictures. No picture came with the code, so each one is a blank bitmap
    /// (16x16 for icons; the splash logo 450x150, room for the text drawn on it), made anew on each
    /// read like a resource would be.
    /// </summary>
    public static class BitmapResources
    {
        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        public static Bitmap FendezoLogo => Blank(450, 150);

        public static Bitmap ActivityIndicator => Blank(16, 16);

        public static Bitmap CancelButton => Blank(16, 16);

        public static Bitmap ClearButton => Blank(16, 16);

        public static Bitmap collapse => Blank(16, 16);

        public static Bitmap DataExchange => Blank(16, 16);

        public static Bitmap DeleteDocument => Blank(16, 16);

        public static Bitmap DeleteSmall => Blank(16, 16);

        public static Bitmap EditDocument => Blank(16, 16);

        public static Bitmap empty => Blank(16, 16);

        public static Bitmap Excel => Blank(16, 16);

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

        public static Bitmap PDF => Blank(16, 16);

        public static Bitmap PlusAdd => Blank(16, 16);

        public static Bitmap Print => Blank(16, 16);

        public static Bitmap RefreshData => Blank(16, 16);

        public static Bitmap Save => Blank(16, 16);

        public static Bitmap SaveButton => Blank(16, 16);

        public static Bitmap Word => Blank(16, 16);
    }
}
