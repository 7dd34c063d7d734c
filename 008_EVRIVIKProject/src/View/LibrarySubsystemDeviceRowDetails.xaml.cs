/*
 * Records the user's pick in the device tree in static fields, so every instance shares one
 * selection and other code can read it without a reference to the control. The selection handler
 * sets the channel number, the selected element and a flag telling whether the pick was an
 * element. The mouse-up handler sets this control's click flag and clears the window's
 * device-click flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Threading;
using System.ComponentModel;
using EVRIVIK.Model;
using EVRIVIK.Project.ViewModel;
using System.Windows.Controls.Primitives;
using System.ComponentModel.Design;
using System.Windows.Media.Effects;

namespace EVRIVIK.Project.View
{
    public partial class LibrarySubsystemDeviceRowDetails : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays 1 until a channel or element is picked.
        /// </summary>
        public static int Selectedchannel = 1; 
        public static Element Selectedelement = null;
        public static bool elementclicked;
        public static bool DevChildclick = false;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
           

            // Copying the delegate to a local keeps it from turning null between the check and the
            // call if a handler unsubscribes.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                PropertyChangedEventArgs ea = new PropertyChangedEventArgs(propertyName);
                handler(this, ea);
            }
        }

        
        public LibrarySubsystemDeviceRowDetails()
        {
        
            InitializeComponent();
        }

        private void Device_TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            if (Device_TreeView.SelectedItem != null)
            {
                if (Device_TreeView.SelectedItem is Channel)
                {

                    // The number comes from the display text: "Channel 2" gives 2, and a name
                    // without "2" gives 1.
                    Selectedchannel = (((Channel)(Device_TreeView.SelectedItem)).DisplayName.Contains("2") ? 2 : 1);
                    // Clearing the element keeps an earlier element pick from outliving a channel
                    // pick.
                    Selectedelement = null;
                    elementclicked = false;
                }
                
                if (Device_TreeView.SelectedItem is Element)
                {

                    Selectedelement = (Element)(Device_TreeView.SelectedItem);
                    // The channel is the one of the device's channels that holds the element;
                    // the second channel gives 2, any other 1.
                    Channel channel = Device_TreeView.Items.OfType<Channel>().FirstOrDefault(item => item.Elements.Contains(Selectedelement));
                    // A null channel means the element is not under a top-level channel, and it
                    // falls back to channel 1.
                    if(channel != null && channel.ChannelNo == 2)
                        Selectedchannel=2;
                    else
                        Selectedchannel = 1;
                    elementclicked = true;
                }
            }
        }

        private void Device_TreeView_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Raising this flag while clearing the window's flag records that the last click
            // landed in this tree.
            DevChildclick = true;
            LibraryManagementWindow.Deviceclick = false;
        }
    }
}
