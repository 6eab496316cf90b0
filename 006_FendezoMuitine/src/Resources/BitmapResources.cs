/*
 * Every picture the program asks for by name comes back as a blank image of a fixed size, built by
 * the framework's Blank or BlankIcon helper each time a property is read. Nothing is stored
 * between reads, and no state or call order is shared. Sizes fall into three groups: 16x16 for the
 * small toolbar and menu pictures, 32x32 for the one large Bitmap and for every Icon, and larger
 * sizes for the document part backgrounds.
 */
using System.Drawing;
using FrameworkBitmaps = Fendezo.Framework.Resources.BitmapResources;

namespace Fendezo.Muitine.Resources
{
    /// <summary>
    /// The program's pictures. No picture came with the code, so each one is a blank bitmap made
    /// anew on each read: 16x16 for icons, 32x32 for large ones, and for a document part's
    /// background the area its fields take (the BD's header and goods parts: the place their
    /// form's layout gives them, up to the next part).
    /// </summary>
    public static class BitmapResources
    {
        /// <summary>
        /// Every Bitmap property goes through here, so how blank images are made can be changed in
        /// one place. The Bitmap returned is IDisposable, and the caller holding it is the one to
        /// dispose it.
        /// </summary>
        private static Bitmap Blank(int width, int height)
        {
            return FrameworkBitmaps.Blank(width, height);
        }

        /// <summary>
        /// A blank 32x32 icon.
        /// </summary>
        private static Icon BlankIcon()
        {
            // Only the Icon properties use this, and 32 is the one size passed, so all of them
            // come out alike.
            return FrameworkBitmaps.BlankIcon(32);
        }

        /// <summary>
        /// 16x16 is the size of every small toolbar and menu picture below, so a row of them lines
        /// up without scaling.
        /// </summary>
        public static Bitmap BAPuploadIcon => Blank(16, 16);

        public static Bitmap Bnd12 => Blank(380, 122);

        /// <summary>
        /// The _ek and _im variants of a part have the same size, so a form can use either one in
        /// the same place.
        /// </summary>
        public static Bitmap Bnd14_ek => Blank(380, 306);

        public static Bitmap Bnd14_im => Blank(380, 306);

        /// <summary>
        /// Bnd21 is 34 wide and 193 high, unlike the other Bnd parts, which are at least 340 wide.
        /// </summary>
        public static Bitmap Bnd21 => Blank(34, 193);

        public static Bitmap Bnd22 => Blank(340, 50);

        public static Bitmap Bnd23_ek => Blank(780, 310);

        public static Bitmap Bnd23_im => Blank(780, 310);

        public static Bitmap ChooseMode => Blank(16, 16);

        public static Bitmap CloneDocument => Blank(16, 16);

        /// <summary>
        /// Most Cmr parts are 770 wide or about half that, between 370 and 395 wide.
        /// </summary>
        public static Bitmap CmrPart01a => Blank(390, 470);

        public static Bitmap CmrPart01b => Blank(390, 355);

        public static Bitmap CmrPart01c => Blank(395, 118);

        public static Bitmap CmrPart02a => Blank(770, 351);

        public static Bitmap CmrPart02b => Blank(390, 190);

        public static Bitmap CmrPart02b2 => Blank(390, 190);

        public static Bitmap CmrPart03a => Blank(770, 218);

        public static Bitmap CmrPart03a2 => Blank(770, 218);

        public static Bitmap CmrPart03b => Blank(370, 102);

        public static Bitmap CmrPart11a => Blank(390, 430);

        public static Bitmap CmrPart11b => Blank(380, 380);

        public static Bitmap CmrPart11c => Blank(490, 60);

        public static Bitmap CmrPart12a => Blank(770, 345);

        public static Bitmap CmrPart12b => Blank(760, 170);

        public static Bitmap CmrPart13a => Blank(760, 160);

        public static Bitmap CmrPart21a => Blank(770, 130);

        public static Bitmap CmrPart21b => Blank(770, 100);

        /// <summary>
        /// At 890 wide, CmrPart21c is the widest of the Cmr parts.
        /// </summary>
        public static Bitmap CmrPart21c => Blank(890, 120);

