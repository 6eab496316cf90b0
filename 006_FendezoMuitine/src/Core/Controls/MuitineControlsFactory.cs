/*
 * Contract for building Muitine form controls bound to IDocument fields, plus plain and operation
 * buttons, captions and document pickers. It also exposes the active, default and disabled back
 * colours. Optional fontSize and width default to 0, and the isVisible and sourceGetter callbacks
 * default to null. UpdateBindableControlMode names the occasion on which UpdateBindableControl is
 * called for a bound control, together with the sender.
 */
using System;
using System.Drawing;
using Fendezo.Klevas.Core.Query;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Query;
using System.Runtime.CompilerServices;
using Fendezo.Muitine.Core.Controls.Forms;

namespace Fendezo.Muitine.Core.Controls
{
	public interface IMuitineControlsFactory
	{
		IUiControl GetButton(string caption, Action action, Size size);
		/// <summary>
		/// The operation button's fontSize defaults to 8, unlike the document controls' 0.
		/// </summary>
		IUiControl GetOperationButton(string caption, Action action, Size size,
			int fontSize = 8,  Func<bool> isVisible = null);
		IUiBindableControl GetDocumentTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentDateBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<bool> isVisible = null, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentNumberTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentIntegerTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentViewTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, bool alignRight = false, Func<object, object> sourceGetter = null);
		IUiControl GetDocumentButton(string caption, Action action, int fontSize = 0);
		IUiBindableControl GetDocumentDisplayLengthTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentUpperCaseTextBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentCheckBox(IDocument dataSource,
			int fontSize = 0, int width = 0, Func<object, object> sourceGetter = null);
		IUiBindableControl GetDocumentButtonCheckBox(IDocument dataSource,
			int fontSize = 0, int width = 0);
		IUiBindableControl GetDocumentRadioButton(IDocument dataSource,
			string[] captions, int fontSize = 0, int width = 0);
		/// <summary>
		/// pickerDescriptorGetter receives the picker field, a control getter and a source getter,
		/// and returns the ClassificationUiModelPickerDescriptor to use. The remaining arguments
		/// are optional.
		/// </summary>
		IUiBindableControl GetDocumentPicker(IDocumentWithReference pickerField,
			int fontSize = 0, int width = 0, Func<bool> isVisible = null, Func<object, object> sourceGetter = null, bool ignoreIsEditable = false,
			Func<IDocumentWithReference, Func<IUiBindableControl>, Func<object, object>, Basic.Classification.ClassificationUiModelPickerDescriptor> pickerDescriptorGetter = null,
			object source = null, string name = null, bool isAutoGenerateColumns = false, string sortExpression = null);
		IUiControl GetDocumentCaption(string caption,
			int fontSize = 0, int width = 0, Func<bool> isVisible = null);
		void UpdateScreenElements();
		Color ActiveBackColor { get; }
		/// <summary>
		/// DefaultBackColor is the only one of the three colours that can be set.
		/// </summary>
		Color DefaultBackColor { get; set; }
		Color DisabledBackColor { get; }
		void UpdateBindableControl(UpdateBindableControlMode mode, IUiBindableControl control, object sender);
	}

    public enum UpdateBindableControlMode
    {
		Dispatcher,
		Validating,
		Enter,
		Leave,
		EnableChanged
	}
}
