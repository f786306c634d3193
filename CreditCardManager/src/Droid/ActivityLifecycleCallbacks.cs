/*
 * Keeps the plugins pointed at whichever activity is in the foreground. When an activity resumes,
 * it opens a badge context for it and hands it to the current-activity and fingerprint plugins as
 * the activity to use. When it pauses, it closes that badge context. All other lifecycle callbacks
 * are left empty.
 */
using System;
using Android.App;
using Android.OS;
using Com.Refractored.Monodroid.Badgeview;
using Plugin.CurrentActivity;
using Plugin.Fingerprint;

namespace CreditCardManager.Droid
{
    public class ActivityLifecycleCallbacks : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
            BadgeView.EndContext(activity);
        }

        public void OnActivityResumed(Activity activity)
        {
            BadgeView.BeginContext(activity);

            CrossCurrentActivity.Current.Activity = activity;
            // The resolver closes over this activity, so fingerprint calls use it until another
            // activity resumes.
            CrossFingerprint.SetCurrentActivityResolver(() => activity);
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
