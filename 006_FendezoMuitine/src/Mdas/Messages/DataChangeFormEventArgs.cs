using System;
using System.Collections.Generic;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// A data change that one form announces for another: which form asked, from which screen,
    /// and the rows picked there.
    /// </summary>
    public class DataChangeFormEventArgs : DataChangeEventArgs
    {
        public DataChangeFormEventArgs(Type type, object identity, object identityObject = null, IUiForm form = null)
            : base(type, identity, identityObject)
        {
            Form = form;
        }

        /// <summary>
        /// The form the change is meant for.
        /// </summary>
        public IUiForm Form { get; set; }

        /// <summary>
        /// The screen the change comes from.
        /// </summary>
        public FromWhere From { get; set; }

        /// <summary>
        /// The rows picked, each by column name.
        /// </summary>
        public IList<IDictionary<string, object>> SelectedRows { get; set; }
    }
}
