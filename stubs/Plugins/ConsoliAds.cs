// Stand-in for ConsoliAds, the advertising SDK. It shows no advert: it records and logs each
// request so that a run can see what the game asked for.
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds
{
	public static ConsoliAds Instance { get; } = new ConsoliAds();

	/// <summary>The consent passed to initialize; null until it is called.</summary>
	public bool? UserConsent { get; private set; }
	/// <summary>The scene index of each interstitial requested, in order.</summary>
	public List<int> Interstitials { get; } = new List<int>();

	public void initialize(bool userConsent)
	{
		UserConsent = userConsent;
		Debug.Log("ConsoliAds initialized, consent " + userConsent);
	}

	public void ShowInterstitial(int sceneIndex)
	{
		Interstitials.Add(sceneIndex);
		Debug.Log("ConsoliAds interstitial " + sceneIndex);
	}

	/// <summary>Forgets what was recorded, for a fresh run.</summary>
	public void Clear()
	{
		UserConsent = null;
		Interstitials.Clear();
	}
}
