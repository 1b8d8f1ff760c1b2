/*
 * Android service registered for the Firebase messaging event. For each received message, it logs
 * every key and value of the data payload at debug level and then lets the base handler run.
 */
using Android.App;
using Firebase.Messaging;
using Android.Util;

namespace FCMClient
{
    [Service] [IntentFilter(new[] {"com.google.firebase.MESSAGING_EVENT"})]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        
        public override void OnMessageReceived(RemoteMessage message)
        {
            foreach (var data in message.Data)
            {
                Log.Debug(TAG, $"{data.Key} : {data.Value}");
            }
            base.OnMessageReceived(message);
        }
    }
}