        public static Bitmap CmrPart22a => Blank(770, 346);

        public static Bitmap CmrPart23a => Blank(770, 100);

        public static Bitmap CmrPart23b => Blank(770, 120);

        public static Bitmap CmrPart23c => Blank(760, 220);

        public static Bitmap DataContainer_FastMoveNextHS => Blank(16, 16);

        public static Bitmap DataContainer_FastMovePreviousHS => Blank(16, 16);

        public static Bitmap DataContainer_MoveNextHS => Blank(16, 16);

        public static Bitmap DataContainer_MovePreviousHS => Blank(16, 16);

        public static Bitmap DeleteDocument => Blank(16, 16);

        public static Bitmap DeleteSmall => Blank(16, 16);

        public static Bitmap EditDocument => Blank(16, 16);

        public static Bitmap empty => Blank(16, 16);

        public static Bitmap ExportButton => Blank(16, 16);

        public static Bitmap ImportButton => Blank(16, 16);

        /// <summary>
        /// InternetLarge is the only 32x32 Bitmap; internet and internet1 are the 16x16 ones.
        /// </summary>
        public static Bitmap InternetLarge => Blank(32, 32);

        public static Bitmap LoadingCircle => Blank(16, 16);

        public static Bitmap Mokn => Blank(370, 210);

        public static Bitmap NewDocument => Blank(16, 16);

        public static Bitmap Print => Blank(16, 16);

        /// <summary>
        /// The Prk parts come in two widths, 475 and 305.
        /// </summary>
        public static Bitmap Prk11 => Blank(475, 153);

        public static Bitmap Prk12 => Blank(305, 34);

        public static Bitmap Prk13 => Blank(475, 85);

        public static Bitmap Prk14_ek => Blank(305, 204);

        public static Bitmap Prk14_im => Blank(305, 204);

        public static Bitmap Properties => Blank(16, 16);

        public static Bitmap PropertiesHH => Blank(16, 16);

        public static Bitmap RefreshData => Blank(16, 16);

        public static Bitmap Save => Blank(16, 16);

        public static Bitmap SaveButton => Blank(16, 16);

        public static Bitmap SaveToArchive => Blank(16, 16);

        public static Bitmap SearchButton => Blank(16, 16);

        /// <summary>
        /// TirPart1, tirdoc2 and tirdoc3 share the size 780x380.
        /// </summary>
        public static Bitmap TirPart1 => Blank(780, 380);

        public static Bitmap airw_11 => Blank(770, 407);

        public static Bitmap airw_12 => Blank(770, 160);

        public static Bitmap airw_20 => Blank(770, 289);

        public static Bitmap airw_31 => Blank(270, 310);

        public static Bitmap airw_32 => Blank(510, 310);

        /// <summary>
        /// The atrdoc and eurdoc parts are 770 wide, except eurdoc21 and eurdoc22, which are 730
        /// wide.
        /// </summary>
        public static Bitmap atrdoc11 => Blank(770, 393);

        public static Bitmap atrdoc12 => Blank(770, 442);

        public static Bitmap atrdoc13 => Blank(770, 230);

        public static Bitmap bdkbnd1113 => Blank(770, 260);

        public static Bitmap bdkbnd12 => Blank(350, 130);

        public static Bitmap bdkbnd14 => Blank(770, 210);

        public static Bitmap bdkbnd21 => Blank(400, 70);

        public static Bitmap bdkbnd22 => Blank(300, 120);

        public static Bitmap bdkprk11 => Blank(480, 190);

        public static Bitmap bdkprk12 => Blank(480, 190);

        public static Bitmap bdkprk13 => Blank(480, 190);

        public static Bitmap bdkprk14 => Blank(480, 190);

        /// <summary>
        /// The _ek, _im and _tr variants of bnd1113 are all 400x428.
        /// </summary>
        public static Bitmap bnd1113_ek => Blank(400, 428);

        public static Bitmap bnd1113_im => Blank(400, 428);

        public static Bitmap bnd1113_tr => Blank(400, 428);

        public static Bitmap book => Blank(16, 16);

