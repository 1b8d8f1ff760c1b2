/*
 * Android service that receives push messages, writes each key/value pair of the data payload to
 * the debug log, then passes the message to the base class.
 */
using Android.App;
using Firebase.Messaging;
using Android.Util;

namespace FCMClient
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        const string TAG = "MyFirebaseMsgService";
        public override void OnMessageReceived(RemoteMessage message)
        {
            foreach (var item in message.Data)
            {
                Log.Debug(TAG, $"{item.Key} : {item.Value}");
            }
            base.OnMessageReceived(message);
        }
    }
}
