using System;
using Fendezo.Klevas.Core.Controls;

namespace Fendezo.Klevas.Core.Parameters
{
    /// <summary>
    /// An input on a parameters page bound to the parameter's Value, so an edit is kept at once.
    /// Without a control getter the input fits the value's type.
    /// </summary>
    public class ParameterValueUiModelControl<T> : UiModelControl, IParameterValueMember
    {
        /// <param name="gotoNewLine">The page goes on in a new line after this input; off, the next
        /// member sits beside it.</param>
        /// <param name="uiControlWidth">Width of the input; 0 keeps the control's own.</param>
        /// <param name="uiControlHeight">Height of the input; 0 keeps the control's own.</param>
        /// <param name="dropDownWidth">A picker's list opens as wide as its input.</param>
        /// <param name="maxLength">Longest text the input takes; 0 for no limit.</param>
        /// <param name="height">uiControlHeight under the name some pages use.</param>
        /// <param name="CreateControlAction">controlGetter under the name some pages use.</param>
        public ParameterValueUiModelControl(Factory factory, ParameterEngineCore<T> parameter, string caption, Func<IUiBindableControl> controlGetter = null, bool gotoNewLine = true, int uiControlWidth = 0, int uiControlHeight = 0, bool dropDownWidth = false, int maxLength = 0,
            int height = 0, Func<IUiBindableControl> CreateControlAction = null)
            : base(factory, parameter.Name, caption, (controlGetter ?? CreateControlAction ?? (() => GetDefaultControl(factory)))(), null)
        {
            ParameterEngine = parameter;
            GotoNewLine = gotoNewLine;
            DropDownWidth = dropDownWidth;

            if (uiControlWidth > 0) Width = uiControlWidth;
            if (uiControlHeight > 0) Height = uiControlHeight;
            else if (height > 0) Height = height;
            if (maxLength > 0) MaxLength = maxLength;

            SetBinding(parameter, nameof(ParameterEngineCore<T>.Value));
        }

        public ParameterEngineCore<T> ParameterEngine { get; private set; }

        public object Parameter => ParameterEngine;

        public bool GotoNewLine { get; private set; }

        public bool DropDownWidth { get; private set; }

        public event EventHandler ValueChanged
        {
            add { ParameterEngine.ValueChanged += value; }
            remove { ParameterEngine.ValueChanged -= value; }
        }

        private static IUiBindableControl GetDefaultControl(Factory factory)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (type == typeof(bool)) return factory.UserInterface.CheckBoxes.CheckBox;
            if (type == typeof(DateTime)) return factory.UserInterface.DateTimeBoxes.DateTextBox;
            if (type == typeof(int) || type == typeof(long) || type == typeof(short)) return factory.UserInterface.NumberBoxes.IntegerTextBox;
            return factory.UserInterface.TextBoxes.TextBox;
        }
    }
}
