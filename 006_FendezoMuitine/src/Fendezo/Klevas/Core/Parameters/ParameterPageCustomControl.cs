using System;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// A control of the page's own making (a list, a button, a container). It is made when the
    /// page is shown, as a group of its own unless IsGroup is off.
    /// </summary>
    public class ParameterPageCustomControl : IUiModelMember
    {
        public ParameterPageCustomControl(Func<IUiControl> controlGetter)
        {
            ControlGetter = controlGetter;
        }

        public Func<IUiControl> ControlGetter { get; private set; }

        public bool IsGroup { get; set; } = true;
    }
}
