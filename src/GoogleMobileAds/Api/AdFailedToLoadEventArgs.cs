/*
 * Event arguments for an ad that failed to load, carrying the failure text in a settable Message
 * property.
 */
using UnityEngine;
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {

        }

        public String Message
        {
            get;
            set;
        }
    }
}
