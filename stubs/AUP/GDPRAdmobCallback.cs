// Stand-in for AUP.GDPRAdmobCallback (AUP Android plugin): the listener object handed to Java; here it only holds the delegates.
using System;

namespace AUP
{
    public class GDPRAdmobCallback
    {
        public Action<int, bool> onConsentInfoUpdated;
        public Action<string> onFailedToUpdateConsentInfo;
        public Action<string> onPrivacyURLMalformedError;
        public Action onConsentFormLoaded;
        public Action onConsentFormOpened;
        public Action<int, bool> onConsentFormClosed;
        public Action<string> onConsentFormError;
        public Action<string> onGetAdProviders;
    }
}
