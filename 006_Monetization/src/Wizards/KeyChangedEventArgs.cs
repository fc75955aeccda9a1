/*
 * Carries a key string with the state machine's key-entry events.
 */
using System;

namespace Monetization.Wizards
{
    public class KeyChangedEventArgs : EventArgs
    {
        public KeyChangedEventArgs(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
