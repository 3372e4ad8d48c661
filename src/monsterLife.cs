using UnityEngine;

[System.Serializable]
public class monsterLife : MonoBehaviour {

	public monsterType type;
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
		// Alpha starts at 0 and rises by 1 per second until it reaches transparencyDurationMax.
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
			// The bite starts once, on the frame idRail reaches 8.
			if(idRail==8){ // 7.5 is the exact point when the monsterBite touches the kart
				bBiteTriggered=true;
				switch(type){
				case monsterType.Dragon:
				animation.Play("dragon_bite", PlayMode.StopAll);
					break;


				case monsterType.Ghost:
				animation.Play("ghost_attack_with_ball", PlayMode.StopAll);
					break;


				case monsterType.Mummy:
				animation.Play("mummy_bite", PlayMode.StopAll);
					break;


				case monsterType.Orc:
				animation.Play("orc_chomp", PlayMode.StopAll);
					break;


				case monsterType.Werewolf:
				animation.Play("wolf_bite", PlayMode.StopAll);
					break;


				case monsterType.Zombie:
				animation.Play("zombie_bite", PlayMode.StopAll);
					break;

				}// switch(end)
			}// if(end)
		}// bool(end)		






        // Setting bTransparent starts one fade-out from full alpha; bTransparentTriggered stops it
        // from restarting.
        if(bTransparent && !bTransparentTriggered){
            bTransparentTriggered=true;
            transparencyDuration=transparencyDurationMax;
						transparentDirection=-1.0f;

						// Setting this makes the block further down play the bite clip again as
						// the monster fades.
						bBiteTriggered=true;
            
        }
		

        
        if(transparentDirection!=0.0f){
            transparencyDuration+=transparentDirection*Time.deltaTime;
            if(transparencyDuration<=0.0f){ // Min level
							// A monster that fades away without touching the cart still gives a
							// quarter of its bonus, plus up to another quarter as difficulty
							// rises.
							if(!bFlyToThePlayer){
								// since the player did not have time to colid, he will have no boost
								player._TrouilloMeter(bonusTrouilleValue/4.0f + bonusTrouilleValue/4.0f*genRails.difficulty0_1);
							}
								

								Destroy(this.gameObject);
            }
			else if(transparencyDuration>transparencyDurationMax){ // Max level
                transparencyDuration=transparencyDurationMax;
                transparentDirection=0;
            }
            foreach(Renderer rr in allRenderers){
				// Alpha is the fraction of the fade done: 0.5 s into a 1 s fade gives alpha 0.5.
				var alpha=transparencyDuration/transparencyDurationMax;
                var c=rr.renderer.material.color;
				c.a=alpha;
                rr.renderer.material.color=c;
            }//foreach(rr)
			
			
			
			
			// starts hide but biting is over
			if(bBiteTriggered==true){
				bBiteTriggered=false;
				switch(type){
					case monsterType.Dragon:
					animation.Play("dragon_bite", PlayMode.StopAll);
					break;
					
					
					case monsterType.Ghost:
					animation.Play("ghost_attack_with_ball", PlayMode.StopAll);
					break;
					
					
					case monsterType.Mummy:
					animation.Play("mummy_bite", PlayMode.StopAll);
					break;
					
					
					case monsterType.Orc:
					animation.Play("orc_chomp", PlayMode.StopAll);
					break;
					
					
					case monsterType.Werewolf:
					animation.Play("wolf_bite", PlayMode.StopAll);
					break;
					
					
					case monsterType.Zombie:
					animation.Play("zombie_bite", PlayMode.StopAll);
					break;
					
				}// switch(end)
			}// if(end)

			
			// ALWAYS calculate personnal rotation on 3D space when transparent (useless if hidden inside rock...)
			var rotGoal=Quaternion.LookRotation(genRails.SaveKartAsStaticForMonstersLookAt.transform.position-this.transform.position);			


				// Turns toward the cart by a fraction of deltaTime each frame rather than snapping
				// to it.
				this.transform.rotation=Quaternion.Slerp(transform.rotation, rotGoal, 1.0f*Time.deltaTime); //added some smoothness		
		}
		else{// alpha==0
			// visible by default
			transform.localPosition=Vector3.zero;

			transform.localRotation=Quaternion.Euler(0.0f, 90.0f, 0.0f); // front
			
		}// alpha==0(end)


	}// update (end)









	// one box in the world (and when parented to player: the monster is stil under the road)
	// the other box: this monster's prefab, has its own collider (parented to the grid ... grid?)
	public virtual void OnTriggerEnter (Collider other){
		if(other.gameObject.tag=="Player"){
			if(player._statusPlayer!=STATUSPLAYER.DEAD){
				bFlyToThePlayer=true;
				// A hit takes half the bonus plus the whole bonus scaled by difficulty, and only
				// while the player is not dead.
				player._TrouilloMeter(-bonusTrouilleValue/2.0f-bonusTrouilleValue*genRails.difficulty0_1);

				player._bParticleSysHit=true;
				
				Destroy(this.gameObject);
			}
		} // tag== Player
			
	}// oncollision(end)

    public virtual void Main (){
	}
}
