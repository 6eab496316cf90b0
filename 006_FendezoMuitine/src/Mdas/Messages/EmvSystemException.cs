using System;

namespace Fendezo.Muitine.Mdas.Messages
{
    public class EmvSystemException : Exception
    {
    }
}