        /// <summary>
        /// btarrow, dnarrow, emvartai, muitine, sum, tparrow and uparrow are Icons, not Bitmaps,
        /// and all come from BlankIcon. emvartai1 is the Bitmap with the similar name.
        /// </summary>
        public static Icon btarrow => BlankIcon();

        public static Bitmap codata => Blank(16, 16);

        public static Bitmap coprdata => Blank(16, 16);

        public static Bitmap copy16 => Blank(16, 16);

        public static Icon dnarrow => BlankIcon();

        public static Icon emvartai => BlankIcon();

        public static Bitmap emvartai1 => Blank(16, 16);

        public static Bitmap emvsave => Blank(16, 16);

        public static Bitmap emvsend => Blank(16, 16);

        public static Bitmap envelope1 => Blank(16, 16);

        public static Bitmap eurdoc11 => Blank(770, 393);

        public static Bitmap eurdoc12 => Blank(770, 299);

        public static Bitmap eurdoc13 => Blank(770, 170);

        public static Bitmap eurdoc21 => Blank(730, 280);

        public static Bitmap eurdoc22 => Blank(730, 320);

        public static Bitmap exit => Blank(16, 16);

        public static Bitmap gryni => Blank(16, 16);

        public static Bitmap help => Blank(16, 16);

        public static Bitmap internet => Blank(16, 16);

        public static Bitmap internet1 => Blank(16, 16);

        public static Bitmap invoice => Blank(16, 16);

        public static Bitmap klasif1 => Blank(16, 16);

        public static Bitmap list => Blank(16, 16);

        public static Bitmap mdassis => Blank(16, 16);

        public static Bitmap mdf_sar => Blank(16, 16);

        public static Icon muitine => BlankIcon();

        public static Bitmap muitpak1 => Blank(16, 16);

        public static Bitmap options => Blank(16, 16);

        public static Bitmap pointer1 => Blank(16, 16);

        public static Bitmap ppm => Blank(16, 16);

        public static Bitmap print1 => Blank(16, 16);

        public static Bitmap refresh => Blank(16, 16);

        public static Bitmap seafarestate_new => Blank(16, 16);

        /// <summary>
        /// The smgs parts range from 110x56 up to 770x350, and smgs21 and smgs25 share 630x240.
        /// </summary>
        public static Bitmap smgs11a => Blank(410, 460);

        public static Bitmap smgs11b => Blank(370, 460);

        public static Bitmap smgs12a => Blank(110, 56);

        public static Bitmap smgs12b => Blank(770, 268);

        public static Bitmap smgs13a => Blank(770, 90);

        public static Bitmap smgs13b => Blank(770, 350);

        public static Bitmap smgs21 => Blank(630, 240);

        public static Bitmap smgs25 => Blank(630, 240);

        public static Bitmap spellck => Blank(16, 16);

        public static Bitmap spellshw => Blank(16, 16);

        public static Icon sum => BlankIcon();

        public static Bitmap table => Blank(16, 16);

        public static Bitmap taxesSummary => Blank(370, 210);

        public static Bitmap text => Blank(16, 16);

        public static Bitmap tirdoc2 => Blank(780, 380);

        public static Bitmap tirdoc3 => Blank(780, 380);

        public static Icon tparrow => BlankIcon();

        public static Icon uparrow => BlankIcon();

        public static Bitmap users => Blank(16, 16);

        public static Bitmap vd1 => Blank(16, 16);

        public static Bitmap vd2 => Blank(16, 16);

        public static Bitmap vd3 => Blank(16, 16);

        /// <summary>
        /// The five vdbis parts, including the _nofooter one, all share 590x300, so any of them
        /// fits the same place.
        /// </summary>
        public static Bitmap vdbis11 => Blank(590, 300);

        public static Bitmap vdbis12 => Blank(590, 300);

        public static Bitmap vdbis13 => Blank(590, 300);

        public static Bitmap vdbis14 => Blank(590, 300);

        public static Bitmap vdbis15_nofooter => Blank(590, 300);

        /// <summary>
        /// At 880x760, vdbnd2 is the largest image here.
        /// </summary>
        public static Bitmap vdbnd2 => Blank(880, 760);
    }
}
