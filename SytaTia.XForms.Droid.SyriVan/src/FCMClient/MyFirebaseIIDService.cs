/*
 * Android service registered for the Firebase instance-ID event. When the token is refreshed, it
 * reads the current token from the FirebaseInstanceId singleton and writes it to the debug log
 * under TAG.
 */
using Android.App;
using Android.Util;
using Firebase.Iid;
using Firebase.Messaging;

namespace FCMClient
{
    [Service] [IntentFilter(new[] {"com.google.firebase.INSTANCE_ID_EVENT"})]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        private const string TAG = "MyFirebaseIIDService";
        
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);
        }

        void SendRegistrationToServer(string token)
        {
        }
    }
}
