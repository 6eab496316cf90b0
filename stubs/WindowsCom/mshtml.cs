// Stand-in for the MSHTML document model (COM, Windows only): the members the program calls on a page.
namespace mshtml
{
    public interface IHTMLElement
    {
        void setAttribute(string strAttributeName, object AttributeValue, int lFlags = 1);
    }

    public interface IHTMLElementCollection
    {
        int length { get; }
        object item(object name = null, object index = null);
    }

    public interface IHTMLDocument3
    {
        IHTMLElementCollection getElementsByName(string v);
    }
}
