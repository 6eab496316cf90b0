using System.Collections.Generic;
using System.IO;

namespace Fendezo.Klevas.Core.Query
{
    /// <summary>
    /// Writes and reads query settings as XML.
    /// </summary>
    public interface IQueryXmlSerializer
    {
        List<QuerySettingCore> SettingsList { get; set; }

        void Serialize(TextWriter writer);

        IQueryXmlSerializer DeserializeToNewInstance(TextReader reader);
    }
}
