/*
 * A string-keyed dictionary of strings, marked Serializable under its own name.
 */
using System;
using System.Collections.Generic;

namespace Scripts.Common.Dictionaries
{
    [Serializable]
    public class StringDictionary : Dictionary<string, string>
    {
    }
}
