using System;

namespace Fendezo.Muitine.Core.Security
{
    public partial class UserUiModelController
    {
        /// <summary>
        /// The user's restrictions: the repository holds no model of them (muitvart keeps none and
        /// no form shows them), and the user form does not place the restrictions button.
        /// </summary>
        private void ShowRestrictionsForm()
        {
            throw new NotSupportedException(nameof(ShowRestrictionsForm));
        }
    }
}
