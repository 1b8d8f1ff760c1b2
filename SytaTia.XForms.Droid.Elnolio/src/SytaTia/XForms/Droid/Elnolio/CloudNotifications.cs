/*
 * Subscribes the device to a push-messaging topic or unsubscribes it. It is registered as a
 * Xamarin.Forms dependency so shared code can call it through ICloudNotifications.
 */
using System;
using Android.Content;
using Firebase;
using Firebase.Iid;
using Firebase.Messaging;
using Xamarin.Forms;
using Intent = Android.Content.Intent;
using Context = Android.Content.Context;


[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.Elnolio.CloudNotifications))]
namespace SytaTia.XForms.Droid.Elnolio
{
    public class CloudNotifications : ICloudNotifications
    {
        public void Topic(string topic, bool subscribe)
        {
            // Exceptions from initialisation or from the subscription call are caught and
            // discarded, so the caller gets no result or error back.
            try
            {
                // Initialises Firebase on every call so the Firebase instance exists before it is
                // used.
                FirebaseApp.InitializeApp(Forms.Context);

                // True subscribes to the topic and false unsubscribes from it, using the same
                // topic string.
                if (subscribe)
                {
                    FirebaseMessaging.Instance.SubscribeToTopic(topic);
                }
                else
                {
                    FirebaseMessaging.Instance.UnsubscribeFromTopic(topic);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }
    }
}
