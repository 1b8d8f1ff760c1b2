// Stand-in for Mono.Android: the Android types the heads use, doing what a phone would do in plain
// .NET (extras, display metrics, lifecycle calls).
using System.Collections.Generic;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Android.OS
{
    /// <summary>String extras by key.</summary>
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public bool ContainsKey(string key) => values.ContainsKey(key);
        public string GetString(string key) => values.TryGetValue(key, out var value) ? value : null;
        public void PutString(string key, string value) => values[key] = value;
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
    }
}
