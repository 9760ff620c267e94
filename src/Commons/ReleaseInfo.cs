/*
 * Holds the build's licence type, shop and game name. IsRateable and CanBuyFullVersion are both
 * true only for Shop.Google and Shop.SlideMe, so every other shop gets neither.
 */
using UnityEngine;

namespace Commons
{
    public class ReleaseInfo
    {
        public enum GameLicenceType
        {
            Demo,
            FullVersion
        };

        public enum Shop
        {
            Google,
            Samsung,
            SlideMe,
            LG,
            Other
        };

        public GameLicenceType LicenceType;
        public Shop ShopName;
        public string GameName;

        public bool IsRateable()
        {
            return this.ShopName == Shop.Google || this.ShopName == Shop.SlideMe;
        }

        public bool CanBuyFullVersion()
        {
            return this.ShopName == Shop.Google || this.ShopName == Shop.SlideMe;
        }
    }
}
