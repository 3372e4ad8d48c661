// Stand-in for the ad service's component on the object "myPrefabNewAdmob": it logs each request and
// shows nothing.
using UnityEngine;

[System.Serializable]
public class adInterstitial : MonoBehaviour {

	public virtual void ShowInterstitial () {
		print("ad stand-in: ShowInterstitial asked (nothing shown)");
	}

	public virtual void refetchInterstitial () {
		print("ad stand-in: refetchInterstitial asked");
	}
}
