/*
 * Offline activation window. It takes a typed key from the ActivationKey control and a .dclic file
 * chosen by the user. The import click first checks the key. If the check fails, the window stays
 * open. Otherwise ActivateOffline opens a file dialog whose FileOk handler compares and applies
 * the chosen file before the file dialog closes. The outcome becomes this window's DialogResult,
 * and the window closes whether activation succeeded or not.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using EVRIVIK.Utilities;
using EVRIVIK.Project.View;


namespace EVRIVIK.Project.License
{
    public partial class OfflineLicenseValidationDialog : Window
    {
        public OfflineLicenseValidationDialog()
        {
            InitializeComponent();
        }

        private void OnImportLicenseClick(object sender, RoutedEventArgs e)
        {
            if(!LicenseKeyCntrl.ValidateKey())
            {
                MessageBox.Show("Invalid key. Please check.", "Functional safety design tool");
                return;
            }

            // result is read only after ValidateKey has returned true, so it holds the checked key
            // here.
            DialogResult = ActivateOffline(LicenseKeyCntrl.result);
            Close();
        }

   
        private bool ActivateOffline(string inputkey)
        {
            OpenFileDialog fileSelectionDlg = new OpenFileDialog();
           
            String filter = Localization.License_Files + " (*.dclic) " + "|*.dclic";
            fileSelectionDlg.Filter = filter;
            // This runs while the file dialog is still open. Setting e.Cancel keeps the dialog
            // open so the user can pick another file, and it also stops ShowDialog from returning
            // true.
            fileSelectionDlg.FileOk += (sender, e) =>
                {
                    try
                    {
                        var validator = new LicenseKeyValidator(fileSelectionDlg.FileName);
                        // The key in the chosen file must match the typed key before any file is
                        // copied.
                        if(!validator.IsSameKey(inputkey))
                        {
                            MessageBox.Show("License keys do not match.Please input the correct license key.", "Functional safety design tool",MessageBoxButton.OK,MessageBoxImage.Error);
                            e.Cancel = true;
                            return;
                        }
                        validator.ValidateFileAndCopy();

                        MessageBox.Show("  Product Activation succesful.  ", "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    catch (InvalidKeyException ex)
                    {
                        MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;  
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                        e.Cancel = true;
                    }

                };

            // ShowDialog returns true only when a file was accepted with no cancellation, meaning
            // activation succeeded. Closing the dialog gives false or null, and this method then
            // returns false.
            var dialogResult = fileSelectionDlg.ShowDialog();
            if (dialogResult == true) //way to avoid null pointer
            {
                return true;
            }

            return false;
        }
       
   }
}
