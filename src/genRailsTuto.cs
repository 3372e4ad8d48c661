using UnityEngine;

[System.Serializable]
public class genRailsTuto : MonoBehaviour {

	public static float[]   _listDistAllBanners=null ;
	public bool[]  listBDistAllBanners=null;
	public bool[]  listBBisDistAllBanners=null;
	public static string[] _listLabelAllBanners=null;
	public static string[] _listLongLabelAllBanners=null;
	public int nbBannersCalculated=0;


	public GameObject Kart=null;
	public static GameObject SaveKartAsStaticForMonstersLookAt=null;
	public int id=0;
	public int idStart=0;
	public GameObject KartBehind=null;
	public GameObject camForElevationMonsters=null;
	public int idBehind=0;

	public GameObject[] listRailsPrefabs=null;
	public GameObject[] listMonstersPrefabs=null;

	public int nbRails=0;
	public GameObject[] listRailsGenerated;
	public GameObject[] listMonstersGenerated;

	public Transform parentEndRail=null;

	public int cptLastTimeWorked;

	public bool bBossTime=false;
	public bool bBossAlreadyGenerated=false;
	public int idBossToGenerate=0;
	public GameObject[] listBossPrefabs=null;
	public GameObject[] listBossToGenerate=null;
	public float[] listBossDistToGenerate=null;
	public static float[] _listBossDistToGenerate=null;
	public int[] listBossNbRailsDuration=null;


	public GameObject BannerPrefab=null;
	// "static" to be available in the player script
	public static float difficulty0_1=0;
	public static float difficulty1_0=0;

	public static float appearDist=0;
	public static float survivalDist=0;
	float survivalTime=0;

	public static float survivalDistMax=0;


	public float affiche=0;
	public float oldElapsed=0;
	public float showDiff=0;
	public bool bReset=false;

	public double speedMax=0.0;


	public virtual void UpdateDifficulty(){
	}


    

	// Use this for initialization
	public virtual void Start () {
		appearDist=0;
		survivalDist=0;
		survivalTime=0;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		listRailsGenerated=new GameObject[nbRails];
		listMonstersGenerated=new GameObject[nbRails];

		// Lays all nbRails pieces from the first prefab, so idStart must be at least 1 and less than
		// nbRails-1, or the id+1 and idBehind lookups below run off the array.
		for(int ff=0; ff!=nbRails; ff++){
			var r=Random.Range(0, listRailsPrefabs.Length);
						
			// a little bizarre when you analyse it closely
			// anyway, it works
			if(ff==0){
				listRailsGenerated[0]=(GameObject)Instantiate(listRailsPrefabs[0], Vector3.zero,  Quaternion.identity);
				// Starts at -2 and adds the span between each pair of piece origins, giving the
				// track length up to the start piece.
				appearDist=-2;
			}
			else{
				listRailsGenerated[ff]=(GameObject)Instantiate(listRailsPrefabs[0], parentEndRail.transform.position,  parentEndRail.transform.rotation);
				listRailsGenerated[ff].transform.parent=parentEndRail;

				appearDist+=(listRailsGenerated[ff].transform.position-listRailsGenerated[ff-1].transform.position).magnitude;
			}
			
			// Each new piece is parented to this "End", so moving or freeing an earlier piece
			// drags the rest of the chain with it.
			parentEndRail=listRailsGenerated[ff].transform.Find("End");	

			listMonstersGenerated[ff]=null;
		}
		
		id=idStart;

		parentEndRail1=listRailsGenerated[id].transform.Find("End");	
		parentEndRail2=listRailsGenerated[id+1].transform.Find("End");	
		distE1E2=(parentEndRail2.position-parentEndRail1.position).magnitude;
		parentCt1Rail2=listRailsGenerated[id+1].transform.Find("Ct1");
		parentCt2Rail2=listRailsGenerated[id+1].transform.Find("Ct2");
		// elapsed counts down from elapsedRef to 0 across one span; t = 1 - elapsed/elapsedRef
		// runs 0 to 1.
		elapsed=elapsedRef;



		// The second cart follows one piece behind, so idStart of 1 or less would give a negative
		// index here.
		idBehind=idStart-1;
		parentEndRail1Behind=listRailsGenerated[idBehind].transform.Find("End");	
		parentEndRail2Behind=listRailsGenerated[idBehind+1].transform.Find("End");	
		distE1E2Behind=(parentEndRail2Behind.position-parentEndRail1Behind.position).magnitude;
		parentCt1Rail2Behind=listRailsGenerated[idBehind+1].transform.Find("Ct1");
		parentCt2Rail2Behind=listRailsGenerated[idBehind+1].transform.Find("Ct2");

		// during level transition: there is no coaster behind yet
		elapsedBehind=elapsedRef;

		// for kissing the ground to the faster
		SaveKartAsStaticForMonstersLookAt=Kart;


		bBossTime=false;
		bBossAlreadyGenerated=false;
		idBossToGenerate=0;

		nbBannersCalculated=0;
		// All banner arrays begin empty with length 0; anything reading them must handle zero
		// entries.
		_listDistAllBanners=new float[nbBannersCalculated];
		listBDistAllBanners=new bool[nbBannersCalculated];
		listBBisDistAllBanners=new bool[nbBannersCalculated];
		_listLabelAllBanners=new string[nbBannersCalculated];
		_listLongLabelAllBanners=new string[nbBannersCalculated];
	}

