/*
 * Event argument types for a close request, which carries no data, and for turning the close
 * button on or off.
 */
using System;

namespace BA.Tools
{
    [Serializable]
    public class CloseEventArgs : EventArgs { }

    [Serializable]
    public class EnableCloseButtonEventArgs : EventArgs
    {
        public EnableCloseButtonEventArgs(bool enabled)
        {
            Enabled = enabled;
        }

        public bool Enabled { get; set; }
    }
}
