using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainMenu : MonoBehaviour {

	public GameObject BannerPlay=null;
	public GameObject BannerHint=null;
	public GameObject BannerAchievements=null;
	public GameObject BannerLeaderboards=null;
	public GameObject BannerPleaseWaitLoading=null;

	public GameObject myPrefabNewAdmob=null;

// test scaling orientation
public float virtualWidth=1920.0f;
public float virtualHeight=1080.0f;


// this is one big matrix that can apply to anything and applies to all children.
// import prefabs nested referenced in scenes, not pasted! if you paste you loose stuff!
public Matrix4x4 matrix;
public GUIStyle buttonStylePlay=null;




	// Use this for initialization
	public virtual void Start () {
		myPrefabNewAdmob=GameObject.Find("myPrefabNewAdmob");
	

// Scales GUI drawn in a 1920x1080 layout to the real screen size.
matrix = Matrix4x4.TRS(Vector3.zero, 
		               Quaternion.identity,
		               new Vector3(Screen.width  / virtualWidth,  Screen.height  / virtualHeight,  1.0f)); 


BannerPlay.SetActive(true);
BannerHint.SetActive(false);
BannerAchievements.SetActive(true);
BannerLeaderboards.SetActive(true);
BannerPleaseWaitLoading.SetActive(false);

}


	public virtual IEnumerator WaitAndLoad (){
			// REM load interstitial if not already pre-loaded
			myPrefabNewAdmob.SendMessage("ShowInterstitial");	
		
			// The one-second wait gives the interstitial and the loading banner time to show
			// before the level loads.
			yield return new WaitForSeconds(1);
			
			Application.LoadLevel("HauntedMineAdventure.1.0");
}


	public virtual void OnResume(){
		// Asks for a new interstitial when the app returns to the foreground.
		myPrefabNewAdmob.SendMessage("refetchInterstitial");	
	}




	// Update is called once per frame
	public virtual void Update () {
		// my addition for white keyboard turning app OFF
		if (Input.GetKey(KeyCode.Escape)){
			Application.Quit();
		}

	
RaycastHit VarRaycastHit=new RaycastHit();
Ray VarRay=new Ray();
		if(Input.GetMouseButtonUp(0)){
			VarRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			// Only colliders within 100 units of the camera can be clicked.
			if (Physics.Raycast(VarRay,out VarRaycastHit, 100f)){		
				// Play hides the menu, shows the hint and loading banners, then starts the load;
				// more clicks during the wait would start it again.
				if(VarRaycastHit.collider.gameObject.tag=="Play"){
					BannerPlay.SetActive(false);
					BannerHint.SetActive(true);
					BannerAchievements.SetActive(false);
					BannerLeaderboards.SetActive(false);
					BannerPleaseWaitLoading.SetActive(true);
					this.audio.Play();
					StartCoroutine(WaitAndLoad());
				}// if play end
			}// raycast hit (end)
		}// input (end)
	}// update (end)




    public virtual void Main (){
	}
}
