/*
 * Code-behind for a form that creates or edits one category under a manufacturer. The shared
 * static CategoryFlag selects the mode: "NEW" adds the category through LibraryManager, and "EDIT"
 * updates the category passed to LoadCurrentCategory through LibraryManagerDA. Input is judged by
 * the visibility of two warning stripes and by the error text, which focus, text and mouse
 * handlers keep current. The error text also reports a category name that is already used under
 * the same manufacturer. A successful save or a cancel raises the bubbling CloseClick event, with
 * "close" or "cancel" as its source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.ObjectModel;
using EVRIVIK.Utilities;
using EVRIVIK.Library.Model;
using Category = EVRIVIK.Library.Model.Category;
using EVRIVIK.Project.Common;
using EVRIVIK.Project.LibraryBLayer;

namespace EVRIVIK.Project.View
{
    using LibraryManager = EVRIVIK.Project.LibraryBLayer.LibraryManager;

    /// <summary>
    /// Interaction logic for Category_properties.xaml
    /// </summary>
    public partial class Category_properties : UserControl
    {
        /// <summary>
        /// Category given to LoadCurrentCategory; in EDIT mode its id and name key identify the
        /// record to update.
        /// </summary>
        Category cat;
        /// <summary>
        /// Static, so every instance of this form reads the same mode; values other than "NEW" and
        /// "EDIT" skip both save branches but still close the form.
        /// </summary>
        public static string CategoryFlag = string.Empty;
        /// <summary>
        /// Name as last loaded or saved, so the parent version is bumped only when an edit really
        /// renames the category.
        /// </summary>
        private string oldCatName = string.Empty;
        /// <summary>
        /// When null, a LibraryManager built with its parameterless constructor is used instead.
        /// </summary>
        public LibraryMetaData selectedlibrary;
        public Manufacturer selectedmanf;
        public Category_properties() 
        {
            InitializeComponent();
        }
        #region Event
        /// <summary>
        /// Bubbling routed event, so a hosting element up the tree can handle CloseClick without a
        /// direct reference to this control.
        /// </summary>
        public static readonly RoutedEvent CloseClickEvent =
        EventManager.RegisterRoutedEvent("CloseClick", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(Category_properties));
        public event RoutedEventHandler CloseClick
        {
            add { AddHandler(CloseClickEvent, value); }
            remove { RemoveHandler(CloseClickEvent, value); }
        }
        private void RaiseCloseClickEvent(object sender)
        {
            // The sender string becomes the event's Source, so handlers can tell "close" (saved)
            // from "cancel".
            RoutedEventArgs newEventArgs = new RoutedEventArgs(CloseClickEvent, sender);
            // Raise the event which will bubble up through the element tree.
            this.RaiseEvent(newEventArgs);
        }
        #endregion

        #region Events
        /// <summary>
        /// The save steps run in a fixed order: stripe validation, any pending error text, building
        /// the category, the duplicate-name check, and then add or update. Returning at any step
        /// leaves the form open. Any exception shows the general error and also keeps the form
        /// open.
        /// </summary>
        private void OnClick_Close(object sender, RoutedEventArgs e)
        {
            Category cat;
            try
            {
                if (!this.CheckMandatoryValidation())
                {
                    return;
                }
                // Error text left by an earlier check, for example a duplicate name found on lost
                // focus, blocks the save until it is cleared.
                if (!string.IsNullOrEmpty(UCErrorLibrary.ErrorMessage.Text))
                {
                    return;
                }
                // A manufacturer id outside the Int16 range, or no selected manufacturer, throws
                // here and ends in the general error message.
                cat = SetCategoryDetails();
                //check if all name are valid
                if (checkIfCatNameexist(cat.CategoryName))
                {
                    UCErrorLibrary.ErrorMessage.Text = Localization.Err_Categoryexist;
                    return;
                }
                UCErrorLibrary.ErrorMessage.Text = string.Empty;
                if (CategoryFlag.Equals("NEW"))
                {
                    LibraryManager libManager = null;
                    if (this.selectedlibrary != null)
                    {
                        libManager = new LibraryManager(this.selectedlibrary);
                    }
                    else
                    {
                        libManager = new LibraryManager();
                    }

                  
                    if (!libManager.AddCategory(cat))
                    {
                        UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                        return;
                    }

                   // Update version no. of corresponding parent manufacturer and library version no.
                   Device_properties.UpdateParentVersion(new Library.Model.Device(), selectedlibrary, selectedmanf, false);


                }
                else if (CategoryFlag.Equals("EDIT"))
                {
                    // Copying the loaded category's keys makes the update target the existing
                    // record rather than a new one.
                    cat.CategoryId = this.cat.CategoryId;
                    cat.CategoryName_Key = this.cat.CategoryName_Key;
                    LibraryManagerDA.UpdateCategory(cat);
                    if (!oldCatName.Equals(cat.CategoryName))
                    {
                        //Update version no. of corresponding parent manufacturer and library version no.
                        Device_properties.UpdateParentVersion(new Library.Model.Device(), selectedlibrary, selectedmanf, false);                    
                    }
                    // Remembering the saved name stops a second save with the same name from
                    // bumping the version again.
                    oldCatName = cat.CategoryName;
                }
            }
            catch
            {
                UCErrorLibrary.ErrorMessage.Text = Localization.UCErrorLibrary_GeneralExceptionErrorMessage;
                return;
            }
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            RaiseCloseClickEvent("close");
        }
        /// <summary>
        /// Returns false when no manufacturer is selected. The name comparison is case-sensitive,
        /// so "Pumps" and "pumps" do not count as duplicates.
        /// </summary>
        private bool checkIfCatNameexist(string catname)
        {
            EVRIVIK.Library.Model.Manufacturer manuf;
            manuf = Manufacturer_ComboBox.SelectedItem as Library.Model.Manufacturer;
            if(manuf == null)
            {
                return false;
            }

            ObservableCollection<EVRIVIK.Library.Model.Category> listCats;
            listCats = LibraryManagerDA.GetAllCategoriesByManufactureId(manuf.ManufaturerId.ToString(System.Globalization.CultureInfo.InvariantCulture));
            EVRIVIK.Library.Model.Category cat = null;
            if (listCats != null)
            {
                if (CategoryFlag.Equals("NEW"))
                {
                    cat = listCats.Where(category => category.CategoryName.Equals(catname)).FirstOrDefault();
                }
                else if (CategoryFlag.Equals("EDIT"))
                {
                    // In EDIT mode the category being edited is excluded, so keeping its own name
                    // is not a duplicate.
                    cat = listCats.Where(category => category.CategoryName.Equals(catname) && category.CategoryId != this.cat.CategoryId).FirstOrDefault();
                }
            }

            if (cat != null)
            {
                return true;
            }
            return false;
        }
        private void Manufacturer_ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Choosing a manufacturer hides its warning stripe, which is half of what
            // CheckMandatoryValidation needs.
            if (Manufacturer_ComboBox.SelectedValue != null)
            {
                this.ManufacturerName_WarningStripe.Visibility = Visibility.Hidden;
                Close_Button.IsEnabled = true;
            }
            else
            {
                Close_Button.IsEnabled = false;
            }
        }
        /// <summary>
        /// An empty or whitespace-only name shows the warning stripe. A duplicate name sets error
        /// text that later blocks OnClick_Close.
        /// </summary>
        private void CategoryName_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(CategoryName_TextBox.Text.Trim()))
            {
                CategoryName_WarningStripe.Visibility = Visibility.Visible;
                Close_Button.IsEnabled = false;
            }
            else
            {
                this.CategoryName_WarningStripe.Visibility = Visibility.Hidden;
                Close_Button.IsEnabled = true;
            }
            if (checkIfCatNameexist(CategoryName_TextBox.Text.Trim()))
            {
                UCErrorLibrary.ErrorMessage.Text = Localization.Err_Categoryexist;
                return;
            }
            
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
        }
        #endregion

        #region Operations
        /// <summary>
        /// The warning stripes act as the validation state: the form counts as valid only when both
        /// stripes are hidden.
        /// </summary>
        private bool CheckMandatoryValidation()
        {
            try
            {
                bool validateAll = false;
                if (this.ManufacturerName_WarningStripe.Visibility == Visibility.Hidden && this.CategoryName_WarningStripe.Visibility == Visibility.Hidden)
                {
                    UCErrorLibrary.ErrorMessage.Text = string.Empty;
                    this.Close_Button.IsEnabled = true;
                    validateAll = true;
                }
                else
                {
                    this.Close_Button.IsEnabled = false;
                }
                return validateAll;
            }
            catch
            {
                return false;
            }            
        }
        /// <summary>
        /// The name is trimmed here. The manufacturer id is taken from the combo box's
        /// SelectedValue, not from the loaded category.
        /// </summary>
        private Category SetCategoryDetails()
        {
            Category catgory = new Category();
            catgory.CategoryName = this.CategoryName_TextBox.Text.Trim();
            catgory.ManufatureId = Convert.ToInt16(Manufacturer_ComboBox.SelectedValue.ToString(), System.Globalization.CultureInfo.InvariantCulture);            
            return catgory;
        }
        private void OnClick_Cancel(object sender, RoutedEventArgs e)
        {
            UCErrorLibrary.ErrorMessage.Text = string.Empty;
            RaiseCloseClickEvent("cancel");
        }
        /// <summary>
        /// Applies the library lock first and then selects the manufacturer whose id matches
        /// LibraryManagementWindow.ManufactureID. If the match is the third item, index stops at 2.
        /// </summary>
        public void LoadAllManufactures()
        {
            this.CheckLibraryLocked();
            if (!string.IsNullOrEmpty(LibraryManagementWindow.ManufactureID))
            {
                Manufacturer_ComboBox.ItemsSource = EVRIVIK.Library.Model.LibraryManagerDA.Manufacturers;
                int index = -1;
                foreach (EVRIVIK.Library.Model.Manufacturer item in Manufacturer_ComboBox.ItemsSource)
                {
                    index++;
                    if (item.ManufaturerId == Int32.Parse(LibraryManagementWindow.ManufactureID, System.Globalization.CultureInfo.InvariantCulture))
                    {
                        break;
                    }
                }
                Manufacturer_ComboBox.SelectedIndex = index;
            }
            else
            {                
                // With no manufacturer id there is nothing to choose from, so the combo box list
                // is cleared.
                Manufacturer_ComboBox.ItemsSource = null;
            }
        }
        /// <summary>
        /// Resets the form for a new entry with the manufacturer stripe shown. Because
        /// CheckLibraryLocked runs last, the Close button ends up enabled whenever the library is
        /// not locked.
        /// </summary>
        public void ClearCategoryView()
        {
            Manufacturer_ComboBox.Text = Localization.Device_properties_manufacturer_tooltip;
            CategoryName_TextBox.Text = Localization.defaultCategory;
            ManufacturerName_WarningStripe.Visibility = Visibility.Visible;
            CategoryName_WarningStripe.Visibility = Visibility.Hidden;
            Close_Button.IsEnabled = false;
            CheckLibraryLocked();
        }
        /// <summary>
        /// A null category leaves the form unchanged. Otherwise the manufacturer combo box is
        /// disabled, so an edit cannot move the category to another manufacturer.
        /// </summary>
        public void LoadCurrentCategory(Category objcat)
        {
            cat = objcat;
            if (cat != null)
            {
                Manufacturer_ComboBox.SelectedValue = cat.ManufatureId;
                CategoryName_TextBox.Text = cat.CategoryName;                
                ManufacturerName_WarningStripe.Visibility = Visibility.Hidden;
                CategoryName_WarningStripe.Visibility = Visibility.Hidden;
                Manufacturer_ComboBox.IsEnabled = false;
                oldCatName = cat.CategoryName;
            }
        }
        /// <summary>
        /// The manufacturer, name and Close controls all follow the library lock flag together.
        /// </summary>
        private void CheckLibraryLocked()
        {
            Manufacturer_ComboBox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            CategoryName_TextBox.IsEnabled = !LibraryManagementWindow.LibraryLocked;
            Close_Button.IsEnabled = !LibraryManagementWindow.LibraryLocked;
        }
        #endregion

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            checkifDataEdited();

            // The notice appears only while the user is typing in the name box and its length
            // reaches MaxLength, not when text is set from code.
            if ((this.CategoryName_TextBox.Text.Length == this.CategoryName_TextBox.MaxLength) && this.CategoryName_TextBox.IsFocused)
            {
                MessageBox.Show(Localization.Name_MaxLength_InfoMsg, Localization.Caption, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }
        /// <summary>
        /// In EDIT mode Close is enabled only while the text differs from the loaded name. The
        /// comparison is untrimmed and case-sensitive, so adding a trailing space counts as a
        /// change.
        /// </summary>
        private void checkifDataEdited()
        {

            if (CategoryFlag.Equals("EDIT"))
            {
                bool flag = false;
                flag = !cat.CategoryName.Equals(CategoryName_TextBox.Text) ? true : false;                
                this.Close_Button.IsEnabled = flag;
            }
        }

        /// <summary>
        /// Repeats the empty-name stripe check from lost focus, without the duplicate-name check.
        /// </summary>
        private void Grid_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (!string.IsNullOrEmpty(CategoryName_TextBox.Text.Trim()))
            {
                CategoryName_WarningStripe.Visibility = Visibility.Hidden;
                Close_Button.IsEnabled = true;
            }
            else
            {
                CategoryName_WarningStripe.Visibility = Visibility.Visible;
                Close_Button.IsEnabled = false;
            }
        }

        /// <summary>
        /// Opens the help file for the current UI culture from the application folder at the
        /// category topic.
        /// </summary>
        private void HelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            string str = LibraryManagerHelper.GetAppPath();
            string HelpFileName = SCTcommon.GetHelpFileNameOfUICulture();
            System.Windows.Forms.Help.ShowHelp(null, str + "\\" + HelpFileName, System.Windows.Forms.HelpNavigator.Topic, "files/Category.htm");
        }
    }
}
