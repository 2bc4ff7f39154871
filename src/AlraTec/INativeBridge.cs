/*
 * Declares the calls a platform bridge must provide. These cover a debug flag and user info, and
 * scene and application lifecycle notices. They also cover ad listeners tied to a game object
 * name, interstitial and rewarded-video checks and display, ad disabling and cross handling,
 * banner size, and automatic in-app purchase, restore and display.
 */
namespace AlraTec
{
    internal interface INativeBridge
    {
        bool DebugMode { get; set;}

        void SetUserInfo(string userInfo);

        void NewSceneEvent();

        void PauseSceneEvent();

        void ResumeSceneEvent();

        void ApplicationInactiveEvent();

        void OrientationChangeEvent();

        /// <summary>
        /// Listeners are named by game object name plus banner type, so RemoveAdListener takes the
        /// same pair.
        /// </summary>
        void AddAdListener(string gameObjectName, string bannerType);

        void RemoveAdListener(string gameObjectName, string bannerType);

		void EnableCross(string gameObjectName);

		void CrossClickedHandler();

		bool IsAdDisabled();

		void DisableAd(string gameObjectName);

		void AdDisabledMessageHandler(string message);

        bool SetInterstitialListener(string gameObjectName);

        void RemoveInterstitialListener();

        bool IsInterstitialLoaded();

        bool IsVideoLoaded();

        void ShowInterstitial();

        void ShowMandatoryInterstitial();

        void ShowInterstitialOnExit();

        void ShowRewardedVideo();

        bool IsRewardedVideoReady();
 
        int GetBannerWidth();
 
        int GetBannerHeight();

        void ShowAutoInApp();
 
        void BuyAutoInApp();

        void RestoreAutoInApp();
    }
}
