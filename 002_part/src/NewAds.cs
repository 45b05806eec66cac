/*
 * Initializes the Appodeal ad SDK and, once ShowAd arms the Ready flag, shows one ad on the next
 * physics step where an ad is loaded, preferring type 2 over type 1.
 */
using System;
using UnityEngine;

[Serializable]
public class NewAds : MonoBehaviour
{
	public string appKey;

	public bool Ready;

	public virtual void Start()
	{
		AppodealAds.Unity.Api.Appodeal.initialize(appKey);
		// ShowAd runs at start only when more than 15 seconds have passed since the game began.
		if (!(Time.time <= 15f))
		{
			ShowAd();
		}
	}

	public virtual void ShowAd()
	{
		AppodealAds.Unity.Api.Appodeal.initialize(appKey);
		Ready = true;
	}

	public virtual void OnGUI()
	{
	}

	public virtual void FixedUpdate()
	{
		if (AppodealAds.Unity.Api.Appodeal.isLoaded(2))
		{
			if (Ready)
			{
				AppodealAds.Unity.Api.Appodeal.show(2);
				Ready = false;
			}
		}
		else if (AppodealAds.Unity.Api.Appodeal.isLoaded(1) && Ready)
		{
			AppodealAds.Unity.Api.Appodeal.show(1);
			Ready = false;
		}
	}
}
