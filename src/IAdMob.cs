/*
 * Contract for showing or hiding a banner, an interstitial and a rate popup.
 */
using UnityEngine;

public interface IAdMob 
{
	void ShowAdmobBanner();
	void HideAdmobBanner();
	
	void ShowAdmobInterstitial();
	
	void ShowRateUsPopup();
}
