/*
 * Gender values Unknown, Male and Female, with Unknown as the default zero.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
