/*
 * Keeps the bindable controls of one UI container in step with the document items they are bound
 * to. The constructor builds a snapshot of qualifying controls, and every later lookup, refresh,
 * tab-stop copy, focus and error display works on that snapshot. UpdateFields rebinds controls and
 * then asks the factory to refresh the wider screen, while a thread-static flag marks that refresh
 * as running. Other lookups map a document, group or validation message back to its control by
 * reference.
 */
using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Core.Document.Validation;
using Fendezo.Muitine.Customs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Fendezo.Muitine.Core.Controls
{
    public class MuitineControlsDispatcher
    {
        private readonly Fendezo.Klevas.Core.Controls.IUiContainer form;
        /// <summary>
        /// Optional collaborator: every use is guarded by a null check, so the dispatcher still
        /// rebinds and resets flags without it.
        /// </summary>
        private readonly IMuitineControlsFactory controller;
        /// <summary>
        /// Snapshot taken by ResetControlsList; controls added to the form later are not seen until
        /// it is called again.
        /// </summary>
        private List<Fendezo.Klevas.Core.Controls.IUiBindableControl> list;

        public MuitineControlsDispatcher(Fendezo.Klevas.Core.Controls.IUiContainer form, IMuitineControlsFactory controller)
        {
            this.controller = controller;
            this.form = form;
            ResetControlsList();
        }

        public void ResetControlsList()
        {
            // Keeps a control only if it is bindable, is not an edit control, and its binding
            // object is a document item.
            list = form.GetIUiControls(true)
                .Where(item =>
                {
                    if (item is Fendezo.Klevas.Core.Controls.IUiBindableEditControl)
                        return false;
                    var bindableControl = item as Fendezo.Klevas.Core.Controls.IUiBindableControl;
                    if (bindableControl == null)
                        return false;
                    if (bindableControl.BindingObject is IDocumentItem)
                        return true;
                    return false;
                }).Cast<Fendezo.Klevas.Core.Controls.IUiBindableControl>().ToList();
        }

        public List<Fendezo.Klevas.Core.Controls.IUiBindableControl> List { get { return list; } }

        public List<Fendezo.Klevas.Core.Controls.IUiBindableControl> GetListForUpdate()
        {
            // A null snapshot yields an empty list so callers can always enumerate the result.
            if (list == null)
                return new List<Fendezo.Klevas.Core.Controls.IUiBindableControl>();
            return list.Where(item =>
            {
                Fendezo.Framework.Core.Documents.IDocumentItem documentItem = item.BindingObject as Fendezo.Framework.Core.Documents.IDocumentItem;
                if (documentItem == null)
                    return false;
                return documentItem.MustUpdate;
            }).ToList();
        }

        /// <summary>
        /// A control qualifies when its binding object is, by reference, one of the given tab-stop
        /// items; a null item list gives an empty result.
        /// </summary>
        public List<Fendezo.Klevas.Core.Controls.IUiBindableControl> GetListForTabStopUpdate(List<Fendezo.Framework.Core.Documents.IDocumentItem> tabStopItems)
        {
            if (list == null || tabStopItems == null)
                return new List<Fendezo.Klevas.Core.Controls.IUiBindableControl>();
            return list.Where(item =>
            {
                Fendezo.Framework.Core.Documents.IDocumentItem documentItem = item.BindingObject as Fendezo.Framework.Core.Documents.IDocumentItem;
                if (documentItem == null)
                {
                    return false;
                }
                return tabStopItems.Any(it => it == documentItem);

            }).ToList();
        }

        public void Update(bool isFullViewStateUpdate = false)
        {
            // The refresh is passed to UiSystem.StartNew rather than run inline.
            Fendezo.Klevas.Core.Application.UiSystem.StartNew(() =>
            {
                UpdateFields(isFullViewStateUpdate);
            });
        }

        public void UpdateTabStops(Fendezo.Framework.Core.Documents.IDocumentItem documentItem, EventArgs e)
        {
            CancelEventArgs ce = e as CancelEventArgs;
            IDocument document = documentItem as IDocument;
            //Solo se puede modificar el TabStop si se es propietario del registro
            DocumentGroup parentGroup = document.Parent as Fendezo.Muitine.Core.Document.DocumentGroup;
            // With no owning group the change is cancelled outright.
            if (parentGroup != null)
            {
                if (parentGroup.Parent != null && parentGroup.Parent is GoodBase)
                {
                    // Takes the first part of the goods document and copies tab stops for the
                    // group of each of its good items.
                    List<IDocumentItem> items = ((DocumentGroup)(parentGroup.Parent as GoodBase)).Document.Parts.Cast<GoodBase>().FirstOrDefault().GoodDocumentItems;
                    foreach (var item in items)
                    {
                        IDocument itemDoc = (IDocument)item;
                        CopyTabStops(itemDoc.Parent as DocumentGroup);
                    }
                }
                else if (parentGroup.TabStopItems == null || parentGroup.TabStopItems.Count == 0)
                    ce.Cancel = true;
                CopyTabStops(parentGroup);
            }
            else
            {
                ce.Cancel = true;
            }
            
        }

        /// <summary>
        /// Pushes TabStop and IsVisible from each bound item to its control, limited to controls
        /// bound to this group's tab-stop items.
        /// </summary>
        private void CopyTabStops(DocumentGroup parentGroup)
        {
            var itemsFiltered = GetListForTabStopUpdate(parentGroup.TabStopItems);
            foreach (var item in itemsFiltered)
            {
                item.TabStop = (item.BindingObject as IDocumentItem).TabStop;
                item.Visible = (item.BindingObject as IDocumentItem).IsVisible;
            }
        }

        /// <summary>
        /// The screen elements are being brought up to date on this thread.
        /// </summary>
        [ThreadStatic]
        internal static bool IsUpdatingScreen;

        /// <summary>
        /// A partial update touches only controls whose item has MustUpdate set, rebinds them and
        /// then clears the flag so the next partial pass skips them. A full update visits every
        /// control in the snapshot but neither rebinds nor clears flags.
        /// </summary>
        public void UpdateFields(bool isFullViewStateUpdate)
        {
            List<IUiBindableControl> items;
            if (!isFullViewStateUpdate)
                items = GetListForUpdate();
            else
                items = List;
            foreach (Fendezo.Klevas.Core.Controls.IUiBindableControl item in items)
            {
                IDocument documentItem = item.BindingObject as IDocument;
                if (!isFullViewStateUpdate)
                {
                    // A picker descriptor needs its own binding and its input control's binding
                    // refreshed, rather than the control's.
                    MuitineUiModelPickerDescriptor pickerModel = item.Model as MuitineUiModelPickerDescriptor;
                    if (pickerModel != null)
                    {
                        pickerModel.UpdateBinding();
                        pickerModel.InputControl.UpdateBinding();
                    }
                    else
                        item.UpdateBinding();
                }
                if (controller != null)
                    controller.UpdateBindableControl(UpdateBindableControlMode.Dispatcher, item, this);
                if (!isFullViewStateUpdate)
                {
                    // Only bindings that are IDocument get their flag reset here.
                    if (documentItem != null)
                        documentItem.ResetMustUpdate();
                }
            }

            if(controller != null)
            {
                // State changes the controller raises while following them start no new update.
                var updating = IsUpdatingScreen;
                IsUpdatingScreen = true;
                try
                {
                    controller.UpdateScreenElements();
                }
                finally
                {
                    IsUpdatingScreen = updating;
                }
            }
        }

        internal void FocusControl(object sender)
        {
            // Only document objects can match a control; a group is redirected to its first marked
            // field.
            if (sender == null || (sender as IDocument) == null)
                return;
            if (sender is DocumentGroup)
                sender = GetGroupFirstField(sender as DocumentGroup);
            list.ForEach(item =>
            {
                if (item.BindingObject.Equals(sender))
                {
                    item.Focus();
                }
            });
        }

		/// <summary>
		/// Every existing error is cleared first, so messages from an earlier run do not persist.
		/// </summary>
		internal void SetLogicValidationErrors(IEnumerable<MuitineMessage> results)
		{
			list.ForEach(item =>
			{
                item.ClearError();
			});
			results.ToList().ForEach(error =>
			{
				// Messages without a data source cannot be placed on a control and are skipped.
				if (error.DataSource == null)
					return;
                IDocument field = null;
                if (error.DataSource is DocumentGroup)
                    field = GetGroupFirstField(error.DataSource);
                else
                    field = (IDocument)error.DataSource;
                list.ForEach(item =>
				{
					if (item.BindingObject.Equals(field))
					{
						// Each matching control gets an exception wrapping just this one message.
						item.SetError(new ValidationException(new MessagesCollection { error }), false);
					}
				});
			});
		}

		/// <summary>
		/// Returns the value of the first public property, in the order GetProperties returns them,
		/// that carries BDAttribute, or null if no property has it.
		/// </summary>
		private IDocument GetGroupFirstField(object sender)
		{
			PropertyInfo[] properties = sender.GetType().GetProperties();
			foreach (PropertyInfo propertyInfo in properties)
			{
				var attribute = propertyInfo.GetAttribute<BDAttribute>();
				if (attribute != null)
				{
                    return (IDocument)propertyInfo.GetValue(sender, null);
				}
			}
			return null;
		}

		/// <summary>
		/// Walks the sender's document items in order and returns the control bound, by reference,
		/// to the earliest one; null if none has a control.
		/// </summary>
		internal IUiBindableControl GetControlByDocumentItem(IDocument sender)
        {
            var docItems = sender.GetDocumentItems();
            IUiBindableControl control = null;
            foreach (var documentItem in docItems)
            {
                control = list.FirstOrDefault(item => item.BindingObject == documentItem);
                if (control != null)
                {
                    return control;
                }
            }
            return control;
        }

        /// <summary>
        /// Pairs each found control with its parent control, then picks the parent holding the most
        /// of them.
        /// </summary>
        internal IUiBindableControl GetControlByDocumentItemAndTabIndex(IDocument sender, int tabIndex)
        {
            var pairFoundList = new List<KeyValuePair<IUiControl, IUiBindableControl>>();
            var docItems = sender.GetDocumentItems();
            IUiBindableControl control = null;
            foreach (var documentItem in docItems)
            {
                control = list.FirstOrDefault(item => item.BindingObject == documentItem);
                if (control != null)
                    pairFoundList.Add(new KeyValuePair<IUiControl, IUiBindableControl>(control.GetParentControl(), control));
            }
            IGrouping<IUiControl, KeyValuePair<IUiControl, IUiBindableControl>> mp = null;
            if (pairFoundList.Count > 0)
            {
                // Ties go to the parent seen first, because GroupBy keeps first-appearance order
                // and OrderByDescending is a stable sort.
                var res = pairFoundList
                .GroupBy(pair => pair.Key)
                .OrderByDescending(ord => ord.Count())
                .FirstOrDefault();
                mp = res;
            }
            // Example: two matches under panel A and one under panel B select A. A control in A
            // with the given TabIndex wins; otherwise the first control in A is returned. A
            // missing match yields a default pair whose Value is null, which falls through the ??
            // chain.
            return mp?.FirstOrDefault(it => it.Value.TabIndex == tabIndex).Value ?? mp?.FirstOrDefault().Value ?? null;
        }
    }
}
