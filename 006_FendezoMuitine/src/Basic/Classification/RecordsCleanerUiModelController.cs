/*
 * Controller for a RecordsCleanerProperties model. Besides the base controls, it offers one date
 * control bound to DateTo, which is created on the first read of DateToBox.
 */
using System;
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;

namespace Fendezo.Muitine.Basic.Classification
{
    public class RecordsCleanerUiModelController : MuitineUiModelController<RecordsCleanerProperties>
    {
        private Lazy<UiModelControl> dateToBox;

        public RecordsCleanerUiModelController()
        {
        }

        public RecordsCleanerUiModelController(Factory factory, IOrmDataRow dataSource) : base(factory, dataSource)
        {
        }

        /// <summary>
        /// The Lazy is assigned in InitializeControls, so reading DateToBox before that method has
        /// run throws NullReferenceException.
        /// </summary>
        public UiModelControl DateToBox => dateToBox.Value;

        protected override void InitializeControls()
        {
            base.InitializeControls();
            dateToBox = new Lazy<UiModelControl>(() => GetDateBox(nameof(RecordsCleanerProperties.DateTo), 100));
        }
    }
}
