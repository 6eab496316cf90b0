using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Muitine.Emv.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Core.Messages
{
    /// <summary>
    /// The settings of the EMV gateway's connections edited together: the gateway's own (Main),
    /// NTKS and MDAS; a connection the gateway does not have stays null.
    /// </summary>
    public class EmvLoginData : OrmEntityRow
    {
        public EmvLoginData()
        {
        }

        /// <summary>
        /// Takes the runners' settings; with load they are read from storage first.
        /// </summary>
        public EmvLoginData(IEnumerable<TraderApplicationRunner> runners, bool load)
        {
            var parameters = runners.Select(item => item.Parameters).ToList();
            Main = parameters.OfType<EmvParameters>().FirstOrDefault();
            Ntks = parameters.OfType<NtksParameters>().FirstOrDefault();
            Mdas = parameters.OfType<MdasParameters>().FirstOrDefault();
            if (load)
                Reload();
        }

        [NotMapped]
        public EmvParameters Main { get; set; }

        [NotMapped]
        public NtksParameters Ntks { get; set; }

        [NotMapped]
        public MdasParameters Mdas { get; set; }

        /// <summary>
        /// Reads the stored settings anew.
        /// </summary>
        public void Reload()
        {
            Main?.Initialize();
            Ntks?.Initialize();
            Mdas?.Initialize();
        }

        public override void Save(bool fromCache)
        {
            Main?.SaveParameters();
            Ntks?.SaveParameters();
            Mdas?.SaveParameters();
        }
    }
}
