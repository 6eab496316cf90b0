/*
 * Copies an EmvSystemException's message, code and errors into settable properties and renders
 * them as an HTML page.
 */
using System.Collections.Generic;
using System.Net;
using System.Text;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// An EmvSystemException in a form that can be kept (serialized) and shown.
    /// </summary>
    public class EmvSystemExceptionXml
    {
        public string Message { get; set; }

        public string Code { get; set; }

        public List<string> Errors { get; set; } = new List<string>();

        /// <summary>
        /// Errors is copied into a new list, so later changes to either list do not reach the
        /// other.
        /// </summary>
        public static EmvSystemExceptionXml FromEmvSystemException(EmvSystemException exception)
        {
            return new EmvSystemExceptionXml
            {
                Message = exception.Message,
                Code = exception.Code,
                Errors = new List<string>(exception.Errors)
            };
        }

        /// <summary>
        /// The message, the code and each listed error, as an HTML page.
        /// </summary>
        public string ToHtml()
        {
            var html = new StringBuilder();
            html.Append("<html><body>");
            // Every value is HTML-encoded. A null message gives an empty bold paragraph. The code
            // paragraph appears only when the code is not empty, and the list only when there are
            // errors. For example, message "a<b" with no code or errors yields
            // <html><body><p><b>a&lt;b</b></p></body></html>.
            html.Append("<p><b>").Append(WebUtility.HtmlEncode(Message ?? "")).Append("</b></p>");
            if (!string.IsNullOrEmpty(Code))
                html.Append("<p>").Append(WebUtility.HtmlEncode(Code)).Append("</p>");
            if (Errors.Count > 0)
            {
                html.Append("<ul>");
                foreach (var error in Errors)
                    html.Append("<li>").Append(WebUtility.HtmlEncode(error)).Append("</li>");
                html.Append("</ul>");
            }
            html.Append("</body></html>");
            return html.ToString();
        }
    }
}
