/*
 * Builds an endless track out of rail prefabs and drives two karts along it. A fixed window of
 * nbRails rail objects is kept, and each rail is spawned at the End child of the rail before it
 * and parented to it. The kart always follows the cubic Bezier curve from rail id's End to rail
 * id+1's End, shaped by rail id+1's Ct1 and Ct2. When a segment's countdown runs out, Update
 * shifts the window left by one, appends a rail, lowers every monster's and boss's idRail to
 * match, and may spawn a monster, a boss or a distance banner. UpdateDifficulty then turns
 * survival time into speed, difficulty and audio pitch, which the static fields expose.
 */
using UnityEngine;

[System.Serializable]
public class genRails : MonoBehaviour {
    /// <summary>
    /// Milestone distances, which Start fills with 13 entries. Each index lines up with the two
    /// flag arrays and the two label arrays.
    /// </summary>
    public static float[] _listDistAllBanners;
    /// <summary>
    /// Set once appearDist passes that milestone, which places a banner near the far end of the
    /// track.
    /// </summary>
    public bool[] listBDistAllBanners;
    /// <summary>
    /// Set once survivalDist passes that milestone, which raises the player's particle flag.
    /// </summary>
    public bool[] listBBisDistAllBanners;
    public static string[] _listLabelAllBanners;
    public static string[] _listLongLabelAllBanners;
    public int nbBannersCalculated;
    public GameObject Kart;
    public static GameObject SaveKartAsStaticForMonstersLookAt;
    public int id;
    public int idStart;
    /// <summary>
    /// Second kart that runs on its own segment index, idBehind, which is never moved past id.
    /// </summary>
    public GameObject KartBehind;
    public GameObject camForElevationMonsters;
    public int idBehind;
    public GameObject[] listRailsPrefabs;
    public GameObject[] listMonstersPrefabs;
    /// <summary>
    /// Size of the rail window. Start needs it larger than idStart+1.
    /// </summary>
    public int nbRails;
    public GameObject[] listRailsGenerated;
    public GameObject[] listMonstersGenerated;
    public Transform parentEndRail;
    /// <summary>
    /// Cooldown for mayBeSpawnNewMonster. It drops by one per call after a spawn roll succeeds.
    /// </summary>
    public int cptLastTimeWorked;
    public bool bBossTime;
    public bool bBossAlreadyGenerated;

    public int idBossToGenerate;
    public GameObject[] listBossPrefabs;
    public GameObject[] listBossToGenerate;
    /// <summary>
    /// appearDist threshold for each boss, indexed like listBossToGenerate and listBossPrefabs.
    /// Update reads it up to listBossToGenerate.Length-1.
    /// </summary>
    public float[]    listBossDistToGenerate;
    public static float[] _listBossDistToGenerate;
    /// <summary>
    /// Rails left for each boss. One is used up on each segment change while that boss is active.
    /// </summary>
    public int[]    listBossNbRailsDuration;

    public GameObject BannerPrefab;

    /// <summary>
    /// Logistic function of survival time, from about 0.018 at the start to 0.5 at 240 s.
    /// difficulty1_0 is its complement.
    /// </summary>
    public static float difficulty0_1 = 0.0f;
    public static float difficulty1_0 = 0.0f;
    /// <summary>
    /// Distance reached by the far end of the track. Start sets it to the generated length counted
    /// from -2, and it then grows by the same per-frame step as survivalDist.
    /// </summary>
    public static float appearDist = 0.0f;

    public static float survivalDist = 0.0f;
    private float survivalTime= 0.0f;
    public static float survivalDistMax = 0.0f;

    public float affiche = 0.0f;

    public float oldElapsed= 0.0f;
    public float showDiff= 0.0f;

    public bool bReset;

    public double speedMax;
	public double elapsedRefRef;
	public double elapsedRef= 0.0;
	/// <summary>
	/// Countdown through the current segment, from elapsedRef down to below 0. The Bezier parameter
	/// is 1 - elapsed/elapsedRef.
	/// </summary>
	public double elapsed= 0.0;

