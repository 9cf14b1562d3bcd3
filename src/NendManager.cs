/*
 * Unity component that creates the banner and icon ad objects from prefabs and drives the
 * interstitial ad through a state machine held in m_interstate. InterstirialLoad installs a fresh
 * NendInterstitialCallback and moves to state 1. Update polls that callback and moves to state 2
 * after a successful load, which makes IsInterstitialLoaded true. InterstitialShow moves to state
 * 3, where a CLOSE or DOWNLOAD click sets m_interstitialClose and returns to 0. BannerEnable and
 * IconEnable gate BannerShow and IconShow at any time, but affect creation only if called before
 * Start.
 */
using UnityEngine;

public class NendManager : MonoBehaviour
{

				public GameObject BannerPrefab;				
				public GameObject IconPrefab;				
				public GameObject InterstitialPrefab;				

				private int m_interstate;
				private NendInterstitialCallback m_InterCall;
				private NendAdBanner m_NendBanner;			
				private NendAdIcon m_NendIcon;
				private bool m_inserstitialshow;
				private bool m_interstitialClose;
				private bool m_interstitialClick;
		
				private bool m_bannershow;
				private bool m_iconshow;

				private void Awake()
				{
								// Both default to on in Awake, so an enable call made before Start
								// can still stop Start from instantiating that prefab.
								m_bannershow = true;
								m_iconshow = true;
				}
	
				private void Start ()
				{					
								UnityEngine.Debug.Log("interstitial");
								m_interstate = 0;
								m_inserstitialshow = false;
								m_NendBanner = null;
								m_NendIcon = null;
								if (BannerPrefab != null && m_bannershow) {
												GameObject banner = Instantiate (BannerPrefab, Vector3.zero, Quaternion.identity) as GameObject;
												banner.transform.parent = transform;
												m_NendBanner = banner.GetComponent<NendAdBanner> ();
								}
								if (IconPrefab != null && m_iconshow) {
												GameObject icon = Instantiate (IconPrefab, Vector3.zero, Quaternion.identity) as GameObject;
												icon.transform.parent = transform;
												m_NendIcon = icon.GetComponent<NendAdIcon> ();
								}				
	
				}

				private void Update ()
				{
								InterstitialUpdate ();
				}

				public void BannerEnable (bool flg)
				{
								m_bannershow = flg;
				}

				public void IconEnable (bool flg)
				{
								m_iconshow = flg;
				}
				
				public void  BannerShow ()
				{
								if (m_NendBanner != null && m_bannershow) {
												m_NendBanner.Show ();
								}
				}

				public void  BannerHide ()
				{
								if (m_NendBanner != null) {
												m_NendBanner.Hide ();
								}
				}

				public void BannerResume ()
				{
								if (m_NendBanner != null) {
												m_NendBanner.Resume ();
								}
				}

				public void BannerPause ()
				{
								if (m_NendBanner != null) {
												m_NendBanner.Pause ();
								}
				}

				public void IconShow ()
				{
								if (m_NendIcon != null && m_iconshow) {
												m_NendIcon.Show ();
								}
				}
				
				public void  IconHide ()
				{
								if (m_NendIcon != null) {
												m_NendIcon.Hide ();
								}
				}

				public void  IconResume ()
				{
								if (m_NendIcon != null) {
												m_NendIcon.Resume ();
								}
				}
				
				public void  IconPause ()
				{
								if (m_NendIcon != null) {
												m_NendIcon.Pause ();
								}
				}
				
				public void InterstirialLoad ()
				{
								m_inserstitialshow = false;
								m_InterCall = new NendInterstitialCallback ();
								if (NendAdInterstitial.Instance != null) {
												NendAdInterstitial.Instance.Callback = m_InterCall;
												NendAdInterstitial.Instance.Load ("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
												// State 1 is set only when the interstitial
												// singleton exists; otherwise the new callback is
												// not attached and the state is unchanged.
												m_interstate = 1;
								}				

				}

				public bool IsInterstitialLoaded ()
				{						
								// m_InterCall is null until InterstirialLoad has run, so this must
								// be called after it.
								if (m_InterCall.isLoaded == false) {
												return false;
								}
								// m_inserstitialshow becomes true only in InterstitialUpdate, and
								// only for a SUCCESS status.
								return m_inserstitialshow;
				}

				public bool IsInterstitialClosed ()
				{
								// Stays true after a close until the next InterstitialShow.
								return m_interstitialClose;
				}

				public void InterstitialShow ()
				{
								
								m_interstitialClick = false;
								m_interstitialClose = false;
								NendAdInterstitial.Instance.Show ();
								// State 3 makes InterstitialUpdate wait for a CLOSE or DOWNLOAD
								// click.
								m_interstate = 3;
				}

				public void InterstitialDismiss ()
				{
								NendAdInterstitial.Instance.Dismiss ();
								// Returning to 0 stops the click polling, and m_interstitialClose
								// is not set on this path.
								m_interstate = 0;
				}

				private void InterstitialUpdate ()
				{
								// States 0 and 2 need no polling; this method only moves the state
								// from 1 to 2 and from 3 to 0.
								switch (m_interstate) {
								case 1:								
												if (m_InterCall.isLoaded && (m_InterCall.status == NendAdInterstitialStatusCode.SUCCESS)) {
																m_inserstitialshow = true;							
																m_interstate++;
												}
												break;
								case 3:								
												// A DOWNLOAD click also counts as closing, and
												// additionally sets m_interstitialClick.
												if ((m_InterCall.clicktype == NendAdInterstitialClickType.CLOSE)
																|| (m_InterCall.clicktype == NendAdInterstitialClickType.DOWNLOAD)) {
															
																if (m_InterCall.clicktype == NendAdInterstitialClickType.DOWNLOAD) {
																				m_interstitialClick = true;
																}
																m_interstitialClose = true;
																m_interstate = 0;
												}
												break;
								}

				}

}
