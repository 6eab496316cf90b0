using System;
using System.Collections.Generic;
using System.Linq;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// A page of parameters in the parameters tree. The page defines its inputs for the access of
    /// its tree (user, supervisor or server) and shows them; the inputs keep each edit at once.
    /// </summary>
    public abstract class ParametersPageDataCore : ITreeNode
    {
        private bool isExpanded;
        private bool isChecked;

        protected ParametersPageDataCore()
        {
        }

        protected ParametersPageDataCore(ParametersModuleTree rootNode, Factory factory, ModuleEngineCore dataSource, string key, string caption)
        {
            RootNode = rootNode;
            Factory = factory;
            Module = dataSource;
            Key = key;
            Caption = caption;
        }

        /// <summary>
        /// The tree node the page belongs to.
        /// </summary>
        public ParametersModuleTree RootNode { get; private set; }

        public Factory Factory { get; private set; }

        /// <summary>
        /// The module whose parameters the page edits.
        /// </summary>
        public ModuleEngineCore Module { get; private set; }

        public string Key { get; private set; }

        public string Caption { get; set; }

        /// <summary>
        /// Set by the page when a change takes effect only after the program starts again.
        /// </summary>
        public bool MustRestart { get; set; }

        /// <summary>
        /// Set by the page when what it saved must be read again by whoever uses it (templates,
        /// boxes).
        /// </summary>
        public bool MustReload { get; set; }

        public ParameterAccessType AccessType => RootNode?.AccessType ?? ParameterAccessType.Read;

        /// <summary>
        /// The members the page shows, made by GetMembers.
        /// </summary>
        public ParametersPageMemberCollection Members { get; private set; }

        public virtual string ToTitle()
        {
            return Caption;
        }

        protected virtual void DefineUserParameters(ParametersPageMemberCollection page)
        {
        }

        protected virtual void DefineServerParameters(ParametersPageMemberCollection page)
        {
        }

        protected virtual void DefineSupervisorParameters(ParametersPageMemberCollection page)
        {
        }

        /// <summary>
        /// Brings the inputs up to date with the kept values; a page also enables or disables
        /// inputs here. Runs when the page is shown and after each change of one of its values.
        /// </summary>
        protected virtual void RefreshUserParameters(ParametersPageMemberCollection page)
        {
            foreach (var member in page.OfType<UiModelControl>()) member.UpdateBinding();
        }

        /// <summary>
        /// Runs after the page's inputs were written back (Save).
        /// </summary>
        public virtual void AdditionalSaveAction()
        {
        }

        /// <summary>
        /// Makes the page's members for the access of its tree.
        /// </summary>
        public ParametersPageMemberCollection GetMembers()
        {
            var page = new ParametersPageMemberCollection(this);
            switch (AccessType)
            {
                case ParameterAccessType.SystemMaster:
                    DefineSupervisorParameters(page);
                    break;
                case ParameterAccessType.Server:
                    DefineServerParameters(page);
                    break;
                default:
                    DefineUserParameters(page);
                    break;
            }

            foreach (var member in page.OfType<IParameterValueMember>())
                member.ValueChanged += (sender, e) => Refresh();

            Members = page;
            return page;
        }

        /// <summary>
        /// Lays the page's members out and returns the control that shows them.
        /// </summary>
        public IUiControl GetControl()
        {
            var members = GetMembers();
            var descriptor = new ParametersPageUiModelDescriptor(this, members);
            descriptor.Initialize(Factory);
            var control = descriptor.GetControl();
            RefreshUserParameters(members);
            return control;
        }

        public void Refresh()
        {
            if (Members != null) RefreshUserParameters(Members);
        }

        /// <summary>
        /// Writes what the inputs hold back into the parameters, then AdditionalSaveAction for the
        /// user's parameters.
        /// </summary>
        public void Save()
        {
            if (Members != null)
            {
                foreach (var member in Members.OfType<UiModelControl>()) member.WriteBinding();
            }
            // The pages' own saves go with the inputs of DefineUserParameters; the supervisor and
            // server views of a page do not make those inputs.
            if (AccessType != ParameterAccessType.SystemMaster && AccessType != ParameterAccessType.Server)
                AdditionalSaveAction();
        }

        /// <summary>
        /// The parameter's value with what its input on this page holds.
        /// </summary>
        protected T GetValue<T>(ParameterEngineCore<T> parameter)
        {
            Members?.GetValueMember(parameter)?.WriteBinding();
            return parameter.Value;
        }

        /// <summary>
        /// The input of a picker, for a parameter input that picks its value.
        /// </summary>
        protected IUiBindableControl GetPickerBindableControl(UiModelPickerDescriptor picker)
        {
            if (picker.Factory == null) picker.Initialize(Factory);
            return picker.GetControl() as IUiBindableControl;
        }

        #region ITreeNode

        public IEnumerable<ITreeNode> TreeNodes => Enumerable.Empty<ITreeNode>();

        public bool HasChildNodes => false;

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { isExpanded = value; }
        }

        public bool IsSelectable => true;

        public bool CanCheck => false;

        public Func<object, bool> CanCheckAction { get; set; }

        public TreeNodesCollection GetChildNodes()
        {
            return new TreeNodesCollection(this);
        }

        public void ExecuteForEachNode(NodeAction action)
        {
            action?.Invoke(this);
        }

        #endregion
    }
}
