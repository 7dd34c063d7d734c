using System;
using EVRIVIK.Library;
using EVRIVIK.Project.Common;
using EVRIVIK.Utilities;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using EVRIVIK.Model;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// Viewmodel for one add/paste slot of a safety block. Channel picks the side of the parent
    /// block that receives new or pasted elements.
    /// </summary>
    public class DSBViewModel:ViewModelBase
    {
        #region Properties
        /// <summary>
        /// The starting state comes from what the shared clipboard object holds at construction
        /// time. SSEPasteEnabled messages update it after that.
        /// </summary>
        private bool pasteEnabled = MainViewModel.clipboardObj.Equals("SSE");
        private SSBlockViewModel parentVM;
        /// <summary>
        /// Passed unchanged to the parent's AddElement to pick the side that receives the element.
        /// </summary>
        int channel;
        private RelayCommand addNewSSElementClicked;
        private RelayCommand pasteSSElement;

        /// <summary>
        /// This will hold ssblockviewmodel reference and where we can use parent property when required.
        /// </summary>
        public SSBlockViewModel ParentVM
        {
            get { return parentVM; }
            set { parentVM = value; }
        }

        public int Channel
        {
            get { return channel; }
            set { channel = value; }
        }

        public bool PasteEnabled
        {
            get
            {
                return pasteEnabled;
            }
            set
            {
                if (pasteEnabled != value)
                {
                    pasteEnabled = value;
                    OnPropertyChanged("PasteEnabled");
                }
            }
        }

        public ICommand AddNewSSElementClicked
        {
            get
            {
                if (addNewSSElementClicked == null)
                    addNewSSElementClicked = new RelayCommand(param => this.AddElement(null));
                return addNewSSElementClicked;
            }
        }

        public ICommand PasteSSElement
        {
            get
            {
                if (pasteSSElement == null)
                    pasteSSElement = new RelayCommand(param => this.PasteElement());
                return pasteSSElement;
            }
        }

        #endregion Properties

        #region Constructors
        /// <summary>
        /// This will initiate properties and methods
        /// </summary>
        Action<object> a1;
        public DSBViewModel()
        {
            // The delegate is kept in a field so that UnregisterMessages can pass the same
            // instance it registered with.
            a1 = (param) => setPasteMode(param);
            Notifier.Instance.Register(a1, EVRIVIKMessages.SSEPasteEnabled, true);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// This method will call ssblockviewmodel add method to add symbol exactly at appropriate side (A or B) based on currenct row element
        /// </summary>
        /// <param name="dev"></param>
        internal void AddElement(EVRIVIK.Library.Model.Device dev)
        {
            var diagButtonItems = new DiagSlotButtonData { CurrentDevice = dev, ArrowVM = this };
            // ParentVM must be set before this runs; after UnregisterMessages it is null and this
            // call throws.
            this.parentVM.AddElement(diagButtonItems, this.channel);
        }

        /// <summary>
        /// This method will call ssblockviewmodel add method to add the element from the clipboard exactly at appropriate side (A or B) based on currenct row element
        /// </summary>
        internal void PasteElement()
        {
            Element ele = ProjectTreeViewModel.DeserializeObjectsfromClipboard<Element>();
            // A null result covers an empty clipboard and clipboard content that is not an
            // Element.
            if (ele == null)
            {
                System.Windows.MessageBox.Show(Localization.EmptyClipboard, Localization.ERR_Type_Warning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            //check for iso / iec mismatch before paste otherwise inform the user.
            if ((!ele.IsoStandard && parentVM.Iso) || (ele.IsoStandard && parentVM.Iec))
            {
                System.Windows.MessageBox.Show(Localization.Element_Paste_StdMismatch, Localization.ERR_Type_Warning, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                return;
            }
            var diagButtonItems = new DiagSlotButtonData { CurrentDevice = ele, ArrowVM = this };
            this.parentVM.AddElement(diagButtonItems, this.channel);
        }

        private void setPasteMode(object b)
        {
            // The message payload must be a bool; any other type makes this cast throw.
            this.PasteEnabled = (bool)b;
        }

        public void UnregisterMessages()
        {
            Notifier.Instance.Unregister(EVRIVIKMessages.SSEPasteEnabled, a1);
            // The commands are cleared so their closures no longer hold this instance. Reading a
            // command property afterwards builds a new one.
            addNewSSElementClicked = null;
            pasteSSElement = null;
            parentVM= null;
        }
        #endregion
    }
}
