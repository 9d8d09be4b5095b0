// Stand-in for the UnityScript and Boo runtime helpers that the decompiled scripts call:
// UnityScript.Lang.Array, UnityScript.Lang.UnityBuiltins and Boo.Lang.Runtime.RuntimeServices.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
    public class Array
    {
        readonly List<object> items = new List<object>();
        public int length { get { return items.Count; } }
        public object this[int index] { get { return items[index]; } set { items[index] = value; } }
        public int Push(object value) { items.Add(value); return items.Count; }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }
        public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
    }
}

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static int UnboxInt32(object value) { return Convert.ToInt32(value, CultureInfo.InvariantCulture); }
        public static float UnboxSingle(object value) { return Convert.ToSingle(value, CultureInfo.InvariantCulture); }
    }
}
