using UnityEngine;

[System.Serializable]
public class monsterGrowls : MonoBehaviour {

	public AudioClip[] monstersGrowls=null;
	public float lastTime=0.0f;
	public int lastGrowl=0;
	// Use this for initialization
	public virtual void Start () {
		// First growl comes after 1 to 5 s, later ones every 3 to 10 s.
		lastTime=Random.Range(1.0f, 5.0f);
		lastGrowl=-1;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		lastTime-=Time.deltaTime;
		if(lastTime<0.0f){
			lastTime=Random.Range(3.0f, 10.0f);
			// play a random
			var r=0;
			while(true){
				r=Random.Range(0, monstersGrowls.Length);
				// Picks again until the clip differs from the last one; with a single clip any
				// pick is allowed, and an empty list would fail on PlayOneShot.
				if(r!=lastGrowl || monstersGrowls.Length<2){
					// this way the monsters grows sound is different every time
					break;
				}
			}// while(end)
			this.audio.PlayOneShot(monstersGrowls[r]);
			lastGrowl=r;
		}// start (end)
	}// update (end)
    public virtual void Main (){
	}
}
