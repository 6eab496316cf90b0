/*
 * The kinds of message a data task can report; names only.
 */
namespace Fendezo.Klevas.Core.Application
{
    public enum DataTaskMessageKind
    {
        Header,
        Begin,
        Message,
        End,
        Exception
    }
}
