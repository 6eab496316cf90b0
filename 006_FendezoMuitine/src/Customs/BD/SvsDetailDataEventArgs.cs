/*
 * Event arguments carrying a list of SvsDataDetail rows and a settable Cancel flag.
 */
using Fendezo.Muitine.SVS.Data;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.BD
{
    public class SvsDetailDataEventArgs
    {
        public bool Cancel { get; set; }

        public List<SvsDataDetail> SvsDetail { get; set; }
    }
}
