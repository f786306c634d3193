/*
 * Stand-ins for Google Mobile Ads and Facebook Audience Network. They are ad services and are not
 * rebuilt: an AdView keeps its size, unit id and the requests made of it and loads nothing; the
 * SDKs record the context they were started with.
 */
using System.Collections.Generic;
using Android.Content;

namespace Android.Gms.Ads
{
    public static class MobileAds
    {
        public static Context StartedWith { get; private set; }
        public static string ApplicationId { get; private set; }

        public static void Initialize(Context context, string applicationCode)
        {
            StartedWith = context;
            ApplicationId = applicationCode;
        }
    }

    public sealed class AdSize : Java.Lang.Object
    {
        AdSize(string name) { Name = name; }
        public string Name { get; }
        public static AdSize SmartBanner { get; } = new AdSize("SMART_BANNER");
    }

    public sealed class AdRequest : Java.Lang.Object
    {
        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdView : Android.Views.ViewGroup
    {
        public AdView(Context context) : base(context) { }

        public AdSize AdSize { get; set; }
        public string AdUnitId { get; set; }
        public List<AdRequest> Requests { get; } = new List<AdRequest>();

        public void LoadAd(AdRequest request) => Requests.Add(request);
    }
}

namespace Xamarin.Facebook.Ads
{
    public static class AudienceNetworkAds
    {
        public static Context StartedWith { get; private set; }

        public static void Initialize(Context context) => StartedWith = context;
    }
}
