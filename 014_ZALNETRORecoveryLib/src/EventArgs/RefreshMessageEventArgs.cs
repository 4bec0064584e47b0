/*
 * Event payload carrying a list of contacts, set once in the constructor and held by reference.
 */
using System;
using System.Collections.Generic;
using ED.Shared.Data;

namespace ZALNETRO.RecoveryLib.EventArgs
{
    public class RefreshMessageEventArgs : System.EventArgs
    {
        public List<Contact> Items { get; private set; }
        public RefreshMessageEventArgs(List<Contact> items)
        {
            Items = items;
        }

    }
}
