using Xamarin.Forms;

namespace SytaTia.XForms.Helpers
{
    /// <summary>
    /// Text values under a key, kept through the head's IStorage; a key's folder separators become
    /// part of the file name, since the storage writes into one folder.
    /// </summary>
    public class Cache
    {
        static IStorage Storage => DependencyService.Get<IStorage>();

        static string FileName(string key) => key.Replace('/', '_');

        public bool Exists(string key) => Storage.FileExists(FileName(key));

        public string Get(string key) => Storage.Load(FileName(key));

        public void Set(string key, string value) => Storage.Save(FileName(key), value);
    }
}
