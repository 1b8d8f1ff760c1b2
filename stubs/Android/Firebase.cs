// Stand-in for Firebase (Xamarin.Firebase.Iid and .Messaging): topic subscriptions are recorded; the
// host delivers a token or a message to the head's services.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Firebase
{
    public class FirebaseApp : Java.Lang.Object
    {
        public static FirebaseApp Instance { get; private set; }

        public static FirebaseApp InitializeApp(Android.Content.Context context) => Instance = Instance ?? new FirebaseApp();
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();

        public string Token { get; private set; }

        /// <summary>A new token arrives: the head's instance-id services hear of it.</summary>
        public static void Deliver(Assembly head, string token)
        {
            Instance.Token = token;
            foreach (var service in Messaging.FirebaseMessaging.Services<FirebaseInstanceIdService>(head))
            {
                service.OnTokenRefresh();
            }
        }
    }

    public class FirebaseInstanceIdService : Android.App.Service
    {
        public virtual void OnTokenRefresh()
        {
        }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) => Data = data;

        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }
    }

    public class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();

        /// <summary>The topics this phone is subscribed to.</summary>
        public HashSet<string> Topics { get; } = new HashSet<string>();

        public void SubscribeToTopic(string topic)
        {
            Topics.Add(topic);
            Console.WriteLine("[firebase] subscribe " + topic);
        }

        public void UnsubscribeFromTopic(string topic)
        {
            Topics.Remove(topic);
            Console.WriteLine("[firebase] unsubscribe " + topic);
        }

        /// <summary>A push message arrives: the head's messaging services receive it.</summary>
        public static void Deliver(Assembly head, IDictionary<string, string> data)
        {
            foreach (var service in Services<FirebaseMessagingService>(head))
            {
                service.OnMessageReceived(new RemoteMessage(data));
            }
        }

        /// <summary>
        /// Each [Service] class of the head that derives from T is built afresh on every delivery
        /// by its parameterless constructor, without OnCreate or intent-filter matching, whereas
        /// Android creates a service through its lifecycle and routes the event by intent filter.
        /// </summary>
        internal static IEnumerable<T> Services<T>(Assembly head)
            => head.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && t.GetCustomAttribute<Android.App.ServiceAttribute>() != null)
                .Select(t => (T)Activator.CreateInstance(t));
    }
}
