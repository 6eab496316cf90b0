using System;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// The row's data break a rule; Sender and Member point at the value to correct.
    /// </summary>
    public class OrmIntegrityException : Exception
    {
        public OrmIntegrityException(string message) : base(message)
        {
        }

        public OrmIntegrityException(string message, object sender, string member) : base(message)
        {
            Sender = sender;
            Member = member;
        }

        public object Sender { get; }

        public string Member { get; }
    }
}
