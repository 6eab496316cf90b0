using System;
using System.Collections.Generic;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Named values handed to a query (its parameters), names compared without case.
    /// </summary>
    public class ParametersDictionary : Dictionary<string, object>
    {
        public ParametersDictionary() : base(StringComparer.OrdinalIgnoreCase)
        {
        }
    }
}
