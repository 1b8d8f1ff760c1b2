/*
 * Dependency-service implementation of ICloudNotifications that subscribes the device to, or
 * unsubscribes it from, a named Firebase messaging topic. FirebaseApp is initialised with the
 * Forms context before each call, and any exception is caught and discarded, so the method returns
 * normally either way.
 */
using System;
using Firebase;
using Firebase.Messaging;
using Xamarin.Forms;


[assembly: Xamarin.Forms.Dependency(typeof(SytaTia.XForms.Droid.SyriVan.CloudNotifications))]
namespace SytaTia.XForms.Droid.SyriVan
{
	public class CloudNotifications : ICloudNotifications
	{
		public void Topic(string topic, bool subscribe)
		{
            try {
                FirebaseApp.InitializeApp(Xamarin.Forms.Forms.Context);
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
            }
        }
	}
}
