using Fendezo.Klevas;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Messages;
using Fendezo.Muitine.Mdas.Messages;

namespace Fendezo.Muitine.Customs.BD.Header
{
    /// <summary>
    /// The MDAS representatives, opened with the EMV parameters of the administrator (their
    /// SignCert is the administrator's certificate).
    /// </summary>
    public class RepresentativeListUiModelForm : DataListUiModelForm<MdasRepresentativeData>
    {
        public RepresentativeListUiModelForm(EmvParameters emvParameters)
        {
            EmvParameters = emvParameters;
        }

        public EmvParameters EmvParameters { get; }

        protected override void SetFormCaption()
        {
            Text = Lang.GetString("Atstovai");
        }

        protected override UiModelBaseListDescriptor GetListDescriptor()
        {
            return new RepresentativeListUiModelDescriptor();
        }
    }
}
