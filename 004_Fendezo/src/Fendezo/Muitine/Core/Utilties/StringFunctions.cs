/*
 * Formats byte counts as short text with decimal units, and turns URL text into hex so it can form
 * part of a file name and be read back. GenerateFileName joins an original name's first
 * dash-separated part with the hex of an absolute URL, and Decode reverses Encode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Fendezo.Muitine.Core.Utilties
{
    /// <summary>
    /// Metodai, kurie keičia string tipo duomenis
    /// </summary>
    public class StringFunctions
    {
        /// <summary>
        /// Gražina baitų skaičių pagal standartą: B,KB,MB,GB,TB,PB,EB,ZB,YB
        /// </summary>
        public static string ByteSize(long size)
        {
            string[] suffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };

            if (size == 0)
                return string.Format("{0}{1:0.#} {2}", null, 0, suffixes[0]);

            var absoluteSize = Math.Abs((double)size);

            // The whole base-1000 logarithm picks the unit, e.g. 1500 gives order 1, then 1.5 and
            // 1.5 KB; -2000000 gives -2 MB, and 1234567 shows as 1.2 MB since one decimal is kept.
            var order = (int)Math.Log(absoluteSize, 1000);
            var index = (order >= suffixes.Length) ? suffixes.Length - 1 : order;

            var indexedSize = absoluteSize / Math.Pow(1000, index);

            return string.Format("{0}{1:0.#} {2}", size < 0 ? "-" : null, indexedSize, suffixes[index]);
        }
    }

    public class UrlStringEncoder
    {
        /// <summary>
        /// Atlieka url ar to panašios string informacijos enkodavimą, kad eitų konvertuoti į failo pavadinimą tarp kitko
        /// </summary>
        public static string Encode(string testUrl)
        {
            // Each ASCII byte becomes two uppercase hex digits with the dashes removed, e.g. A
            // becomes 41; characters outside ASCII are encoded as question marks.
            return BitConverter.ToString(Encoding.ASCII.GetBytes(testUrl)).Replace("-", string.Empty);
        }

        /// <summary>
        /// Dekoduoja informaciją, kuri buvo enkoduota Encode metodu. 
        /// </summary>
        public static string Decode(string encoded)
        {
            var data = new List<string>();
            var encodedText = encoded;
            while (encodedText.Length > 0)
            {
                var buffer = "";
                // A trailing single character is skipped, and chunks of whitespace are not added.
                if (encodedText.Length >= 2)
                    buffer = encodedText.Substring(0, 2);

                if (!string.IsNullOrWhiteSpace(buffer))
                    data.Add(buffer);
                if (encodedText.Length > 2)
                    encodedText = encodedText.Substring(2);
                else
                    encodedText = "";
            }

            var result = new List<byte>();
            foreach (var item in data)
            {
                // A chunk that isn't hex makes Convert.ToByte throw a FormatException.
                var intValue = Convert.ToByte(item, 16);
                result.Add(intValue);
            }

            return Encoding.ASCII.GetString(result.ToArray());
        }

        public static string GenerateFileName(string originalName, string url)
        {
            // A URL that isn't absolute leaves the original name unchanged.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return originalName;
            var originalType = Path.GetExtension(originalName);
            var fileNameWithOutExtension = Path.GetFileNameWithoutExtension(originalName);
            // Keeping only the text before the first dash drops an earlier hex suffix, so renaming
            // report-41.pdf starts again from report.
            fileNameWithOutExtension = fileNameWithOutExtension.Split(new[] { "-" }, StringSplitOptions.None).FirstOrDefault();
            // Spaces and slashes are trimmed from both ends first, so a URL with or without its
            // trailing slash gives the same name.
            var uriConvert = Encode(uri.AbsoluteUri.Trim(' ', '/'));

            return Path.ChangeExtension(fileNameWithOutExtension + "-" + uriConvert, originalType);
        }
    }
}
