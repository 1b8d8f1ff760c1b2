/*
 * Implements IStorage, registered with the DependencyService, to read, write, test for and delete
 * text files by name in the app's Personal folder. Each method joins the name to documentsPath and
 * passes it to System.IO.File.
 */
using System;
using System.IO;
using Xamarin.Forms;
using SytaTia.XForms.Droid;

[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.Elnolio.Storage))]
namespace SytaTia.XForms.Droid.Elnolio
{
    public class Storage : IStorage
    {
        /// <summary>
        /// Resolved once for each instance, when it is constructed.
        /// </summary>
        string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);


        public Storage() {
        }

        public void Save(string fileName, string text)
        {
            // Creates the file or overwrites it completely.
            System.IO.File.WriteAllText(System.IO.Path.Combine(documentsPath, fileName), text);
        }

        public string Load(string fileName)
        {
            return System.IO.File.ReadAllText(System.IO.Path.Combine(documentsPath, fileName));
        }

        public bool FileExists(string fileName)
        {
            return System.IO.File.Exists(System.IO.Path.Combine(documentsPath, fileName));
        }

        public void Delete(string fileName)
        {
            // File.Delete does not throw when the file does not exist.
            System.IO.File.Delete(System.IO.Path.Combine(documentsPath, fileName));
        }
    }
}
