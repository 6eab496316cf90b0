/*
 * XML container for saved query settings. XmlSerializer writes it as a MuitineProfiles root with a
 * DateTime attribute and a Settings element holding Setting items. SettingsList exposes the same
 * settings as QuerySettingCore for callers working with the base type. Progress and error messages
 * go to EventLogger when a handler is attached.
 */
using System;
using Fendezo.Klevas.Core.Application;
using Fendezo.Muitine.Core.Orm;
using Fendezo.Klevas.Core.Controls.Design;
using Fendezo.Klevas.Core.Controls;
using System.Collections.Generic;
using System.Windows.Forms;
using static Fendezo.Klevas.LangSys;
using Fendezo.Muitine.Core.Application;
using Fendezo.Klevas.Core.Orm;
using System.Xml.Serialization;
using System.IO;
using System.Linq;
using static Fendezo.Klevas.Core.Application.ClipBoard;
using System.Xml.Schema;

namespace Fendezo.Klevas.Core.Query
{
	[Serializable()]
	[XmlRoot("MuitineProfiles")]
	public class QueryXmlSerializer : IQueryXmlSerializer
	{
        public event ProgressOutputHandlerWithError EventLogger;

        [XmlAttribute("DateTime")]
        public virtual DateTime tCreated { get; set; }

        [XmlIgnore]
        public List<QuerySettingCore> SettingsList
        {
            // Both SettingsList accessors work on copies. The getter returns a new list, so adding
            // to it does not change the stored settings. The setter needs every item to be a
            // QuerySetting, otherwise Cast throws.
            get
            {
                if (querySettingsList == null)
                    return null;
                return querySettingsList.Cast<QuerySettingCore>().ToList();
            }
            set { querySettingsList = value.Cast<QuerySetting>().ToList(); }
        }

        [System.Xml.Serialization.XmlArray(ElementName = "Settings", IsNullable = false)]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Setting", IsNullable = false)]
        public List<QuerySetting> QuerySettingsList
        {
            get { return querySettingsList; }
            set { querySettingsList = value; }
        }
        private List<QuerySetting> querySettingsList;

        public QueryXmlSerializer()
        {
        }

        public QueryXmlSerializer(IEnumerable<QuerySetting> settings)
        {
            querySettingsList = new List<QuerySetting>();
            if (settings != null)
                querySettingsList.AddRange(settings);
        }

        public void Serialize(TextWriter writer)
        {
            // The serializer is built from GetType(), so a derived type writes and reads its own
            // members as well.
            XmlSerializer mySerializer = new XmlSerializer(GetType());

            mySerializer.Serialize(writer, this);
        }

        public virtual IQueryXmlSerializer DeserializeToNewInstance(TextReader reader)
        {
            XmlSerializer mySerializer = new XmlSerializer(GetType());

            QueryXmlSerializer output = (QueryXmlSerializer)mySerializer.Deserialize(reader);
            // Every deserialized setting is flagged IsLoaded before the new instance is returned.
            output.QuerySettingsList.ForEach((item) => item.IsLoaded = true);

            return output;
        }

        public void LogEvent(string progress, decimal percent, string logMessage, bool isNewLine, bool isError)
        {
            if (EventLogger != null)
                EventLogger(progress, percent, logMessage, isNewLine, isError, false);
        }
    }
}
