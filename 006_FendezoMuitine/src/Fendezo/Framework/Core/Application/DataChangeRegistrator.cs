using System;
using Fendezo.Klevas.Core.Application;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Framework.Core.Application
{
    /// <summary>
    /// Tells lists and forms that stored data changed. Handlers run on the UI thread when the UI
    /// system runs.
    /// </summary>
    public class DataChangeRegistrator
    {
        public event Action<DataChangeEventArgs> DataChanged;

        public void Register(DataChangeEventArgs args)
        {
            var handlers = DataChanged;
            if (handlers == null) return;

            if (UiSystem.IsInitialized && UiSystem.Context != null)
                UiSystem.Context.Post(state => handlers(args), null);
            else
                handlers(args);
        }
    }
}
