// Stand-in for GoogleMobileAds.Api.AdRequest and its Builder (Google Mobile Ads SDK): the request's extras and test devices.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        /// <summary>Host view: the extras, such as "npa" = "1" for non-personalised ads.</summary>
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();
        internal List<string> TestDevices { get; } = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => request;
        }
    }
}
