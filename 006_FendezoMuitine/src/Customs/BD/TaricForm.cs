/*
 * Builds a tariff lookup URL for one goods line and opens it through the application's address
 * opener. The constructor reads the good and its document to set the reference date, commodity
 * code, country and import/export flag. Depending on SearchText, it then builds either an EU TARIC
 * measures link or a LITAR browse link. Show is the only entry point; errors from opening the
 * address are shown in dialogs and are not rethrown.
 */
using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Goods;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;

namespace Fendezo.Muitine.Customs.Bd
{
    public class TaricForm
    {
        private readonly DataSourceEventArgs eventArgs;
        private BDGood good = null;
        private BDDocument bd = null;
        /// <summary>
        /// This value is kept when the good has no document.
        /// </summary>
        private DateTime date = DateTime.Now;
        private string kpnCode = "";
        private string countryCode = "";
        private string link = "";
        private int impexp = 1;
        private TaricForm(DataSourceEventArgs eventArgs)
        {
            this.eventArgs = eventArgs;
            good = eventArgs.DataSource as BDGood;
            if (good is not null)
                bd = good.Document as BDDocument;
            if (bd is not null)
            {
                // The reference date is taken from D54D first, then from D50D, and falls back to
                // the current time when both are empty.
                if (!bd.Header.D54.D54D.Value.IsEmpty())
                    date = bd.Header.D54.D54D.Value;
                else if (!bd.Header.D50.D50D.Value.IsEmpty())
                    date = bd.Header.D50.D50D.Value;
                else
                    date = DateTime.Now;
            }
            // Transit goods use only the first eight characters of the code. For example,
            // "0123456789" becomes "01234567". Other goods use the full KpnCode.
            kpnCode = eventArgs.DefaultFilter == "TransitGood"
                        ? good.D33.D33.KpnCode.SubstringOrEmpty(0, 8)
                        : good.D33.D33.KpnCode;
            // On "EK" documents, the good's own D17A country is used when it is filled in;
            // otherwise the header's D17A is used. All other documents use the good's D34A.
            if (bd.Header.D001 == "EK" && string.IsNullOrWhiteSpace(good.D17A.Value))
                countryCode = bd.Header.D17.D17A.Value;
            else if (bd.Header.D001 == "EK" && !string.IsNullOrWhiteSpace(good.D17A.Value))
                countryCode = good.D17A.Value;
            else
                countryCode = good.D34.D34A.Value;
            // impexp stays 1 unless the document is "EK" or the good is a transit good. The value
            // is used only in the LITAR link.
            if (bd.Header.D001 == "EK" || eventArgs.DefaultFilter == "TransitGood")
                impexp = 2;

            if (eventArgs.SearchText == "TARIC")
                link = GetTaricLink();
            else
                link = GetLitarLink();
        }
        /// <summary>
        /// The query has the form "Lang=lt&amp;SimDate=&lt;yyyyMMdd&gt;&amp;Taric=&lt;code&gt;". It
        /// gains "&amp;Area=&lt;country&gt;" only when a country code is known.
        /// </summary>
        private string GetTaricLink()
        {
            UriBuilder builder = new UriBuilder("https://ec.europa.eu");
            builder.Path = "/taxation_customs/dds2/taric/measures.jsp";
            var par = new List<string>
            {
                "Lang=lt",
                "SimDate=" +date.ToString("yyyyMMdd"),
                "Taric=" + kpnCode,
            };
            if (!string.IsNullOrWhiteSpace(countryCode))
                par.Add("Area=" + countryCode);
            builder.Query = string.Join("&", par);
            return builder.ToString();
        }
        private string GetLitarLink()
        {
            UriBuilder builder = new UriBuilder("https://litarweb.lrmuitine.lt");
            builder.Path = "/taric/web/browseorsearch_LT";
            var par = new List<string>
            {
                "expandelem="+kpnCode,
                string.Format("Year=" + date.Year.ToString("00") + "&Month=" + date.Month.ToString("00") + "&Day=" + date.Day.ToString("00")),
                "issection=n",
                "checkfinal=y",
                string.Format("impexp={0}", impexp)
            };
            if (!string.IsNullOrWhiteSpace(countryCode))
                par.Add("Country=" + countryCode);
            builder.Query = string.Join("&", par);
            return builder.ToString();
        }
        private void Run()
        {
            try
            {
                Fendezo.Klevas.Core.Application.UiSystem.OpenAddress(link);
            }
            catch (Win32Exception ex)
            {
                // Only a Win32Exception with this exact error code produces a warning. Any other
                // Win32Exception is caught without any message.
                if (ex.ErrorCode == -2147467259)
                    UiWarnBox.Show(ex.Message, "\\?\\!&Ok");
            }
            catch (Exception ex)
            {
                UiExceptionBox.Show(ex);
            }
        }
        public static void Show(DataSourceEventArgs eventArgs)
        {
            TaricForm form = new TaricForm(eventArgs);
            form.Run();
        }
    }
}
