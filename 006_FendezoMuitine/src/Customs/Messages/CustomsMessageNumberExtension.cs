using System;
using System.Linq;

namespace Fendezo.Muitine.Customs.Messages
{
    public static class CustomsMessageNumberExtension
    {
        /// <summary>
        /// The number of the message class named typeName in the system: as registered, else the
        /// number spelled as the name.
        /// </summary>
        public static CustomsMessageNumber FromName(string typeName, CustomsSystemName system)
        {
            var info = CustomsMessageInfo.Registered.FirstOrDefault(item => item.System == system && item.Type?.Name == typeName);
            if (info != null)
                return info.Message;
            if (Enum.TryParse(typeName, true, out CustomsMessageNumber number))
                return number;
            throw new ArgumentException(typeName);
        }
    }
}
