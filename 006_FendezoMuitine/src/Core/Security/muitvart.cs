using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Core.Utilities;

namespace Fendezo.Muitine.Core.Security
{
    public class muitvart : Basic.Classification.ClassificationOrmEntityRow
    {
        public bool IsConnected { get; set; }

        [NotMapped]
        public bool IsPasswordMode { get; set; }

        /// <summary>
        /// The password and its confirmation as typed; only their check sum is kept.
        /// </summary>
        [NotMapped]
        public string ConfirmPassword { get; set; }

        [NotMapped]
        public string Password { get; set; }

        public string user_dir { get; set; }

        /// <summary>
        /// The user's code, the row's identity.
        /// </summary>
        [Key]
        public string user_kod { get; set; }

        public string user_name { get; set; }

        public DateTime? user_logt { get; set; }

        /// <summary>
        /// The password's check sums (MuitinePassword): 1 the password, 2 "password required",
        /// 3 the user's data, 4 "administrator".
        /// </summary>
        public int CheckSum1 { get; set; }

        public int CheckSum2 { get; set; }

        public int CheckSum3 { get; set; }

        public int CheckSum4 { get; set; }

        private EncodedPassword encodedPassword;

        /// <summary>
        /// The row's user and check sums, as MuitinePassword reads them.
        /// </summary>
        [NotMapped]
        public EncodedPassword EncodedPassword
        {
            get
            {
                if (encodedPassword == null) encodedPassword = new EncodedPassword();
                encodedPassword.UserCode = user_kod;
                encodedPassword.UserName = user_name;
                encodedPassword.CheckSum1 = CheckSum1;
                encodedPassword.CheckSum2 = CheckSum2;
                encodedPassword.CheckSum3 = CheckSum3;
                encodedPassword.CheckSum4 = CheckSum4;
                encodedPassword.IsLoaded = IsLoaded;
                return encodedPassword;
            }
        }

        [NotMapped]
        public bool IsPasswordRequired
        {
            get => new MuitinePassword(EncodedPassword).IsPasswordRequired;
            set => ChangeEncoded(password => password.IsPasswordRequired = value);
        }

        [NotMapped]
        public bool IsAdministrator
        {
            get => new MuitinePassword(EncodedPassword).IsAdministrator;
            set => ChangeEncoded(password => password.IsAdministrator = value);
        }

        /// <summary>
        /// The top menu bars closed to the user, ';' between their keys, as the restrictions form
        /// set them; null while unchanged. They are kept with the user's parameters.
        /// </summary>
        [NotMapped]
        public string Apribojimai { get; set; }

        public string[] GetApribojimai()
        {
            var restrictions = Apribojimai ?? ParametersStorage.Read(MuitineApplication.Environment, user_kod?.Trim(), "Apribojimai", "Meniu");
            return (restrictions ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public void ChangePassword(string password)
        {
            ChangeEncoded(muitinePassword => muitinePassword.ChangePassword(password));
        }

        /// <summary>
        /// The user's code or name enter the check sum of the user's data, so it is counted anew.
        /// </summary>
        public override void Save(bool fromCache)
        {
            ChangeEncoded(password => { });
            base.Save(fromCache);
            if (Apribojimai != null)
                ParametersStorage.Write(MuitineApplication.Environment, user_kod.Trim(), "Apribojimai", "Meniu", Apribojimai);
        }

        /// <summary>
        /// A deleted user's parameters are deleted with him.
        /// </summary>
        public override void UpdateDatabase()
        {
            bool isDeleted = IsDeleted && !IsNew;
            base.UpdateDatabase();
            if (isDeleted)
                ParametersStorage.DeleteUser(MuitineApplication.Environment, user_kod.Trim());
        }

        /// <summary>
        /// A user is kept only under a code, and a new password only as its confirmation repeats it.
        /// </summary>
        public override void DefaultValidate()
        {
            base.DefaultValidate();
            if (string.IsNullOrWhiteSpace(user_kod))
                throw new OrmIntegrityException(Lang.GetString("NenurodytasVartotojoKodas"), this, nameof(user_kod));
            if ((Password ?? "") != (ConfirmPassword ?? ""))
                throw new OrmIntegrityException(Lang.GetString("NesutampaSlaptazodziai"), this, nameof(ConfirmPassword));
        }

        private void ChangeEncoded(Action<MuitinePassword> change)
        {
            var password = new MuitinePassword(EncodedPassword) { IsPasswordMode = IsPasswordMode };
            change(password);
            password.UpdateCheckSum();
            IsPasswordMode = password.IsPasswordMode;
            CheckSum1 = password.EncodedPassword.CheckSum1;
            CheckSum2 = password.EncodedPassword.CheckSum2;
            CheckSum3 = password.EncodedPassword.CheckSum3;
            CheckSum4 = password.EncodedPassword.CheckSum4;
        }
    }
}
