using UnityEngine;

[System.Serializable]
public class monsterLifeTuto : MonoBehaviour {

	public monsterTypeTuto type;
	public int idRail=0;

	public bool bTransparent=false;

	public bool bTransparentTriggered=false;
	public bool bBiteTriggered=false;

	float transparencyDuration=0; // 0:transparent, if true 

	public float transparentDirection=0;
	float transparencyDurationMax=1;

	public Transform CameramaintransformInFrontOfCamera=null;



	public Renderer[] allRenderers=null;

	public bool bFlyToThePlayer=false;

	// test
	public float bonusTrouilleValue=0.0f;


	// Use this for initialization
	public virtual void Start () {
		bFlyToThePlayer=false;

		bTransparent=false;
		bTransparentTriggered=false;
		bBiteTriggered=false;


		allRenderers=gameObject.GetComponentsInChildren<Renderer>();


		// invisibilize
		transparentDirection=1.0f;
		transparencyDuration=0;
		foreach(Renderer rr in allRenderers){
			var c=rr.renderer.material.color;
			c.a=0.0f;
			rr.renderer.material.color=c;
		}// r(foreach)


		CameramaintransformInFrontOfCamera=Camera.main.transform.Find("InFrontOfCamera");
	}


	// Update is called once per frame
	public virtual void Update () {

		if(!bBiteTriggered==true){
			if(idRail==8){ // 7.5 is the exact point when the monsterBiteTuto touches the kart
				bBiteTriggered=true;
				switch(type){
				case monsterTypeTuto.Dragon:
				animation.Play("dragon_bite", PlayMode.StopAll);
					break;


				case monsterTypeTuto.Ghost:
				animation.Play("ghost_attack_with_ball", PlayMode.StopAll);
					break;


				case monsterTypeTuto.Mummy:
				animation.Play("mummy_bite", PlayMode.StopAll);
					break;


				case monsterTypeTuto.Orc:
				animation.Play("orc_chomp", PlayMode.StopAll);
					break;


				case monsterTypeTuto.Werewolf:
				animation.Play("wolf_bite", PlayMode.StopAll);
					break;


				case monsterTypeTuto.Zombie:
				animation.Play("zombie_bite", PlayMode.StopAll);
					break;

				}// switch(end)
			}// if(end)
		}// bool(end)		






        if(bTransparent && !bTransparentTriggered){
            bTransparentTriggered=true;
            transparencyDuration=transparencyDurationMax;
						transparentDirection=-1.0f;

						bBiteTriggered=true;
            
        }
		

        
        if(transparentDirection!=0.0f){
            transparencyDuration+=transparentDirection*Time.deltaTime;
            if(transparencyDuration<=0.0f){ // Min level
							if(!bFlyToThePlayer){
								// since the player did not have time to colid, he will have no boost
								playerTuto._TrouilloMeter(bonusTrouilleValue/4.0f + bonusTrouilleValue/4.0f*genRailsTuto.difficulty0_1);
							}
								

								Destroy(this.gameObject);
            }
			else if(transparencyDuration>transparencyDurationMax){ // Max level
                transparencyDuration=transparencyDurationMax;
                transparentDirection=0;
            }
            foreach(Renderer rr in allRenderers){
				var alpha=transparencyDuration/transparencyDurationMax;
                var c=rr.renderer.material.color;
				c.a=alpha;
                rr.renderer.material.color=c;
            }//foreach(rr)

			
			// ALWAYS calculate personnal rotation on 3D space when transparent (useless if hidden inside rock...)
			var rotGoal=Quaternion.LookRotation(genRailsTuto.SaveKartAsStaticForMonstersLookAt.transform.position-this.transform.position);			


				this.transform.rotation=Quaternion.Slerp(transform.rotation, rotGoal, 1.0f*Time.deltaTime); //added some smoothness		
		}
		else{// alpha==0
			// visible by default
			transform.localPosition=Vector3.zero;

			transform.localRotation=Quaternion.Euler(0.0f, 90.0f, 0.0f); // front
			
		}// alpha==0(end)


	}// update (end)









	// one box in the world (and when parented to player: the monsterBiteTuto is stil under the road)
	// the other box: this monsterBiteTuto's prefab, has its own collider (parented to the grid ... grid?)
	public virtual void OnTriggerEnter (Collider other){
		if(other.gameObject.tag=="Player"){
			if(playerTuto._statusPlayer!=STATUSPLAYERTUTO.DEAD){
				// Flagging the hit cancels the consolation bonus once the fade ends.
				bFlyToThePlayer=true;

				playerTuto._bParticleSysHit=true;
			}
		} // tag== Player
			
	}// oncollision(end)

    public virtual void Main (){
	}
}
