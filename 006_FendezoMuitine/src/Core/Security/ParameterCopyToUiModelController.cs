/*
 * Copies parameters from one user to another. The controller wraps a user row, loads every user
 * into one sorted list of choices, and exposes two pickers bound to UserFrom and UserTo.
 * InitializeControls must fill that list before either picker is first read, because each lazy
 * picker builds its combo box over the list only when it is first created.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Klevas.Core.Utilities;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Application;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Security
{
    public class ParameterCopyToUiModelController : MuitineUiModelController<muitvart>
    {
        public ParameterCopyToUiModelController() { }

        public string UserFrom { get; set; }
        public string UserTo { get; set; }

        public ParameterCopyToUiModelController(Factory factory, muitvart dataSource) : base(factory, dataSource) { }

        private Lazy<IUiBindableControl> copyFromUserPicker;
        public IUiBindableControl CopyFromUserPicker => copyFromUserPicker.Value;

        private Lazy<IUiBindableControl> copyToUserPicker;
        public IUiBindableControl CopyToUserPicker => copyToUserPicker.Value;

        /// <summary>
        /// The enumeration is filled first. Each picker is built only on the first read of its
        /// property, and each gets its own combo box over the same shared list.
        /// </summary>
        protected override void InitializeControls()
        {
            base.InitializeControls();

            PrepareUsersEnumeration();

            copyFromUserPicker = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl ctl = GetUserListPicker().GetControl() as IUiBindableControl;
                ctl.Width = 200;
                // The source picker binds to UserFrom, like the target which binds to UserTo.
                ctl.SetBinding(this, nameof(UserFrom));
                return ctl;
            });
            copyToUserPicker = new Lazy<IUiBindableControl>(() =>
            {
                IUiBindableControl ctl = GetUserListPicker().GetControl() as IUiBindableControl;
                ctl.SetBinding(this, nameof(UserTo));
                ctl.Width = 200;
                return ctl;
            });
        }

        private List<EnumerationItem> usersEnumeration = null;
        private void PrepareUsersEnumeration()
        {
            usersEnumeration = new muitvart().GetList<muitvart>(MuitineApplication.Environment, new Klevas.Core.Orm.Expression())
                .OrderBy(item => item.user_kod)
                .Select(item => new EnumerationItem(item.user_kod, sender => item.user_kod + " - " + item.user_name.Trim())).ToList();
            // UserFrom starts as the row's own code; the source picker's binding updates it
            // afterwards.
            UserFrom = dataSource.user_kod;
            // The target defaults to the first user whose code is neither "00" nor the row's own.
            // With codes 00, 01 and 02 and a row of 01, it picks 02. With only 00 and 01 it falls
            // back to the first item, 00, and an empty list leaves UserTo null.
            var otherUser = usersEnumeration.FirstOrDefault(item => !((object)item.Identity).ToString().InList("00", dataSource.user_kod));
            if (otherUser == null) otherUser = usersEnumeration.FirstOrDefault();
            UserTo = otherUser?.Identity?.ToString();
        }

        Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker GetUserListPicker()
        {
            var ctl = new Klevas.Core.Controls.ComboBoxControl.EnumComboBoxUiModelPicker(usersEnumeration);
            ctl.Initialize(Klevas.Core.Application.UiSystem.Instance.Factory);
            return ctl;
        }
    }
}
