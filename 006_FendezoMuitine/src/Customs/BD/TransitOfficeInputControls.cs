/*
 * For a TransitOffice row, provides a code picker and hidden country and title boxes, all built
 * through the given controller. The country and title fields are disabled at once in the
 * constructor, while each control is created only when its property is first read.
 */
using Fendezo.Klevas.Core.Controls;
using Fendezo.Klevas.Core.Orm;
using Fendezo.Muitine.Core.Controls;
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD.Header;
using System;

namespace Fendezo.Muitine.Customs.Bd
{
    public class TransitOfficeInputControls<T> where T : IOrmDataRow, new()
    {
        MuitineUiModelController<T> controller;
        TransitOffice dataSource;
        public TransitOfficeInputControls(TransitOffice dataSource, MuitineUiModelController<T> controller)
        {
            this.controller = controller;
            this.dataSource = dataSource;

            // Disabling happens on the data fields themselves, before any control exists.
            dataSource.Country.IsEnabled = false;
            dataSource.Title.IsEnabled = false;

            codePicker = new Lazy<IUiBindableControl>(() =>
                 controller.GetDocumentPicker(dataSource.Code)

            );
            countryTextBox = new Lazy<IUiBindableControl>(() =>
            {
                // A null result is passed through; visibility is set only when a box was returned.
                var countryTextBox = controller.GetDocumentTextBox(dataSource.Country);
                if (countryTextBox != null)
                    countryTextBox.Visible = false;
                return countryTextBox;
            });
            titleTextBox = new Lazy<IUiBindableControl>(() =>
             {
                 var titleTextBox = controller.GetDocumentTextBox(dataSource.Title);
                 if (titleTextBox != null)
                     titleTextBox.Visible = false;
                 return titleTextBox;

             });
        }

        Lazy<IUiBindableControl> codePicker;
        Lazy<IUiBindableControl> countryTextBox;
        Lazy<IUiBindableControl> titleTextBox;

        public IUiBindableControl CodePicker => codePicker.Value;
        public IUiBindableControl CountryTextBox => countryTextBox.Value;
        public IUiBindableControl TitleTextBox => titleTextBox.Value;
    }
}
