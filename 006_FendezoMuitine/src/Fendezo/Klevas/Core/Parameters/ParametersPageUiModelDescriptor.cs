/*
 * Turns a page's members into UI model items in member order, inserting line breaks and groups. A
 * single flag tracks whether the current line already holds something, and each kind of member
 * reads and updates it to decide where breaks go.
 */
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// Lays out a parameters page: each separator starts a group, an input that says so ends its
    /// line, custom controls are groups of their own unless they say otherwise.
    /// </summary>
    public class ParametersPageUiModelDescriptor : UiModelDescriptor<ParametersPageUiModelController>
    {
        private readonly ParametersPageMemberCollection members;

        public ParametersPageUiModelDescriptor(ParametersPageDataCore page, ParametersPageMemberCollection members)
            : base(new ParametersPageUiModelController(page))
        {
            this.members = members;
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // True once something sits on the current line; a group separator or a line break
            // clears it.
            bool isLineStarted = false;
            foreach (var member in members)
            {
                var valueMember = member as IParameterValueMember;
                if (valueMember != null)
                {
                    Add(member);
                    isLineStarted = true;
                    if (valueMember.GotoNewLine)
                    {
                        Add(new UiModelNextLine());
                        isLineStarted = false;
                    }
                    continue;
                }

                var customControl = member as ParameterPageCustomControl;
                if (customControl != null)
                {
                    // A null ControlGetter gives a null control, which is still added.
                    var control = customControl.ControlGetter?.Invoke();
                    if (customControl.IsGroup)
                    {
                        Add(new UiModelGroupCustom(control));
                        isLineStarted = false;
                    }
                    else
                    {
                        // A non-group control starts a new line when something is already on the
                        // current one: value member A followed by control C gives A, line break,
                        // C.
                        if (isLineStarted) Add(new UiModelNextLine());
                        Add(control);
                        isLineStarted = true;
                    }
                    continue;
                }

                Add(member);
                // Any other member is added as it is; only a group separator leaves the line empty
                // after it.
                isLineStarted = !(member is UiModelGroupSeparator);
            }
        }
    }
}
