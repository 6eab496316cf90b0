/*
 * Holds a control notification's date and text and builds a one-line heading from them. The
 * caption comes from Lang, so a missing text shows the key "ControlNotification".
 */
using System;
using Fendezo.Klevas;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    public class ControlNotificationGroup : DocumentGroup
    {
        public ControlNotificationGroup()
        {
            CreateItems();
        }

        public ControlNotificationGroup(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            notificationDate = new DocumentItem<DateTime?>(this, nameof(notificationDate));
            text = new DocumentItem<string>(this, nameof(text));
        }

        public DocumentItem<DateTime?> notificationDate { get; private set; }

        public DocumentItem<string> text { get; private set; }
    
        /// <summary>
        /// The heading of the notification: its name and the date it came.
        /// </summary>
        public string GetNotificationText()
        {
            var caption = Lang.GetString("ControlNotification");
            // Without a date only the caption is returned. Otherwise the date follows after a
            // space, in year-month-day hour:minute form with no seconds.
            return notificationDate.Value == null ? caption : $"{caption} {notificationDate.Value:yyyy-MM-dd HH:mm}";
        }
    }
}
