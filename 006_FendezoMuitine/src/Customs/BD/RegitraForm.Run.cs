using SHDocVw;

namespace Fendezo.Muitine.Customs.Bd
{
    public partial class RegitraForm
    {
        /// <summary>
        /// Opens the register's search page in the browser; the body number is put into the page
        /// when it has loaded.
        /// </summary>
        private void Run()
        {
            ie = new InternetExplorer();
            ie.DocumentComplete += Ie_DocumentComplete;
            ie.Navigate(link);
        }
    }
}
