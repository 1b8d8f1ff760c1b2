using System;

namespace SytaTia.XForms.Services
{
    /// <summary>
    /// A screen's data could not be had; the message is for the user.
    /// </summary>
    public class LoadException : Exception
    {
        public LoadException(string message) : base(message) { }
    }
}
