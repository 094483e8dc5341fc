// Stand-in for the in-house ad library: no ad server; an ad is a blank texture with a link on this
// machine.
using System;
using UnityEngine;

namespace MivirenLabs.Common.Core.InHouseAd
{
    public enum AdSize
    {
        MediumRectangle,
    }

    public class InHouseAd
    {
        public static InHouseAd Instance { get; } = new InHouseAd();

        // Answers at once.
        public void LoadAd(AdSize size, Action<Texture2D, string> onLoaded) => onLoaded(new Texture2D(), "http://localhost/");
    }
}
