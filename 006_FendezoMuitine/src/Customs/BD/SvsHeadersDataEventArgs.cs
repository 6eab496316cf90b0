/*
 * Event arguments carrying a list of SvsDataHead rows and a settable Cancel flag.
 */
using Fendezo.Muitine.SVS.Data;
using System.Collections.Generic;

namespace Fendezo.Muitine.Customs.BD
{
    public class SvsHeadersDataEventArgs
    {
        public bool Cancel { get; set; }

        public List<SvsDataHead> SvsHead { get; set; }
    }
}
