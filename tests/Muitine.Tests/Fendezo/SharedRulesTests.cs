/*
 * Checks rules from the shared code without a database or server. It covers a password record
 * guarded by checksums, byte sizes written as text, file names that carry an encoded address, and
 * the reduction of a user's signatures to the active ones.
 */
using Fendezo.Muitine.Core.Application.Server;
using Fendezo.Muitine.Core.Utilties;
using muitine.server.Shared.Core.Utilities;
using muitine.server.Shared.Enums.CloudHasp;
using System.IO;
using Xunit;

namespace Muitine.Tests.Fendezo
{
    public class SharedRulesTests
    {
        [Fact]
        public void PasswordChecksAgainstItsChecksumsAndRefusesAnEditedRecord()
        {
            var password = new MuitinePassword(new EncodedPassword { UserCode = "01", UserName = "Jonas" });
            password.IsPasswordRequired = true;
            // The password is stored together with checksums over the record's fields as they are
            // now.
            password.ChangePassword("slapta");

            Assert.True(password.CheckPassword("slapta"));
            Assert.False(password.CheckPassword("kita"));

            // Changing IsAdministrator after the checksums were taken makes even the right
            // password fail, because the record now counts as edited.
            password.IsAdministrator = true;
            Assert.False(password.CheckPassword("slapta"));

            // UpdateCheckSum recomputes the checksums over the current fields, and the right
            // password is accepted again.
            password.UpdateCheckSum();
            Assert.True(password.CheckPassword("slapta"));

            // The flag is drawn at random; a draw ending in 9 must still come out with the asked parity.
            for (int i = 0; i < 300; i++)
                Assert.True(new MuitinePassword(new EncodedPassword { UserCode = "01" }) { IsPasswordRequired = true }.IsPasswordRequired);
        }

        [Fact]
        public void ByteSizeStepsByThousandsAndKeepsTheSign()
        {
            // -3000000000 divided by 1000 three times gives 3, written with GB, and the minus sign
            // is kept.
            Assert.Equal("-3 GB", StringFunctions.ByteSize(-3000000000));
        }

        [Fact]
        public void GeneratedFileNameCarriesTheAddressBack()
        {
            // The generated name keeps the file's extension and, between hyphens, the encoded
            // address.
            var name = UrlStringEncoder.GenerateFileName("tarifai-2023.xml", "http://127.0.0.1/taric/");

            // Split on hyphens: the first part is the stem up to its first hyphen, and the second
            // part is the encoded address.
            var parts = Path.GetFileNameWithoutExtension(name).Split('-');
            Assert.Equal("tarifai", parts[0]);
            Assert.Equal(".xml", Path.GetExtension(name));
            // The address decodes back without its trailing slash.
            Assert.Equal("http://127.0.0.1/taric", UrlStringEncoder.Decode(parts[1]));
        }

        [Fact]
        public void UserFlagsHoldOnlyActiveSignatures()
        {
            // The first flags are the active ones and the second the full set; Sandelis is in the
            // set but not active.
            var user = new UserModel
            {
                AllowedSignatures = UserSignatureModel.FillFromFlagsList(Signatures.MuitineWin | Signatures.Dtar,
                    Signatures.MuitineWin | Signatures.Sandelis | Signatures.Dtar)
            };

            // Only MuitineWin and Dtar come back: the inactive Sandelis is dropped from the user's
            // flags.
            Assert.Equal(Signatures.MuitineWin | Signatures.Dtar, user.GetAllowedSignaturesFlags());
        }
    }
}
