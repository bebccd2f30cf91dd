/*
 * Native ad kinds, of which CustomTemplate is the only value.
 */
namespace GoogleMobileAds.Api
{

    public enum NativeAdType
    {
        CustomTemplate
    }
}
