/*
 * Supplies two lazily created bound text boxes for the D07 registration-number data of a BDHeader.
 * One is a view box over RegNoStart; the other is an editable box over Drn2Original that is capped
 * at seven characters.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.Bd.BdPildymasForms
{
    public class RegistrationNoUiModelController : Core.Controls.MuitineUiModelController<BDHeader>
    {
        #region Lazy

        /// <summary>
        /// Both fields are assigned in InitializeControls. The properties below dereference them,
        /// so they can be read only after that override has run.
        /// </summary>
        private Lazy<IUiBindableControl> regNoEndTextBox;
        private Lazy<IUiBindableControl> regNoStartTextBox;

        public IUiBindableControl RegNoEndTextBox { get => regNoEndTextBox.Value; }
        public IUiBindableControl RegNoStartViewTextBox { get => regNoStartTextBox.Value; }

        #endregion

        public RegistrationNoUiModelController() : base()
        { 
        }

        public RegistrationNoUiModelController(Factory factory, BDHeader dataSource) : base(factory, dataSource)
        { 
        }

        protected override void InitializeControls()
        {
            base.InitializeControls();
            regNoStartTextBox = new Lazy<IUiBindableControl>(() => GetDocumentViewTextBox(dataSource.D07.RegNoStart, 12, 80, false));
            // The factory sets the seven-character limit before it returns the box, so the limit
            // applies from the first access.
            regNoEndTextBox = new Lazy<IUiBindableControl>(() =>
                { 
                    IUiBindableControl resultControl = GetDocumentTextBox(dataSource.D07.Drn2Original, 11, 80);
                    resultControl.MaxLength = 7;
                    return resultControl;
                }
            );
        }
    }

    
}
