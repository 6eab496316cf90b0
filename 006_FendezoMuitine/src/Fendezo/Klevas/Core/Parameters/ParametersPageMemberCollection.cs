using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// The members of a parameters page in their order: separators, inputs bound to parameters and
    /// custom controls.
    /// </summary>
    public class ParametersPageMemberCollection : Collection<IUiModelMember>
    {
        public ParametersPageMemberCollection(ParametersPageDataCore parametersPage)
        {
            ParametersPage = parametersPage;
        }

        public ParametersPageDataCore ParametersPage { get; private set; }

        /// <summary>
        /// The input bound to the parameter, or null when the page has none.
        /// </summary>
        public UiModelControl GetValueMember(object parameter)
        {
            return this.OfType<IParameterValueMember>().FirstOrDefault(item => ReferenceEquals(item.Parameter, parameter)) as UiModelControl;
        }

        /// <summary>
        /// Runs the action on the input bound to the parameter, when the page has one.
        /// </summary>
        public void ExecuteValueMember(object parameter, Action<UiModelControl> action)
        {
            var member = GetValueMember(parameter);
            if (member != null) action(member);
        }
    }
}
