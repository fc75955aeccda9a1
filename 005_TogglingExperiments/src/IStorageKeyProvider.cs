/*
 * Maps an experiment's Type to a string key for keyed lookups.
 */
using System;

namespace Toggling.Experiments
{
    public interface IStorageKeyProvider
    {
        string GetKey(Type experiment);
    }
}
