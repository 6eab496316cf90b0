/*
 * Eight modes with default numbering from zero, so DocumentReload is 0 and ZonePpmJsonExport is 7;
 * inserting or reordering names shifts every later number.
 */
namespace Fendezo.Muitine.Customs.PPMExchange
{
    public enum PPMExchangeMode
    {
        DocumentReload,
        Write,
        CopyFromMdfToPmfFolder,
        ZoneDocumentSaveToArchive,
        ZoneDeleteToArchive,
        ZoneDocumentExportMdasXml,
        ZonePpmDbfExport,
        ZonePpmJsonExport
    }
}
