/*
 * Wraps an ad adapter behind a scene singleton. Awake stores the instance and creates the adapter,
 * and the public methods forward banner, interstitial and rate-prompt requests to it. A flag stops
 * repeated banner requests from reaching the adapter twice. SendMail opens a mailto link built
 * from percent-encoded text.
 */
using UnityEngine;

public class AdmobManager : MonoBehaviour {

	bool isBannerShown;
	private IAdMob _admobAdapter;
    private static AdmobManager admobManager;


    public static AdmobManager GetInstance()
    {
        return admobManager;
    }


    void Awake()
    {
        admobManager = this;
        _admobAdapter = new AdmobAdapter();
    }


	public void ShowBanner()
    {
        // Repeated calls stop here until HideBanner clears the flag.
        if (isBannerShown)
        {

            return;
        }

		isBannerShown = true;
		_admobAdapter.ShowAdmobBanner();
	}
	
	public void HideBanner()
    {

		isBannerShown = false;
		_admobAdapter.HideAdmobBanner();

    }

    public void ShowInterstitial()
    {
        _admobAdapter.ShowAdmobInterstitial();
    }

    public void ShowRateUs()
    {
        _admobAdapter.ShowRateUsPopup();
    }

    public void OnRateUsTrue(string status)
    {
        SetRateGameIndex();
    }

    public void SendMail(string status)
    {
	    string gmailTo   = string.Empty;		
	    string UserID = string.Empty; 
	
	    string gmailSubject  = "Support%20Request%20:%20" + UserID;
	    string gmailBody = "Please%20do%20not%20delete%20the%20below%20information" +  "%0A" + "User%20ID%20:%20%20"+ UserID;
	
        Debug.Log(gmailBody);
	    Application.OpenURL("mailto:"+gmailTo+"?subject="+gmailSubject+"&body="+gmailBody);
    }

    public void SetRateGameIndex(string status = "")
    {
       
    }

}
