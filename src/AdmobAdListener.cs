/*
 * Logs banner and interstitial ad events raised by the static AdmobAdAgent events. The listener
 * survives level loads, hooks its ten handlers when enabled and unhooks the same ten when
 * disabled, so handlers run only while the component is enabled. Each handler only writes a log
 * line gated by _debug, which nothing in this class changes from true.
 */
using UnityEngine;

public class AdmobAdListener : MonoBehaviour {

    /// <summary>
    /// Set to false to silence every handler below; none of them has any other effect.
    /// </summary>
    private bool _debug = true;

    void Awake ()
	{
        // Keeps this listener, and with it its event subscriptions, alive when a new level loads.
        DontDestroyOnLoad(this);
    }

    void OnEnable ()
	{
        AdmobAdAgent.OnReceiveAd += OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen += OnPresentScreen;
        AdmobAdAgent.OnDismissScreen += OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;


        AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
    }

    /// <summary>
    /// The static events outlive this component, so every += in OnEnable needs a matching -= here,
    /// or the events would keep calling into a disabled or destroyed listener.
    /// </summary>
    void OnDisable ()
	{
        AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
        AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
        AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
        AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
        AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;


        AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
        AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
        AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
        AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
    }
	
#region Banner Event Listener

	void OnReceiveAd()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnReceiveAd() Fired.");
	}

    /// <summary>
    /// err is whatever text the agent passes; a null err concatenates as empty, so the log line
    /// still prints.
    /// </summary>
    void OnFailedToReceiveAd(string err)
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnFailedToReceiveAd() Fired. Err : " + err);
	}
	
		
    void OnPresentScreen()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnPresentScreen() Fired.");
	}

	
    void OnDismissScreen()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnDismissScreen() Fired.");		
	}

	
    void OnLeaveApplication()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnLeaveApplication() Fired.");				
	}

#endregion



#region Interstitial Event Listener
    void OnReceiveAdInterstitial()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnReceiveAdInterstitial() Fired.");
	}

    void OnFailedToReceiveAdInterstitial(string err)
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnFailedToReceiveAdInterstitial() Fired. Err : " + err);		
	}
	
		
    void OnPresentScreenInterstitial()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnPresentScreenInterstitial() Fired.");		
	}

	
    void OnDismissScreenInterstitial()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnDismissScreenInterstitial() Fired.");		
	}

	
    void OnLeaveApplicationInterstitial()
	{
		if(_debug)
			Debug.Log("AdmobAdListener - OnLeaveApplicationInterstitial() Fired.");		
	}

#endregion
	
}
