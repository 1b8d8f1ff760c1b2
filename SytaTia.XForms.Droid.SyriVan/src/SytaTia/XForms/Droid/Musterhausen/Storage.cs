/*
 * Xamarin.Forms dependency-service implementation of IStorage that saves, loads, checks and
 * deletes text files by name. Every method joins the given name onto the same personal-folder
 * path, so a name like "notes.txt" always refers to one file in that folder.
 */
using System;
using System.IO;


[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.Musterhausen.Storage))]
namespace SytaTia.XForms.Droid.Musterhausen
{
	public class Storage : IStorage
	{
		private string documentsPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        public void Save(string fileName, string text)
		{
			File.WriteAllText(Path.Combine(documentsPath, fileName), text);
		}

        public string Load(string fileName)
		{
			return File.ReadAllText(Path.Combine(documentsPath, fileName));
		}

		public bool FileExists(string fileName)
        {
            return File.Exists(Path.Combine(documentsPath, fileName));
        }

        public void Delete(string fileName)
        {
            File.Delete(Path.Combine(documentsPath, fileName));
        }
    }
}
