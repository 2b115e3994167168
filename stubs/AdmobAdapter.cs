// Stand-in for the ad network, which is not rebuilt here: an IAdMob adapter that prints what it is asked
// to show or hide.
using System;

public class AdmobAdapter : IAdMob
{
	public void ShowAdmobBanner () { Console.WriteLine ("Ad: banner shown"); }
	public void HideAdmobBanner () { Console.WriteLine ("Ad: banner hidden"); }
	public void ShowAdmobInterstitial () { Console.WriteLine ("Ad: interstitial shown"); }
	public void ShowRateUsPopup () { Console.WriteLine ("Ad: rate-us prompt shown"); }
}
