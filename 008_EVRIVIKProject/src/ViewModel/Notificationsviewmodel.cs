/*
 * Plain data for one notification: text, type and state strings, plus a list of WPF inline
 * elements. The constructor creates the list empty, so it is non-null until reassigned.
 */
using System;
using System.Collections.Generic;

namespace EVRIVIK.Project.ViewModel
{
    public class Notificationsviewmodel
    {
        public Notificationsviewmodel()
        {
            Items = new System.Collections.Generic.List<System.Windows.Documents.Inline>();
        }
        public string Message
        {
            get;
            set;
        }

        public List<System.Windows.Documents.Inline> Items
        {
            get;
            set;
        }

        public string Type
        {
            get;
            set;
        }

        public string MsgState
        {
            get;
            set;
        }
    }
}
