using System;
using System.Collections.Generic;
using System.Linq;

namespace EVRIVIK.Project.ViewModel
{
    /// <summary>
    /// A process-wide message hub keyed by EVRIVIKMessages. Callbacks run synchronously on the caller's
    /// thread, in registration order.
    /// </summary>
    public sealed class Notifier
    {
        Dictionary<EVRIVIKMessages, List<Action<object>>> MessageList;
        /// <summary>
        /// Created once when the type is first used. The public constructor still allows separate
        /// instances, and those do not share registrations.
        /// </summary>
        static readonly Notifier instance = new Notifier();

        public static Notifier Instance
        {
            get { return instance; }
        }
        public Notifier()
        {
            MessageList = new Dictionary<EVRIVIKMessages, List<Action<object>>>();
        }
        /// <summary>
        /// Method to register message notification
        /// </summary>
        /// <param name="callback">Event to be notified</param>
        /// <param name="message">Message mapped to the event</param>
        public void Register(Action<object> callback, EVRIVIKMessages message, bool multi = false)
        {
            // Without multi, a new registration replaces every callback already held for the
            // message. With multi, the callback is appended, and registering the same callback
            // twice makes it run twice.
            if (MessageList.ContainsKey(message))
            {
                if (!multi) MessageList.Remove(message);
                else
                {
                    MessageList[message].Add(callback);
                    return;
                }
            }

            List<Action<object>> lst = new List<Action<object>>();
            lst.Add(callback);
            MessageList.Add(message, lst);
        }
        /// <summary>
        /// Method to signal a message. Notifies all the mapped events to that message
        /// </summary>
        /// <param name="message">Notification to be signaled</param>
        /// <param name="args">Data to the event</param>
        public void NotifyChange(EVRIVIKMessages message, object args)
        {
            // A copy of the callback list is enumerated. A callback that registers or unregisters
            // the same message while it is being notified changes only the stored list, and the
            // current notification still reaches every callback held when it started.
            if (MessageList.ContainsKey(message))
            {
                foreach (Action<object> act in MessageList[message].ToList())
                {
                    act(args);
                }
            }
        }
        /// <summary>
        /// Method to Unregister the message
        /// </summary>
        /// <param name="message">Message to Unregister</param>
        /// <param name="allMsg">Clear all messages</param>
        public void Unregister(EVRIVIKMessages message, bool allMsg = false)
        {
            // With allMsg set, the message argument is ignored and every registration is dropped.
            if (allMsg)
            {
                MessageList.Clear();
                return;
            }

            if (MessageList.ContainsKey(message))
            {
                // This empties the callback list but keeps the key. A later Register with multi
                // then appends to an empty list.
                MessageList[message].Clear();
            }
        }

        public void Unregister(EVRIVIKMessages message, Action<object> act)
        {
            List<Action<object>> lst;
            if (MessageList.TryGetValue(message, out lst))
            {
                // Removes only the first matching delegate. A callback registered twice stays
                // registered once.
                if (lst.Contains(act))
                    lst.Remove(act);
            }
        }
    }
}
