// Stand-in for the UnityScript runtime (UnityScript.Lang): the dynamic Array the game's scripts were
// compiled against, and the helper classes their compiled code calls. Written from those calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityScript.Lang
{
    /// <summary>UnityScript's growable list of objects.</summary>
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }

        public Array(IEnumerable values) { foreach (object v in values) items.Add(v); }

        public int length { get { return items.Count; } }

        public object this[int index] { get { return items[index]; } set { items[index] = value; } }

        public void Add(object value) { items.Add(value); }

        public void RemoveAt(int index) { items.RemoveAt(index); }

        public void Clear() { items.Clear(); }

        public IEnumerator GetEnumerator() { return items.ToList().GetEnumerator(); }

        public static implicit operator Array(System.Array values) { return values == null ? null : new Array(values); }

        public override string ToString() { return string.Join(",", items.Select(i => Convert.ToString(i, CultureInfo.InvariantCulture))); }
    }

    public static class UnityBuiltins
    {
        public static int parseInt(string value) { return (int)double.Parse(value, CultureInfo.InvariantCulture); }

        public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
    }
}