	public Transform parentEndRail1;
	public Transform parentEndRail2;
	public Transform parentCt1Rail2;
	public Transform parentCt2Rail2;
	/// <summary>
	/// Straight-line distance between the segment's two End points. It scales the countdown step,
	/// so longer segments take longer.
	/// </summary>
	public double distE1E2= 0.0;

	public double elapsedBehind= 0.0;
	public Transform parentEndRail1Behind;
	public Transform parentEndRail2Behind;
	public Transform parentCt1Rail2Behind;
	public Transform parentCt2Rail2Behind;
	public double distE1E2Behind= 0.0;

    /// <summary>
    /// The four direction counters hold the number of rails in the window that turn each way. They
    /// are recounted on every segment change.
    /// </summary>
    public int cpttempo;
    public int cptnomoreRight;
    public int cptnomoreLeft;
    public int cptnomoreUp;
    public int cptnomoreDown;

   /// <summary>
   /// Does nothing during boss time. Otherwise a nonzero cooldown is used up first, and only at
   /// zero is a 1-in-chances roll made (Random.Range with int bounds excludes the upper one). A hit
   /// sets the cooldown to chances, so with chances 3 the next three calls cannot spawn. The
   /// monster takes the first null slot and one of prefabs 0 to 5.
   /// </summary>
   public void mayBeSpawnNewMonster(int idnewrail,int chances)
	{
        if(bBossTime)
            return;
	    if(cptLastTimeWorked>0) cptLastTimeWorked--; else
		if(Random.Range(0, chances)==0)
		{
            cptLastTimeWorked=chances;
			int freeSlot=0;
            for(;freeSlot<listMonstersGenerated.Length && listMonstersGenerated[freeSlot]!=null;freeSlot++)
            {
            }
			
			// When all slots are full, the roll is still spent and the cooldown still runs.
			if(freeSlot<listMonstersGenerated.Length && listMonstersGenerated[freeSlot]==null)
			{
			    listMonstersGenerated[freeSlot] = (GameObject)Instantiate(listMonstersPrefabs[Random.Range(0, 6)], Vector3.zero, Quaternion.identity);
				// Placed at the rail's origin and parented to it, so it travels with the rail.
				listMonstersGenerated[freeSlot].transform.parent = listRailsGenerated[idnewrail].transform;
                listMonstersGenerated[freeSlot].transform.localPosition = Vector3.zero;
                listMonstersGenerated[freeSlot].transform.localRotation = Quaternion.identity;
                monsterLife newMonster=(monsterLife)listMonstersGenerated[freeSlot].GetComponent("monsterLife");
                // idRail is a window index. nbRails-1 is the last rail, which is the one the shown
                // caller passes, and Update lowers it by one per shift.
                newMonster.idRail = nbRails-1;
                listMonstersGenerated[freeSlot].transform.localScale = new Vector3(1,1,1);
			} else
			{
				print("too many monsters!");
			}
		}
	}

    /// <summary>
    /// Called once per frame from Update, after any segment change.
    /// </summary>
    public void UpdateDifficulty()
	{
        if(player._statusPlayer == STATUSPLAYER.DEAD)
        {
            // While the player is dead, elapsedRef is pulled toward 4 * _percentGameOver by that
            // same fraction. Survival time, the distances and difficulty stop changing.
            elapsedRef = Mathf.Lerp((float)elapsedRef,4.0f*player._percentGameOver,player._percentGameOver);
            audio.enabled = false;
        } else
        {
            survivalTime+=Time.deltaTime;
            // oldElapsed - elapsed is this frame's step, deltaTime/distE1E2, so this adds
            // deltaTime/elapsedRef. For example, elapsedRef 0.5 and a 0.02 s frame add 0.04.
            survivalDist+=(float)(distE1E2*(oldElapsed-elapsed)/(speedMax+elapsedRefRef*difficulty1_0));
            appearDist+=(float)(distE1E2*(oldElapsed-elapsed)/(speedMax+elapsedRefRef*difficulty1_0));
            affiche=survivalTime;
            // Once the current distance passes the target, the target is kept 1 ahead of it.
            if(!(survivalDistMax>=survivalDist))
                {survivalDistMax=survivalDist+1.0f;}
		    // Logistic curve centred at 240 s with a 60 s scale. At 0 s it gives 1/(1+e^4), about
		    // 0.018, at 240 s it gives 0.5, and at 480 s about 0.982.
		    difficulty0_1=1.0f/(1+Mathf.Exp(-1.0f/60.0f*(survivalTime-4*60)));
		    difficulty1_0=1.0f-difficulty0_1;
		    // Higher difficulty lowers elapsedRef toward speedMax, which shortens each segment's
		    // countdown and speeds up the kart.
		    elapsedRef=speedMax+elapsedRefRef*difficulty1_0;
            showDiff=difficulty0_1;
        }
        // Pitch runs from about 1 to 3 with difficulty0_1. It is set in both branches.
        audio.pitch=1+(2*difficulty0_1);
	}