    public double elapsedRefRef=0.0; // must be equal to startElapsedRef.cs::GameObject-startingPoint
    public double elapsedRef=0.0;
    public double elapsed=0.0;
	
	
		public Transform parentEndRail1=null;
		public Transform parentEndRail2=null;
		
		public Transform parentCt1Rail2=null;
		public Transform parentCt2Rail2=null;

		public double distE1E2=0.0;

	
		public double elapsedBehind=0.0;
		public Transform parentEndRail1Behind=null;
		public Transform parentEndRail2Behind=null;
		
		public Transform parentCt1Rail2Behind=null;
	    public Transform parentCt2Rail2Behind=null;
		
		public double distE1E2Behind=0.0;
	
		public int cpttempo=0;
	

	public int cptnomoreRight=0;
	public int cptnomoreLeft=0;
	public int cptnomoreUp=0;
	public int cptnomoreDown=0;

	public Vector4 oldrot;

	public float calc=0.0f;
	
	// Update is called once per frame
	public virtual void Update () {

		/////////////////
		oldElapsed=(float)elapsed;
		// Dividing by the span length keeps ground speed steady: with elapsedRef 1 and a 4-unit
		// span, a 0.5 s frame takes off 0.125, so the span lasts 4 s.
		elapsed-=(Time.deltaTime)/distE1E2;
		// The negated test also catches NaN, which a zero-length span would produce.
		if (!(elapsed>=0.0f)) {
			(listRailsGenerated[0].GetComponent(typeof(rail)) as rail).bFadeOut=true;
			cptnomoreRight=0;
			cptnomoreLeft=0;
			cptnomoreUp=0;
			cptnomoreDown=0;
			// delete first rail and create/instantiate the next one
			// this is like shifting a 1D array to the right and adding something on the end (+throw first item)
			// but I can't just move the items since continuity is defined by the "root" on rail prefabs...
			int f;
			for (f = 1; f != nbRails; f+=1){
				listRailsGenerated[f-1]=listRailsGenerated[f];
				if (f == 1) {
					// The old front piece is unparented before the shift so the next piece stays
					// in place once the front one fades out.
					listRailsGenerated[0].transform.parent=null;
				}
			}// f(for)
			// elapsed trick : for 1º corde -> not 0
			elapsed+=elapsedRef;
			oldElapsed=(float)(oldElapsed+elapsedRef);
			parentEndRail=listRailsGenerated[nbRails-2].transform.Find("End");
			var r=Random.Range(0, listRailsPrefabs.Length);
			// The new piece goes on the end of the second-to-last piece, whose "End" is free after
			// the shift.
			listRailsGenerated[nbRails-1]=(GameObject)Instantiate(listRailsPrefabs[r], parentEndRail.transform.position,  parentEndRail.transform.rotation);
			listRailsGenerated[nbRails-1].transform.parent=parentEndRail;
			// 1
			parentEndRail1=listRailsGenerated[id].transform.Find("End");	
			parentEndRail2=listRailsGenerated[id+1].transform.Find("End");	
			distE1E2=(parentEndRail2.position-parentEndRail1.position).magnitude;
			parentCt1Rail2=listRailsGenerated[id+1].transform.Find("Ct1");
			parentCt2Rail2=listRailsGenerated[id+1].transform.Find("Ct2");

			// 2
			if (idBehind>0) { // NOTE : If racing against the ghost, we skip the first rail : the one behind with idBehind==0 has appeared stuck above the ground
				// The behind cart's index drops by one per shift so it stays on the same piece;
				// once at 0 it can no longer follow.
				idBehind-=1;
			} else {
				print ("oops idBehind deja a zero...");
			}
			parentEndRail1Behind=listRailsGenerated[idBehind].transform.Find("End");	
			parentEndRail2Behind=listRailsGenerated[idBehind+1].transform.Find("End");	
			parentCt1Rail2Behind=listRailsGenerated[idBehind+1].transform.Find("Ct1");
			parentCt2Rail2Behind=listRailsGenerated[idBehind+1].transform.Find("Ct2");


		}// if f(end)	

					




		
		UpdateDifficulty();







		
		// Cubic Bezier from this piece's End through the next piece's Ct1 and Ct2 to its End.
		Kart.transform.position=Bezier3(parentEndRail1.position, parentCt1Rail2.position, parentCt2Rail2.position, parentEndRail2.position, (float)(1.0f - elapsed/elapsedRef));




            
            Vector4 ainit=new Vector4(0,0,0,0);
		    ainit.x=parentEndRail1.rotation.x;
		    ainit.y=parentEndRail1.rotation.y ;
		    ainit.z=parentEndRail1.rotation.z;
		    ainit.w=parentEndRail1.rotation.w;


            Vector4 aimin=new Vector4(0,0,0,0);
		    aimin.x=parentCt1Rail2.rotation.x;
		    aimin.y=parentCt1Rail2.rotation.y ;
		    aimin.z=parentCt1Rail2.rotation.z;
		    aimin.w=parentCt1Rail2.rotation.w;


            Vector4 aplus=new Vector4(0,0,0,0);
		    aplus.x=parentCt2Rail2.rotation.x; 
		    aplus.y=parentCt2Rail2.rotation.y;
		    aplus.z=parentCt2Rail2.rotation.z;
		    aplus.w=parentCt2Rail2.rotation.w;


            Vector4 afinal=new Vector4(0,0,0,0);
		    afinal.x=parentEndRail2.rotation.x;
		    afinal.y=parentEndRail2.rotation.y ;
		    afinal.z=parentEndRail2.rotation.z;
		    afinal.w=parentEndRail2.rotation.w ;

		    
            

		        // Blends the four rotations as raw 4-vectors, then writes them into the rotation at once.
            Vector4 p=Bezier4(ainit, aimin, aplus, afinal, (float)(1.0f - elapsed/elapsedRef));
		        

		    
		Quaternion rot=Kart.transform.rotation;
		rot.x=p.x;
		rot.y=p.y ;
		rot.z=p.z;
		rot.w=p.w ;
		Kart.transform.rotation=rot;
		
		    
		    



	}// update (end)



	/// <summary>
	/// Horner form of the cubic Bezier; t=0 gives s and t=1 gives e.
	/// </summary>
	public virtual Vector4 Bezier4(Vector4 s, Vector4 st, Vector4 et, Vector4 e, float t){
		return (((-s+(3*(st-et))+e)*t + (3*(s+et)-6*st))*t+3*(st-s))*t + s;
	}
	public virtual Vector3 Bezier3(Vector3 s, Vector3 st, Vector3 et, Vector3 e, float t){
		return (((-s+(3*(st-et))+e)*t + (3*(s+et)-6*st))*t+3*(st-s))*t + s;
	}





    public virtual void Main (){
	}
}
