/*
 * Models one channel of a subsystem: an ordered list of elements plus diagnostic coverage, MTTFd
 * and display values. After each add or delete, every element's Index and ItemID are renumbered.
 * AddElement, DeleteElement and UpdateElement change the list and then pass the channel and its
 * OwningContainer to InvokepropertyChange, and AddElement and UpdateElement also pass the changed
 * element. Element ItemIDs copy SFID, SSID and CHID from the channel's ID, so they are only
 * assigned once ID is set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;
using EVRIVIK.Utilities;

namespace EVRIVIK.Model
{
    public class Channel : PropertyBase, INotifyPropertyChanged
    {
        private ObservableCollection<Element> elements;
        private int channelNo;
        private bool expand;
        private float dc;
        private ItemID id;
        private float mttfd;

        /// <summary>
        /// Plain stored value with no change notification, unlike Expand, ChannelNo and MTTFd.
        /// </summary>
        public float DcValue
        {
            get { return dc; }
            set { dc = value; }
        }

        public bool Expand
        {
            get { return expand; }
            set
            {
                expand = value;
                OnPropertyChanged("Expand");
            }
        }

        /// <summary>
        /// Built from ChannelNo with invariant formatting; channel 2 gives the localized channel
        /// word followed by " 2". It has no setter, so ChannelNo's setter raises the change for it.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return Localization.Channel + " " + channelNo.ToString(CultureInfo.InvariantCulture);
            }
        }

        public Channel()
        {
            Type = Utilities.Type.Channel;
        }

        public Channel(int chanNo)
        {
            Type = Utilities.Type.Channel;
            channelNo = chanNo;
        }

        /// <summary>
        /// Created empty on first read, so callers and XML serialization never see null; AddElement
        /// and DeleteElement work on the backing field directly.
        /// </summary>
        [XmlArray]
        public ObservableCollection<Element> Elements
        {
            get
            {
                if (elements == null)
                {
                    elements = new ObservableCollection<Element>();
                }
                return elements;
            }
        }

        /// <summary>
        /// Left out of XML, so after loading it stays null until assigned, and AddElement then
        /// leaves element IDs unset.
        /// </summary>
        [XmlIgnore]
        public ItemID ID
        {
            get { return id; }
            set { id = value; }
        }

        public int ChannelNo
        {
            get { return channelNo; }
            set
            {
                channelNo = value;
                OnPropertyChanged("DisplayName");
            }
        }

        public float MTTFd
        {
            get { return mttfd; }
            set
            {
                // Exact float comparison: change handlers run only when the value actually
                // differs, so setting the same MTTFd again triggers nothing.
                if (value != mttfd)
                {
                    mttfd = value;
                    InvokepropertyChange(this);
                    OnPropertyChanged("MTTFd");
                }
            }
        }

        /// <summary>
        /// Inserts the element at its own Index, then renumbers every element so Index runs 0..n-1
        /// and, when the channel has an ID, SSEID runs 1..n. Example: list [A, B] and a new element
        /// with Index 1 gives A (0, SSEID 1), new (1, 2), B (2, 3). Index must lie between 0 and
        /// the current count, else Insert throws.
        /// </summary>
        public void AddElement(Element element)
        {
            int index = 0;
            if (elements == null)
            {
                elements = new ObservableCollection<Element>();
            }

            element.OwningContainer = this;
            elements.Insert(element.Index, element);
            foreach (var item in elements)
            {
                item.Index = index;
                bool flag = false;
                // The caught exceptions only stop the current element's ID update; the loop goes
                // on with the remaining elements.
                try
                {
                    if (ID != null)
                    {
                        item.ID = new ItemID(ID.SFID, ID.SSID, ID.CHID, index = index + 1);
                        flag = true;
                    }
                    else
                    {
                        index = index + 1;
                    }
                }
                catch (NullReferenceException)
                {
                    if (!flag)
                    {
                        index = index + 1;
                    }
                }
                catch (ArgumentNullException)
                {
                    if (!flag)
                    {
                        index = index + 1;
                    }
                }
                catch (ArgumentException)
                {
                    if (!flag)
                    {
                        index = index + 1;
                    }
                }
            }

            // The element is passed with analyse true, then the channel and its owner without it,
            // then the owner again with analyse true.
            InvokepropertyChange(element, true); // softfaultdetectionIconDisplay
            InvokepropertyChange(this); // softfaultdetectionIconDisplay
            InvokepropertyChange(OwningContainer); // softfaultdetectionIconDisplay
            InvokepropertyChange(OwningContainer, true); // analysis on each element change
        }

        /// <summary>
        /// Matches by RunningID rather than by reference, so a copy of the element removes the
        /// stored one; no match leaves the list untouched and raises nothing.
        /// </summary>
        public void DeleteElement(Element element)
        {
            int index = 0;
            if (Elements != null)
            {
                var ele = elements.Where(se => se.RunningID == element.RunningID).FirstOrDefault();

                if (ele != null)
                {
                    elements.Remove(ele);
                    // Renumbers like AddElement; any exception for an item, such as one from a
                    // null channel ID, is swallowed and later items are still renumbered.
                    foreach (Element item in elements)
                    {
                        try
                        {
                            item.Index = index;
                            index = index + 1;
                            item.ID = new ItemID(ID.SFID, ID.SSID, ID.CHID, index);
                        }
                        catch
                        { }
                    }

                    InvokepropertyChange(this);
                    InvokepropertyChange(OwningContainer);
                    InvokepropertyChange(OwningContainer, true); // analysis on each element change
                    // Casts the owner to Subsystem to reach the next level up, so a channel whose
                    // owner is not a Subsystem throws here after the removal is already done.
                    InvokepropertyChange(((Model.Subsystem)OwningContainer).OwningContainer);
                }
            }
        }

        /// <summary>
        /// With inlib false the element replaces the one at its own Index, and nothing happens when
        /// that Index is past the end. With inlib true the slot is found by DeviceId instead; a
        /// missing DeviceId makes IndexOf return -1 and the assignment throws.
        /// </summary>
        public void UpdateElement(Element updatedElement, bool inlib = false)
        {
            if (!inlib)
            {
                if (elements.Count > updatedElement.Index)
                {
                    updatedElement.OwningContainer = this;
                    Elements[updatedElement.Index] = updatedElement;
                    InvokepropertyChange(updatedElement, true); // softfaultdetectionIconDisplay
                    InvokepropertyChange(this); // softfaultdetectionIconDisplay
                    InvokepropertyChange(OwningContainer); // softfaultdetectionIconDisplay
                    InvokepropertyChange(OwningContainer, true); // analysis on each element change
                }
            }
            else
            {
                if (elements.Count >= updatedElement.Index)
                {
                    updatedElement.OwningContainer = this;
                    var result = Elements.Where(ele => ele.DeviceId == updatedElement.DeviceId).FirstOrDefault();
                    int index = Elements.IndexOf(result);
                    Elements[index] = updatedElement;
                    InvokepropertyChange(updatedElement, true); // softfaultdetectionIconDisplay
                    InvokepropertyChange(this); // softfaultdetectionIconDisplay
                    InvokepropertyChange(OwningContainer); // softfaultdetectionIconDisplay
                    InvokepropertyChange(OwningContainer, true); // analysis on each element change
                }
            }
        }

        /// <summary>
        /// Only forwards to the base implementation with the same arguments.
        /// </summary>
        public override void InvokepropertyChange(object owingContainer, bool analyse = false)
        {
            base.InvokepropertyChange(owingContainer, analyse);
        }
    }
}