    /// <summary>
    /// Update relies on every array, index and transform set here.
    /// </summary>
    public void Start() {
        if(bReset)
        {
            // bReset puts both stored records back to 20, and only once, since the flag is
            // cleared.
            PlayerPrefs.SetFloat("SOLOMONLR",20.0f);
            PlayerPrefs.SetFloat("SOLOMONBR",20.0f);
            bReset=false;
        }

        appearDist= 0;
        survivalDist = 0;
        survivalTime= 0;
        // The target is the best record plus 20 percent, so a best of 250 gives 300.
        survivalDistMax=PlayerPrefs.GetFloat("SOLOMONBR")+0.2f*PlayerPrefs.GetFloat("SOLOMONBR");
        // Covers a value that is not above zero, such as a missing record. It falls back to 500
        // and stores that under its own key.
        if(!(survivalDistMax>0))
        {
            survivalDistMax=500.0f;
            PlayerPrefs.SetFloat("SOLOMONWR",survivalDistMax);
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

		listRailsGenerated = new GameObject[nbRails];
        listMonstersGenerated = new GameObject[nbRails];

        _listBossDistToGenerate= new float[listBossDistToGenerate.Length];
        for(int bossIndex=0;bossIndex!=listBossDistToGenerate.Length;bossIndex++)
            _listBossDistToGenerate[bossIndex]=listBossDistToGenerate[bossIndex];

		// Builds the first idStart rails. Rail 0 sits at the origin, and each later rail sits at
		// the previous rail's End and is parented to it, so the chain forms one hierarchy.
		// appearDist starts at -2 and adds each gap between rail origins.
		for(int i=0;i!=idStart;i++)
        {
            int idRandomRail = Random.Range(0, listRailsPrefabs.Length);
            if(i==0)
            {
                listRailsGenerated[0] = (GameObject)Instantiate(listRailsPrefabs[0], Vector3.zero, Quaternion.identity);
                appearDist=-2;
            }
            else
            {
                listRailsGenerated[i] = (GameObject)Instantiate(listRailsPrefabs[0], parentEndRail.transform.position, parentEndRail.transform.rotation);
                listRailsGenerated[i].transform.parent = parentEndRail;
                appearDist+=(listRailsGenerated[i].transform.position-listRailsGenerated[i-1].transform.position).magnitude;
            }
            parentEndRail=listRailsGenerated[i].transform.Find("End");
            listMonstersGenerated[i]=null;
        }

        // Builds the rest of the window. On the first pass, i-1 is idStart-1, so idStart must be
        // at least 1, which the behind setup below also needs.
        for(int i=idStart;i!=nbRails;i++)
        {
            int idRandomRail = Random.Range(0, listRailsPrefabs.Length);
            listRailsGenerated[i] = (GameObject)Instantiate(listRailsPrefabs[0], parentEndRail.transform.position, parentEndRail.transform.rotation);
            listRailsGenerated[i].transform.parent = parentEndRail;
            appearDist+=(listRailsGenerated[i].transform.position-listRailsGenerated[i-1].transform.position).magnitude;
            parentEndRail=listRailsGenerated[i].transform.Find("End");
            // Puts a GOOD LUCK banner at the End of rail nbRails/4+5, for example rail 10 of 20.
            // It appears only if that index falls inside this loop's range.
            if(i==nbRails/4+5)
            {
                GameObject tempbanner = (GameObject)Instantiate(BannerPrefab , parentEndRail.transform.position, parentEndRail.transform.rotation);
                ((myBanner)tempbanner.GetComponent("myBanner")).initMyText("GOOD LUCK!",new Color(1,1,1,1),0.1f,33);
                tempbanner.transform.parent=listRailsGenerated[i].transform;
            }
        }


        // The kart keeps this id for the whole run, and the rails shift under it instead.
        id=idStart;
        parentEndRail1 = listRailsGenerated[id].transform.Find("End");
        parentEndRail2 = listRailsGenerated[id+1].transform.Find("End");
        distE1E2=(parentEndRail2.position-parentEndRail1.position).magnitude;
        parentCt1Rail2 = listRailsGenerated[id+1].transform.Find("Ct1");
        parentCt2Rail2 = listRailsGenerated[id+1].transform.Find("Ct2");
        elapsed=elapsedRef;

        // The behind kart starts one segment back.
        idBehind=idStart-1;
        parentEndRail1Behind = listRailsGenerated[idBehind].transform.Find("End");
        parentEndRail2Behind = listRailsGenerated[idBehind+1].transform.Find("End");
        distE1E2Behind=(parentEndRail2Behind.position-parentEndRail1Behind.position).magnitude;
        parentCt1Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct1");
        parentCt2Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct2");
        elapsedBehind=elapsedRef;

        SaveKartAsStaticForMonstersLookAt=Kart;
        bBossTime=false;
        bBossAlreadyGenerated=false;
        idBossToGenerate=0;


        // Sets up thirteen milestones: 50, then 100 to 1000 in steps of 100, then the last and
        // best records. All flags start clear.
        nbBannersCalculated=13;
        _listDistAllBanners= new float[nbBannersCalculated];
        listBDistAllBanners = new bool[nbBannersCalculated];
        listBBisDistAllBanners =  new bool[nbBannersCalculated];
        _listLabelAllBanners = new string[nbBannersCalculated];
        _listLongLabelAllBanners = new string[nbBannersCalculated];


        _listDistAllBanners[0]=50.0f;
        listBDistAllBanners[0]=false;
        listBBisDistAllBanners[0]=false;
        _listLabelAllBanners[0]="50";
        _listLongLabelAllBanners[0]="50 meters";

        _listDistAllBanners[1]=100.0f;
        listBDistAllBanners[1]=false;
        listBBisDistAllBanners[1]=false;
        _listLabelAllBanners[1]="100";
        _listLongLabelAllBanners[1]="100 meters";

        _listDistAllBanners[2]=200.0f;
        listBDistAllBanners[2]=false;
        listBBisDistAllBanners[2]=false;
        _listLabelAllBanners[2]="200";
        _listLongLabelAllBanners[2]="200 meters";

        _listDistAllBanners[3]=300.0f;
        listBDistAllBanners[3]=false;
        listBBisDistAllBanners[3]=false;
        _listLabelAllBanners[3]="300";
        _listLongLabelAllBanners[3]="300 meters";

        _listDistAllBanners[4]=400.0f;
        listBDistAllBanners[4]=false;
        listBBisDistAllBanners[4]=false;
        _listLabelAllBanners[4]="400";
        _listLongLabelAllBanners[4]="400 meters";

        _listDistAllBanners[5]=500.0f;
        listBDistAllBanners[5]=false;
        listBBisDistAllBanners[5]=false;
        _listLabelAllBanners[5]="500";
        _listLongLabelAllBanners[5]="500 meters";

        _listDistAllBanners[6]=600.0f;
        listBDistAllBanners[6]=false;
        listBBisDistAllBanners[6]=false;
        _listLabelAllBanners[6]="600";
        _listLongLabelAllBanners[6]="600 meters";

        _listDistAllBanners[7]=700.0f;
        listBDistAllBanners[7]=false;
        listBBisDistAllBanners[7]=false;
        _listLabelAllBanners[7]="700";
        _listLongLabelAllBanners[7]="700 meters";

        _listDistAllBanners[8]=800.0f;
        listBDistAllBanners[8]=false;
        listBBisDistAllBanners[8]=false;
        _listLabelAllBanners[8]="800";
        _listLongLabelAllBanners[8]="800 meters";

        _listDistAllBanners[9]=900.0f;
        listBDistAllBanners[9]=false;
        listBBisDistAllBanners[9]=false;
        _listLabelAllBanners[9]="900";
        _listLongLabelAllBanners[9]="900 meters";

        _listDistAllBanners[10]=1000.0f;
        listBDistAllBanners[10]=false;
        listBBisDistAllBanners[10]=false;
        _listLabelAllBanners[10]="1.0";
        _listLongLabelAllBanners[10]="1.0 km";

        // The record milestones read their distance from PlayerPrefs, so a missing key gives 0.
        _listDistAllBanners[11]=PlayerPrefs.GetFloat("SOLOMONLR");
        listBDistAllBanners[11]=false;
        listBBisDistAllBanners[11]=false;
        _listLabelAllBanners[11]="LR";
        _listLongLabelAllBanners[11]="LAST RECORD";

        _listDistAllBanners[12]=PlayerPrefs.GetFloat("SOLOMONBR");
        listBDistAllBanners[12]=false;
        listBBisDistAllBanners[12]=false;
        _listLabelAllBanners[12]="BR";
        _listLongLabelAllBanners[12]="BEST RECORD";
    }

    /// <summary>
    /// Each frame runs in this order: countdown, boss trigger, milestones, segment change once the
    /// countdown is negative, UpdateDifficulty, then both karts. A segment lasts
    /// distE1E2*elapsedRef seconds, so distE1E2 4 and elapsedRef 0.5 run out after 2 s.
    /// </summary>
    public void Update () {
        // Saved so that UpdateDifficulty can measure this frame's step.
        oldElapsed=(float)elapsed;
        elapsed-=Time.deltaTime/distE1E2;
        // A boss is triggered only when none is active and one is left. idBossToGenerate points at
        // the next one.
        if(!bBossAlreadyGenerated && !bBossTime && idBossToGenerate<=listBossToGenerate.Length-1)
        {
            if(appearDist>listBossDistToGenerate[idBossToGenerate])
            {
                bBossTime = true;
            }
        }

        for(int bannerIndex=0;bannerIndex<_listDistAllBanners.Length;bannerIndex++)
        {
           // Each flag fires at most once per milestone per run.
           if(!listBBisDistAllBanners[bannerIndex])
            if(!(survivalDist<=_listDistAllBanners[bannerIndex]))
            {
                listBBisDistAllBanners[bannerIndex]=true;
                print("yes!"+survivalDist+" compared to "+_listDistAllBanners[bannerIndex]);
                player._bParticleSysYes=true;
            }


            if(!listBDistAllBanners[bannerIndex])
            if(!(appearDist<=_listDistAllBanners[bannerIndex]))
            {
                listBDistAllBanners[bannerIndex]=true;
                // The banner sits at parentEndRail, parented to rail nbRails-2 near the far end,
                // so the kart reaches it later.
                GameObject tempbanner = (GameObject)Instantiate(BannerPrefab , parentEndRail.transform.position, parentEndRail.transform.rotation);
                ((myBanner)tempbanner.GetComponent("myBanner")).initMyText(_listLongLabelAllBanners[bannerIndex],new Color(1,1,1,1),0.1f,33);
                tempbanner.transform.parent=listRailsGenerated[nbRails-2].transform;
            }
        }

        int i,k;
		if(!(elapsed>=0))
		{
            if(bBossAlreadyGenerated)
            {
                // The boss that was just spawned is at idBossToGenerate-1. Each finished segment
                // uses up one rail of its duration and moves the boss one slot closer, and at 0
                // boss time ends and the next boss may trigger.
                listBossNbRailsDuration[idBossToGenerate-1]=listBossNbRailsDuration[idBossToGenerate-1]-1;
                ((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).idRail =((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).idRail-1;
                if(listBossNbRailsDuration[idBossToGenerate-1]<=0)
                {
                    bBossTime = false;
                    bBossAlreadyGenerated = false;
                }
            } else {
                // After boss time, the last boss keeps moving down the window. When it reaches
                // rail id+1, it is marked transparent, detached, reset to unit scale and dropped
                // from the list.
                if(idBossToGenerate>0 && listBossToGenerate[idBossToGenerate-1]!=null)
                {
                ((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).idRail =((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).idRail-1;

                if(! ((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).bTransparent && ((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).idRail<=id+1)
                {
                    ((monsterLife)listBossToGenerate[idBossToGenerate-1].GetComponent("monsterLife")).bTransparent = true;
                    listBossToGenerate[idBossToGenerate-1].transform.parent = null;
                    listBossToGenerate[idBossToGenerate-1].transform.localScale = new Vector3(1,1,1);
                    listBossToGenerate[idBossToGenerate-1] = null;
                }
                }
            }

			// Each monster's idRail drops by one to match the shift below. At id+1 the same
			// release happens, and the freed slot can be reused by mayBeSpawnNewMonster.
			for(i=0;i<listMonstersGenerated.Length;i++) if(listMonstersGenerated[i]!=null)
			{
                ((monsterLife)listMonstersGenerated[i].GetComponent("monsterLife")).idRail =((monsterLife)listMonstersGenerated[i].GetComponent("monsterLife")).idRail-1;

                if(! ((monsterLife)listMonstersGenerated[i].GetComponent("monsterLife")).bTransparent &&
                    ((monsterLife)listMonstersGenerated[i].GetComponent("monsterLife")).idRail<=id+1)
                {
                    ((monsterLife)listMonstersGenerated[i].GetComponent("monsterLife")).bTransparent = true;
                    listMonstersGenerated[i].transform.parent = null;
                    listMonstersGenerated[i].transform.localScale = new Vector3(1,1,1);
                    listMonstersGenerated[i] = null;
                }
			}

            ((rail)listRailsGenerated[0].GetComponent("rail")).bFadeOut=true;
            // Recounts over rails 1 to nbRails-1, the ones that stay in the window. A rail flagged
            // both right and left counts only as right, and likewise up before down.
            cptnomoreRight=0;cptnomoreLeft=0;cptnomoreUp=0;cptnomoreDown=0;
			for(i=1;i!=nbRails;i++)
			{
                    if(((rail)listRailsGenerated[i].GetComponent("rail")).bRight) { cptnomoreRight++; }
                    else if(((rail)listRailsGenerated[i].GetComponent("rail")).bLeft) { cptnomoreLeft++; }
                    if(((rail)listRailsGenerated[i].GetComponent("rail")).bUp) { cptnomoreUp++; }
                    else if(((rail)listRailsGenerated[i].GetComponent("rail")).bDown) { cptnomoreDown++; }

				listRailsGenerated[i-1] = listRailsGenerated[i];
				// The new head is detached from the old rail 0, its parent, so the chain no longer
				// hangs under the rail set to fade out.
				if(i==1)
                {
                    listRailsGenerated[0].transform.parent =null;
                }
			}
			// Carries the overshoot into the next segment. oldElapsed moves by the same amount, so
			// UpdateDifficulty sees only the frame's step and not a jump of elapsedRef.
			elapsed+=elapsedRef;
			oldElapsed=(float)(oldElapsed+elapsedRef);

            // This is the End of the former last rail, now at nbRails-2, where the new rail is
            // attached. parentEndRail stays here until the next shift.
            parentEndRail = listRailsGenerated[nbRails-2].transform.Find("End");

            k=0;
            // During boss time every new rail uses prefab 1. With a duration of 3, that covers the
            // spawning shift and the next two. On the third, the count reaches 0 before this
            // point, so a random rail is chosen.
            if(bBossTime)
            {
                k=1;
                if(!bBossAlreadyGenerated)
                {
                    bBossAlreadyGenerated=true;
                    // The boss is spawned once at the join with idRail nbRails-1. idBossToGenerate
                    // then advances, so index idBossToGenerate-1 above refers to this boss.
                    listBossToGenerate[idBossToGenerate] =(GameObject)Instantiate(listBossPrefabs[idBossToGenerate],parentEndRail.transform.position,parentEndRail.transform.rotation);
                    listBossToGenerate[idBossToGenerate].transform.parent=parentEndRail;
                    ((monsterLife)listBossToGenerate[idBossToGenerate].GetComponent("monsterLife")).idRail = nbRails-1;
                    idBossToGenerate++;
                    GameObject tempbanner = (GameObject)Instantiate(BannerPrefab , parentEndRail.transform.position, parentEndRail.transform.rotation);
                    ((myBanner)tempbanner.GetComponent("myBanner")).initMyText("Mr. Ghastly!",new Color(1,0,0,1),0.1f,33);
                    tempbanner.transform.parent=listRailsGenerated[nbRails-2].transform;
                }
            } else
            {
                // Rerolls any prefab that turns a way already used by more than 2 rails in the
                // window, such as a fourth right turn. It relies on some prefab passing the test.
                k = Random.Range(0, listRailsPrefabs.Length);
                while((((rail)listRailsPrefabs[k].GetComponent("rail")).bRight && cptnomoreRight>2) ||
                        (((rail)listRailsPrefabs[k].GetComponent("rail")).bLeft && cptnomoreLeft>2) ||
                        (((rail)listRailsPrefabs[k].GetComponent("rail")).bUp && cptnomoreUp>2) ||
                        (((rail)listRailsPrefabs[k].GetComponent("rail")).bDown && cptnomoreDown>2))
                {
                        k = Random.Range(0, listRailsPrefabs.Length);
                }
            }
            listRailsGenerated[nbRails-1] = (GameObject)Instantiate(listRailsPrefabs[k], parentEndRail.transform.position, parentEndRail.transform.rotation);
			listRailsGenerated[nbRails-1].transform.parent = parentEndRail;
            // (int)difficulty1_0 is 0 while difficulty1_0 is below 1, so chances is 3.
            mayBeSpawnNewMonster(nbRails-1,3+(int)difficulty1_0);


            // The same id now points at new rails, which form the next segment after the shift.
            parentEndRail1 = listRailsGenerated[id].transform.Find("End");
			parentEndRail2 = listRailsGenerated[id+1].transform.Find("End");
			distE1E2=(parentEndRail2.position-parentEndRail1.position).magnitude;
			parentCt1Rail2 = listRailsGenerated[id+1].transform.Find("Ct1");
			parentCt2Rail2 = listRailsGenerated[id+1].transform.Find("Ct2");

            // idBehind drops by one to stay on the same rail object after the shift.
            // distE1E2Behind is not recomputed here.
            if(idBehind>0) {idBehind--;} else {print("oops idBehind deja a zero...");}
            parentEndRail1Behind = listRailsGenerated[idBehind].transform.Find("End");
			parentEndRail2Behind = listRailsGenerated[idBehind+1].transform.Find("End");
			parentCt1Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct1");
			parentCt2Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct2");
		}
		UpdateDifficulty();

		// t grows from 0 to 1 as elapsed falls. For example, elapsedRef 0.5 and elapsed 0.125 give
		// t 0.75.
		Kart.transform.position=Bezier3(parentEndRail1.position , parentCt1Rail2.position ,
                            parentCt2Rail2.position , parentEndRail2.position ,
                            1-(float)(elapsed/elapsedRef)); 	//paramètre t dans le bezier

		//calcul en quaternion de la rotation
		Vector4 orientation1 = new Vector4(parentEndRail1.rotation.x, parentEndRail1.rotation.y, parentEndRail1.rotation.z,parentEndRail1.rotation.w);
		Vector4 orientationCt1 = new Vector4(parentCt1Rail2.rotation.x, parentCt1Rail2.rotation.y, parentCt1Rail2.rotation.z,parentCt1Rail2.rotation.w);
		Vector4 orientationCt2 = new Vector4(parentCt2Rail2.rotation.x, parentCt2Rail2.rotation.y, parentCt2Rail2.rotation.z,parentCt2Rail2.rotation.w);
		Vector4 orientation2 = new Vector4(parentEndRail2.rotation.x, parentEndRail2.rotation.y, parentEndRail2.rotation.z,parentEndRail2.rotation.w);
		// The four rotations are blended component by component, then written into the kart
		// rotation at once.
		Vector4 t = Bezier4(orientation1 , orientationCt1 , orientationCt2 , orientation2 , 1-(float)(elapsed/elapsedRef));
		Quaternion kartRotation = Kart.transform.rotation;
		kartRotation.x = t.x;
		kartRotation.y = t.y;
		kartRotation.z = t.z;
		kartRotation.w = t.w;
		Kart.transform.rotation = kartRotation;


        // The behind kart runs its own countdown over its own segment length. When it expires, it
        // steps forward one rail but never past id.
        elapsedBehind-=Time.deltaTime/distE1E2Behind;
		if(!(elapsedBehind>=0))
		{
            elapsedBehind+=elapsedRef;
            if(idBehind<id) {idBehind++;} else {print("oops idBehind deja sur le kart...");}
            parentEndRail1Behind = listRailsGenerated[idBehind].transform.Find("End");
			parentEndRail2Behind = listRailsGenerated[idBehind+1].transform.Find("End");
			distE1E2Behind=(parentEndRail2Behind.position-parentEndRail1Behind.position).magnitude;
			parentCt1Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct1");
			parentCt2Rail2Behind = listRailsGenerated[idBehind+1].transform.Find("Ct2");
		}
		KartBehind.transform.position=Bezier3(parentEndRail1Behind.position , parentCt1Rail2Behind.position ,
                            parentCt2Rail2Behind.position , parentEndRail2Behind.position ,
                            1-(float)(elapsedBehind/elapsedRef)); 	//paramètre t dans le bezier

		//calcul en quaternion de la rotation
		Vector4 orientation1Behind = new Vector4(parentEndRail1Behind.rotation.x, parentEndRail1Behind.rotation.y, parentEndRail1Behind.rotation.z,parentEndRail1Behind.rotation.w);
		Vector4 orientationCt1Behind = new Vector4(parentCt1Rail2Behind.rotation.x, parentCt1Rail2Behind.rotation.y, parentCt1Rail2Behind.rotation.z,parentCt1Rail2Behind.rotation.w);
		Vector4 orientationCt2Behind = new Vector4(parentCt2Rail2Behind.rotation.x, parentCt2Rail2Behind.rotation.y, parentCt2Rail2Behind.rotation.z,parentCt2Rail2Behind.rotation.w);
		Vector4 orientation2Behind = new Vector4(parentEndRail2Behind.rotation.x, parentEndRail2Behind.rotation.y, parentEndRail2Behind.rotation.z,parentEndRail2Behind.rotation.w);
		Vector4 tBehind = Bezier4(orientation1Behind , orientationCt1Behind , orientationCt2Behind , orientation2Behind , 1-(float)(elapsedBehind/elapsedRef));
		// Here each component is written on its own, and transform.rotation is read again between
		// writes.
		Quaternion kartBehindRotation = KartBehind.transform.rotation;
		kartBehindRotation.x = tBehind.x;
		KartBehind.transform.rotation = kartBehindRotation;
		kartBehindRotation = KartBehind.transform.rotation;
		kartBehindRotation.y = tBehind.y;
		KartBehind.transform.rotation = kartBehindRotation;
		kartBehindRotation = KartBehind.transform.rotation;
		kartBehindRotation.z = tBehind.z;
		KartBehind.transform.rotation = kartBehindRotation;
		kartBehindRotation = KartBehind.transform.rotation;
		kartBehindRotation.w = tBehind.w;
		KartBehind.transform.rotation = kartBehindRotation;
	}
	public Vector4 oldrot;
    public float calc;

    /// <summary>
    /// Cubic Bezier in Horner form, equal to s(1-t)^3 + 3·st·t(1-t)^2 + 3·et·t^2(1-t) + e·t^3. t 0
    /// returns s and t 1 returns e. It is applied to raw quaternion components, with no
    /// normalisation here.
    /// </summary>
    public Vector4 Bezier4(Vector4 s, Vector4 st, Vector4 et, Vector4 e, float t) {
		  return (((-s + 3 * (st - et) + e) * t + (3 * (s + et) -6 * st)) * t + 3 * (st - s)) * t + s;
	}

	/// <summary>
	/// The same cubic, used for positions.
	/// </summary>
	public Vector3 Bezier3(Vector3 s, Vector3 st, Vector3 et, Vector3 e, float t) {
		  return (((-s + 3 * (st - et) + e) * t + (3 * (s + et) -6 * st)) * t + 3 * (st - s)) * t + s;
	}

}
