/*
 * Ad integration contract. Init, then interstitials, ad videos and reward videos each have a Fetch
 * and Show pair, and the banner can be shown or hidden.
 */
namespace ElroRia.Moonshots.Shared
{
    public interface IAdsInterface
    {
        void Init();

        void FetchInterstitial();
        void ShowInterstitial();

        void FetchAdVideo();
        void ShowAdVideo();

        void FetchRewardVideo();
        void ShowRewardVideo();

        void ShowBanner();
        void HideBanner();
    }
}
