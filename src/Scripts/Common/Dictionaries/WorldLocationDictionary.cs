/*
 * A string-keyed dictionary of WorldLocation values, marked Serializable under its own name.
 */
using System;
using System.Collections.Generic;
using Scripts.Game;

namespace Scripts.Common.Dictionaries
{
    [Serializable]
    public class WorldLocationDictionary : Dictionary<string, WorldLocation>
    {
    }
}
