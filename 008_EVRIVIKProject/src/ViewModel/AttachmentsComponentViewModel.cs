/*
 * Manages a file-attachment and URL list for a bound IAttachments model, mirroring the model's
 * attachments into an observable AttachedItem collection for display. BrowseClick fills FilePath,
 * FileName and FileDescription from a file dialog and decides whether Add is allowed.
 * AddAttachment validates the path and appends the file to both lists. Selection through
 * AttachmentSelected and AttachmentSelectedIndex enables Remove and Open and loads the form
 * fields, and OpenAttachment starts the file through the shell. RemoveAttachment and
 * OpenAttachment use one index into the model list and AttachedItems, so both lists must hold the
 * same files in the same order. URL entries are added as blank URLs objects and removed by the
 * selected reference.
 */
using Microsoft.Win32;
using EVRIVIK.Model;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Exposes the state and commands that an attachments panel binds to, raising property-change
    /// notifications for every bindable value.
    /// </summary>
    public class AttachmentsComponentViewModel : ViewModelBase
    {

        #region Fields

        /// <summary>
        /// The model that is edited directly; the command methods and AttachmentSelectedIndex
        /// dereference it, so it must be assigned through AvailAttachments before they run.
        /// </summary>
        private IAttachments attachments;

        private RelayCommand browseCommand;
        private RelayCommand addCommand;
        private RelayCommand removeCommand;
        private RelayCommand openCommand;
        private RelayCommand addURL;
        private RelayCommand removeURL;

        /// <summary>
        /// The three form fields start as empty strings, so each setter's Equals comparison has a
        /// non-null target.
        /// </summary>
        private string filePath = string.Empty;
        private string fileName = string.Empty;
        private string fileDescription = string.Empty;
        /// <summary>
        /// The display list, appended in step with the model's AttachmentsList so positions match.
        /// </summary>
        private ObservableCollection<AttachedItem> attachedItems = new ObservableCollection<AttachedItem>();
        private AttachedItem attachmentSelected = null;
        private bool removeEnabler = false;
        private bool addEnabler = false;
        private bool openEnabler = false;
        /// <summary>
        /// A value of -1 means no attachment is selected.
        /// </summary>
        private int attachmentSelectedIndex = -1;
        private URLs urlSelected = null;
        private bool removeURLEnable = false;
        private bool addURLEnable = true;
        private bool fileNameEditable = true;
        private bool fileDescEditable = true;
        private bool isBrowseEnabled = true;
        private bool filePathEditable = true;

        #endregion

        #region Properties

        /// <summary>
        /// When a different model is assigned, each existing attachment is appended to
        /// AttachedItems as a name and path pair; existing display entries are not cleared first,
        /// and this property raises no change notification itself. For example, a model holding two
        /// attachments adds two items, in the model's order.
        /// </summary>
        public IAttachments AvailAttachments
        {
            get { return attachments; }
            set
            {
                if (this.attachments != value)
                {
                    this.attachments = value;

                    // A model with no attachment list adds nothing to the display list.
                    if (attachments.AttachmentsList != null)
                    {

                        foreach (Attachments attachmentOld in attachments.AttachmentsList)
                        {
                            AttachedItem attachedItemToAdd = new AttachedItem(attachmentOld.FileName, attachmentOld.FilePath);
                            attachedItems.Add(attachedItemToAdd);
                        }
                    }
                }
            }
        }
        public string FilePath
        {
            get
            {
                return filePath;
            }
            set
            {
                // Assigning the current value does nothing, so AddEnabler is recalculated only
                // when the path really changes.
                if (filePath != null && !filePath.Equals(value))
                {
                    filePath = value;
                    OnPropertyChanged("FilePath");
                    // Add becomes available whenever the path is non-empty; for example, setting
                    // "" turns it off. BrowseClick may override this afterwards for a duplicate
                    // path.
                    AddEnabler = !(string.IsNullOrEmpty(filePath));
                }
            }
        }
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                if (fileName != null && !fileName.Equals(value))
                {
                    fileName = value;
                    OnPropertyChanged("FileName");
                }
            }
        }
        public string FileDescription
        {
            get
            {
                return fileDescription;
            }
            set
            {
                if (fileDescription != null && !fileDescription.Equals(value))
                {
                    fileDescription = value;
                    OnPropertyChanged("FileDescription");
                }
            }
        }
        public ObservableCollection<AttachedItem> AttachedItems
        {
            get
            {
                return attachedItems;
            }
        }
        public AttachedItem AttachmentSelected
        {
            get { return attachmentSelected; }
            set
            {
                // Remove and Open are enabled together exactly when an item is selected. The
                // isAttachmentSelected message is sent with true even when the selection is
                // cleared to null.
                if (this.attachmentSelected != value)
                {
                    this.attachmentSelected = value;
                    OnPropertyChanged("AttachmentSelected");
                    RemoveEnabler = (this.attachmentSelected != null);
                    OpenEnabler = RemoveEnabler;
                    Notifier.Instance.NotifyChange(EVRIVIKMessages.isAttachmentSelected, true);
                }
            }
        }
        /// <summary>
        /// These enabler setters notify on every assignment, even when the value is unchanged.
        /// </summary>
        public bool AddEnabler
        {
            get { return addEnabler; }
            set
            {
                addEnabler = value;
                OnPropertyChanged("AddEnabler");
            }
        }
        public bool RemoveEnabler
        {
            get { return removeEnabler; }
            set
            {
                removeEnabler = value;
                OnPropertyChanged("RemoveEnabler");
            }

        }
        public bool OpenEnabler
        {
            get { return openEnabler; }
            set
            {
                openEnabler = value;
                OnPropertyChanged("OpenEnabler");
            }
        }
        public bool AddURLEnable
        {
            get
            {
                return addURLEnable;
            }
            set
            {
                addURLEnable = value;
                OnPropertyChanged("AddURLEnable");
            }
        }

        public bool IsBrowseEnabled
        {
            get { return isBrowseEnabled; }
            set
            {
                isBrowseEnabled = value;
                this.OnPropertyChanged("IsBrowseEnabled");
            }
        }

        public bool RemoveURLEnable
        {
            get
            {
                return removeURLEnable;
            }
            set
            {
                removeURLEnable = value;
                OnPropertyChanged("RemoveURLEnable");
            }
        }
        /// <summary>
        /// Indexes the model's AttachmentsList, not AttachedItems. A non-negative index loads that
        /// attachment into the form and locks the name and description fields, but not the path.
        /// Setting -1 only stores and notifies, and leaves the form fields as they were.
        /// </summary>
        public int AttachmentSelectedIndex
        {
            get
            {
                return attachmentSelectedIndex;
            }
            set
            {
                attachmentSelectedIndex = value;
                OnPropertyChanged("AttachmentSelectedIndex");
                if (attachmentSelectedIndex != -1)
                {
                    // Requires a non-null model and an index within AttachmentsList.
                    Attachments attachmentSelectedItem = attachments.AttachmentsList[attachmentSelectedIndex];
                    FilePath = attachmentSelectedItem.FilePath;
                    FileName = attachmentSelectedItem.FileName;
                    FileNameEditable = false;
                    FileDescEditable = false;
                    FileDescription = attachmentSelectedItem.AttachmentDescription;
                }
            }
        }
        /// <summary>
        /// Selecting a URL enables Remove URL and broadcasts DisableLibUrlControls with true.
        /// Clearing the selection broadcasts false and disables Remove URL.
        /// </summary>
        public URLs URLSelected
        {
            get { return urlSelected; }
            set
            {

                if (this.urlSelected != value)
                {
                    urlSelected = value;
                    OnPropertyChanged("URLSelected");
                    if (urlSelected != null)
                    {
                        RemoveURLEnable = true;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.DisableLibUrlControls, true);
                    }
                    else
                    {
                        RemoveURLEnable = false;
                        Notifier.Instance.NotifyChange(EVRIVIKMessages.DisableLibUrlControls, false);
                    }

                }
            }
        }

        /// <summary>
        /// The editable flags notify only when their value actually changes.
        /// </summary>
        public bool FilePathEditable
        {
            get { return filePathEditable; }
            set
            {
                if (filePathEditable != value)
                {
                    filePathEditable = value;
                    OnPropertyChanged("FilePathEditable");
                }
            }
        }

        public bool FileNameEditable
        {
            get { return fileNameEditable; }
            set
            {
                if (fileNameEditable != value)
                {
                    fileNameEditable = value;
                    OnPropertyChanged("FileNameEditable");
                }
            }
        }

        public bool FileDescEditable
        {
            get { return fileDescEditable; }
            set
            {
                if (fileDescEditable != value)
                {
                    fileDescEditable = value;
                    OnPropertyChanged("FileDescEditable");
                }
            }
        }
        #endregion

        #region Command Properties

        /// <summary>
        /// Each command is created on first access and then cached. It is built with only an action
        /// that ignores the command parameter.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                if (browseCommand == null)
                    browseCommand = new RelayCommand((param) =>
                    {
                        this.BrowseClick();
                    });
                return browseCommand;
            }
        }

        public ICommand AddCommand
        {
            get
            {
                if (addCommand == null)
                    addCommand = new RelayCommand((param) =>
                    {
                        this.AddAttachment();
                    });
                return addCommand;
            }

        }

        public ICommand RemoveCommand
        {
            get
            {
                if (removeCommand == null)
                    removeCommand = new RelayCommand((param) =>
                    {
                        this.RemoveAttachment();
                    });
                return removeCommand;
            }
        }


        public ICommand OpenItem
        {
            get
            {
                if (openCommand == null)
                    openCommand = new RelayCommand((param) =>
                    {
                        this.OpenAttachment();
                    });
                return openCommand;

            }
        }

        public ICommand AddURL
        {
            get
            {
                if (addURL == null)
                    addURL = new RelayCommand((param) =>
                    {
                        this.AddURLList();
                    });
                return addURL;

            }
        }

        public ICommand RemoveURL
        {
            get
            {
                if (removeURL == null)
                    removeURL = new RelayCommand((param) =>
                   {
                       this.RemoveURLList();
                   });
                return removeURL;
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Shows an open-file dialog, copies the chosen path into the form, and then checks the
        /// path against the model's attachments to decide whether Add and editing are allowed.
        /// </summary>
        private void BrowseClick()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.FileName = ""; // Default file name
            dlg.DefaultExt = ".*"; // Default file extension
            dlg.Filter = "All Files (*.*)|*.*"; // Filter files by extension

            // FileOk runs while the dialog is still open. Cancelling it keeps the dialog up, so a
            // full path that fails the ASCII check never reaches the form and the user can pick
            // another file.
            dlg.FileOk += (sender2, e2) =>
            {
                try
                {
                    if (!SCTcommon.IsASCIIString(dlg.FileName))
                    {
                        MessageBox.Show(Localization.FileName_ASCII_Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                        e2.Cancel = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception thrown by the check is shown to the user and also blocks the
                    // selection.
                    MessageBox.Show(ex.Message, "Functional safety design tool", MessageBoxButton.OK, MessageBoxImage.Error);
                    e2.Cancel = true;
                }
            };

            // Show open file dialog box
            Nullable<bool> result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Setting FilePath first turns AddEnabler on through its setter, and the loop
                // below may turn it off again. FileName drops the directory and extension: for
                // example, C:\docs\spec.pdf gives spec.
                FilePath = dlg.FileName;
                FileName = Path.GetFileNameWithoutExtension(dlg.FileName);
                FileDescription = string.Empty;

                // A path already attached is compared as an exact string. In that case, Add is
                // disabled and the name and description are locked, so the same file cannot be
                // added twice.
                foreach (Attachments itemTest in attachments.AttachmentsList)
                {
                    if (itemTest.FilePath.Equals(FilePath))
                    {
                        FileNameEditable = false;
                        FileDescEditable = false;
                        AddEnabler =false;
                        return;
                    }
                }
                // A new path re-enables Add and editing, which may have been locked by an earlier
                // duplicate or selection.
                AddEnabler = true;
                FileNameEditable = true;
                FileDescEditable = true;
            }
        }

        /// <summary>
        /// Validates the form path and rejects duplicates. It then appends the file to the display
        /// list and the model list, and clears the form.
        /// </summary>
        private void AddAttachment()
        {
            // ValidateFilePath runs before the empty check, so an empty path is judged by it
            // first.
            if (!SCTcommon.ValidateFilePath(FilePath))
            {
                MessageBox.Show(Localization.AttFilePathInvalid, Localization.Caption);
                return;
            }
            if (!string.IsNullOrEmpty(FilePath))
            {
                // Uses the same exact path comparison as BrowseClick; a duplicate shows a warning
                // and adds nothing.
                foreach (Attachments item in attachments.AttachmentsList)
                {
                    if (item.FilePath.Equals(FilePath))
                    {
                        MessageBox.Show(Localization.Warning_attachmentopen, Localization.Caption);
                        return;
                    }
                }
                AttachedItem newItem = new AttachedItem(FileName, FilePath);
                // The display item is added before the model null check, and this order keeps both
                // lists at the same position when the model is present.
                AttachedItems.Add(newItem);

                if (attachments != null)
                {
                    Attachments tempNewItem = new Attachments();
                    tempNewItem.FilePath = FilePath;
                    tempNewItem.FileName = FileName;
                    tempNewItem.AttachmentDescription = FileDescription;

                    attachments.AttachmentsList.Add(tempNewItem);

                    // Clearing FilePath also turns AddEnabler off through its setter.
                    FilePath = string.Empty;
                    FileName = string.Empty;
                    FileDescription = string.Empty;
                }
            }
        }

        /// <summary>
        /// Removes the entry at attachmentSelectedIndex from the model and then from the display
        /// list, using the shared position. For example, with three items and index 1 removed, two
        /// remain and the first is reselected through AttachmentSelected. The stored index is not
        /// updated here.
        /// </summary>
        private void RemoveAttachment()
        {
            if (attachmentSelected != null)
            {

                attachments.AttachmentsList.RemoveAt(attachmentSelectedIndex);

                AttachedItems.RemoveAt(attachmentSelectedIndex);

                if (AttachedItems.Count > 0)
                {
                    AttachmentSelected = AttachedItems[0];
                }
                else
                {
                    // When nothing is left, the form is emptied and both selection values are
                    // reset. Setting the index to -1 leaves the fields alone, so they are cleared
                    // explicitly first.
                    FileName = string.Empty;
                    FilePath = string.Empty;
                    FileDescription = string.Empty;
                    AttachmentSelected = null;
                    AttachmentSelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Starts the selected file with the shell, which uses the program associated with its file
        /// type. With ErrorDialog off, a failed start shows up as a Win32Exception, which is caught
        /// and shown with the file name.
        /// </summary>
        private void OpenAttachment()
        {
            if (attachmentSelectedIndex != -1)
            {
                // This local shadows the field of the same name and holds the model entry, not the
                // display item.
                Attachments attachmentSelected = attachments.AttachmentsList[attachmentSelectedIndex];
                string path = attachmentSelected.FilePath;

                if (!string.IsNullOrEmpty(path))
                {
                    // Disposing the Process releases only this object; the program that was
                    // started keeps running.
                    using (Process pdfViewer = new Process())
                    {
                        pdfViewer.StartInfo.FileName = path;
                        pdfViewer.StartInfo.UseShellExecute = true;
                        pdfViewer.StartInfo.ErrorDialog = false;

                        try
                        {
                            pdfViewer.Start();
                        }
                        catch (Win32Exception)
                        {
                            MessageBox.Show(Localization.Err_Open_Attachment + " : " + attachmentSelected.FileName, attachmentSelected.FileName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Appends a blank URLs entry and selects it, which enables Remove URL and broadcasts the
        /// disable message.
        /// </summary>
        private void AddURLList()
        {
            attachments.URLsList.Add(new URLs());
            URLSelected = attachments.URLsList[attachments.URLsList.Count - 1];
        }
        /// <summary>
        /// Removes the selected URL by reference. Remove URL stays enabled only while entries
        /// remain, and the selection value itself is left as it was.
        /// </summary>
        private void RemoveURLList()
        {

            if (urlSelected != null)
            {
                attachments.URLsList.Remove(urlSelected);
                if (attachments.URLsList.Count > 0)
                {
                    RemoveURLEnable = true;
                }
                else
                {
                    RemoveURLEnable = false;
                }

            }

        }
        /// <summary>
        /// Empties the form, the display list and the selection. The model's own lists are not
        /// touched. The selection is cleared before the index is reset to -1.
        /// </summary>
        public void ClearFields()
        {
            this.FileName = string.Empty;
            this.FilePath = string.Empty;
            this.FileDescription = string.Empty;
            this.AttachedItems.Clear();
            this.AttachmentSelected = null;
            this.AttachmentSelectedIndex = -1;
        }

        #endregion

        /// <summary>
        /// Drops the cached commands, the display list, the model and the URL selection.
        /// Afterwards, AttachedItems returns null and no model is held.
        /// </summary>
        public void Unregistermessages()
        {
            browseCommand = null;
            addCommand = null;
            removeCommand = null;
            openCommand = null;
            addURL = null;
            removeURL = null;
            if (attachedItems != null)
            {
                // The collection is cleared before its reference is dropped, so any view still
                // bound to it sees it emptied.
                attachedItems.Clear();
                attachedItems = null;
            }
            attachments = null;
            urlSelected = null;
        }
    }
}
