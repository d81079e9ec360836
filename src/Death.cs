/*
 * Runs the game-over screen. On start it shows an interstitial ad that is already cached, or else
 * asks the SDK to cache one. It hides the button while an ad is on screen and shows it again when
 * the ad is dismissed. Button presses load the intro or the first level. Ad callbacks are attached
 * in OnEnable and detached in OnDisable, so the static SDK events don't call into a disabled
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;

public class Death : MonoBehaviour 
{
	public Button button;
    public Text startText;
	
	private bool gameStarting;
	
	void Start ()
	{
		// Show an interstitial if one is cached, otherwise cache one
		if (Chartboost.hasInterstitial(CBLocation.Default))
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
		else
		{
			// With nothing cached, no ad appears on this visit; a later game over can show the one
			// cached now.
			Chartboost.cacheInterstitial(CBLocation.Default);
		}
	}
	
    public void StartIntro(){
		startText.text = "LOADING...";
		// The flag makes repeated presses start the load only once, though the label is set on
		// every press.
		if (!gameStarting){
			gameStarting = true;
	        Application.LoadLevel("Intro");
		}
    }

    public void StartLevel()
    {
		startText.text = "LOADING...";
		if (!gameStarting){
			gameStarting = true;
        	Application.LoadLevel("Level1");
		}
    }

	void OnEnable()
	{
		// Listen to all impression-related events
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial += didDismissInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didClickInterstitial += didClickInterstitial;
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial += shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
	}

	void OnDisable()
	{
		// Remove event handlers
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
		Chartboost.didDismissInterstitial -= didDismissInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didClickInterstitial -= didClickInterstitial;
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.shouldDisplayInterstitial -= shouldDisplayInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
	}
	
	void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
	{
		Debug.Log(string.Format("didFailToLoadInterstitial: {0} at location {1}", error, location));
	}

	void didDismissInterstitial(CBLocation location)
	{
		Debug.Log("didDismissInterstitial: " + location);
		// Restores the button that didDisplayInterstitial hid.
		button.gameObject.SetActive(true);
	}

	void didCloseInterstitial(CBLocation location)
	{
		Debug.Log("didCloseInterstitial: " + location);
	}

	void didClickInterstitial(CBLocation location)
	{
		Debug.Log("didClickInterstitial: " + location);
	}

	void didCacheInterstitial(CBLocation location)
	{
		Debug.Log("didCacheInterstitial: " + location);
	}

	bool shouldDisplayInterstitial(CBLocation location)
	{
		Debug.Log("shouldDisplayInterstitial: " + location);
		
		// return true if you want to allow the interstitial to be displayed
		return true;
	}

	void didDisplayInterstitial(CBLocation location)
	{
		Debug.Log("didDisplayInterstitial: " + location);
		
		// Hide the button while the interstitial is shown
		button.gameObject.SetActive(false);
	}
}
