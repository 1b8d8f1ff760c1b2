namespace SytaTia.XForms
{
    /// <summary>Push-topic subscriptions; each head implements it over its messaging service.</summary>
    public interface ICloudNotifications
    {
        void Topic(string topic, bool subscribe);
    }

    /// <summary>The keyboard click sound of the head.</summary>
    public interface ISound
    {
        void KeyboardClick();
    }

    /// <summary>Text files in the head's private folder; file names carry no folders.</summary>
    public interface IStorage
    {
        void Save(string fileName, string text);
        string Load(string fileName);
        bool FileExists(string fileName);
        void Delete(string fileName);
    }
}
