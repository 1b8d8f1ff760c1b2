/*
 * Android service that reacts to instance-ID token refresh events by logging only whether a new
 * token arrived.
 */
using Android.App;
using Firebase.Iid;
using Android.Util;

namespace FCMClient
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            // The refreshed token is read from the shared instance. It may be null or empty, which
            // the log reports as "none" rather than printing the value.
            string refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token received: " + (string.IsNullOrEmpty(refreshedToken) ? "none" : "yes"));
        }
        void SendRegistrationToServer(string token)
        {
        }
    }
}
