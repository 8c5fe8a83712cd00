// Stand-in for the ad plug-in's agent (AdmobAdAgent): the ten static events that
// AdmobAdListener subscribes to, and one method per event with which the host or a test raises
// it, as the ad service would. No ad is ever requested or served here.
using System;

public static class AdmobAdAgent
{
    public static event Action OnReceiveAd;
    public static event Action<string> OnFailedToReceiveAd;
    public static event Action OnPresentScreen;
    public static event Action OnDismissScreen;
    public static event Action OnLeaveApplication;

    public static event Action OnReceiveAdInterstitial;
    public static event Action<string> OnFailedToReceiveAdInterstitial;
    public static event Action OnPresentScreenInterstitial;
    public static event Action OnDismissScreenInterstitial;
    public static event Action OnLeaveApplicationInterstitial;

    public static void RaiseReceiveAd() { Raise(OnReceiveAd); }
    public static void RaiseFailedToReceiveAd(string error) { if (OnFailedToReceiveAd != null) OnFailedToReceiveAd(error); }
    public static void RaisePresentScreen() { Raise(OnPresentScreen); }
    public static void RaiseDismissScreen() { Raise(OnDismissScreen); }
    public static void RaiseLeaveApplication() { Raise(OnLeaveApplication); }

    public static void RaiseReceiveAdInterstitial() { Raise(OnReceiveAdInterstitial); }
    public static void RaiseFailedToReceiveAdInterstitial(string error) { if (OnFailedToReceiveAdInterstitial != null) OnFailedToReceiveAdInterstitial(error); }
    public static void RaisePresentScreenInterstitial() { Raise(OnPresentScreenInterstitial); }
    public static void RaiseDismissScreenInterstitial() { Raise(OnDismissScreenInterstitial); }
    public static void RaiseLeaveApplicationInterstitial() { Raise(OnLeaveApplicationInterstitial); }

    static void Raise(Action handlers) { if (handlers != null) handlers(); }
}
