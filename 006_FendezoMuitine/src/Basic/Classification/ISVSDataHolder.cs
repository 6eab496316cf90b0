using Fendezo.Muitine.Customs.BD;
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    /// <summary>
    /// A document that takes its goods from SVS data: it asks the forms to let the user pick SVS
    /// documents or lines.
    /// </summary>
    public interface ISVSDataHolder
    {
        event Action<SvsHeadersDataEventArgs> SvsHeadersPickRequest;

        event Action<SvsDetailDataEventArgs> SvsLinesPickRequest;

        void PickSvsHeaders(SvsHeadersDataEventArgs eventArgs);

        void PickSvsLines(SvsDetailDataEventArgs eventArgs);
    }
}
