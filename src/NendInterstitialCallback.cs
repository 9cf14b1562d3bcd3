/*
 * Receives interstitial ad callbacks into public fields that NendManager polls every frame.
 * isLoaded becomes true on any finished load, including a failed one, so status must also be
 * checked.
 */
using UnityEngine;

public class NendInterstitialCallback : NendAdInterstitialCallback
{
	public bool isLoaded ;
	public  NendAdInterstitialStatusCode status ;
	public NendAdInterstitialClickType clicktype;
	
	public NendInterstitialCallback()
	{
		isLoaded = false;
	}
	
	public void OnFinishLoadInterstitialAd(NendAdInterstitialStatusCode statusCode)
	{
		isLoaded = true;
		status = statusCode;
	}
	
	public void OnClickInterstitialAd(NendAdInterstitialClickType clickType)
	{
		clicktype = clickType;
	}
	
	public void OnShowInterstitialAd(NendAdInterstitialShowResult showResult)
	{
	}
}
