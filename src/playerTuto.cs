/*
 * Runs a tutorial player's jump cycle each frame. Update first plays the hit and "yes" effects
 * requested through static flags and drains the static _trouilloMeter into finalTrouilloMeter. It
 * then switches on _statusPlayer: a left-button release starts a jump from IDLE, and a second
 * release during BOUNCING moves to DOUBLEBOUNDING if bDoubleBoundAllowed is set. While a jump is
 * active, the local y position follows a parabola until it falls below zero, which returns the
 * player to IDLE, or to DEAD if _bDying was set; in DEAD, _percentGameOver fills to 1. Start
 * resets the shared statics, so any flags raised before it runs are lost.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class playerTuto : MonoBehaviour
{
    public AudioClip soundSlap;
    public AudioClip soundGrowl;
    public AudioClip soundMagic;
    public AudioClip soundJump;
    public Animator playerAnimCtrl;
    /// <summary>
    /// Trigger ids are computed once in Start from the trigger names.
    /// </summary>
    public int jumpHash;
    public int hitHash;
    public int yesHash;
    public int deathHash;
    public GameObject headHat;
    public GameObject headNoHat;
	public float jumpAltitude;
	/// <summary>
	/// This field is only tested against zero; the code sets it to 0 or 1, which gates the altitude
	/// block.
	/// </summary>
	public float jumpAltitudeDirection;
	public float jumpAltitudeMax;
	public float jumpAltitudeDuration;
	public float jumpAltitudeDurationRef;
	public float jumpAltitudeDurationRefMin;
	public float cumulTime;
    public float fovMin;
    public float fovMax;
    [System.NonSerialized]
    public static bool _bCanRebound;
    public bool bDoubleBoundAllowed;
    /// <summary>
    /// Holds the previous frame's altitude, not a duration; a drop below it marks the descent.
    /// </summary>
    public float oldjumpAltitudeDuration;
    [System.NonSerialized]
    public static STATUSPLAYERTUTO _statusPlayer;
    [System.NonSerialized]
    public static bool _bDying;
    public float finalTrouilloMeter;
    public float finalTrouilloMeterMax;
    [System.NonSerialized]
    public static float _trouilloMeter;
    public ParticleSystem particleSysDown;
    public ParticleSystem particleSysHit;
    [System.NonSerialized]
    public static bool _bParticleSysHit;
    public Transform whereParticleHit;
    public ParticleSystem particleSysYes;
    [System.NonSerialized]
    public static bool _bParticleSysYes;
    [System.NonSerialized]
    public static float _percentGameOver;
    public float nbSecBe4GameOver;
    public string ACH_50_METERS;
    public string ACH_100_METERS;
    public string ACH_150_METERS;
    public string ACH_200_METERS;
    public string ACH_250_METERS;
    public string ACH_300_METERS;
    public string ACH_350_METERS;
    public string ACH_400_METERS;
    public string ACH_450_METERS;
    public string ACH_500_METERS;
    public string ACH_550_METERS;
    public string ACH_600_METERS;
    public string ACH_650_METERS;
    public string ACH_700_METERS;
    public string ACH_750_METERS;
    public string ACH_800_METERS;
    public string ACH_850_METERS;
    public string ACH_900_METERS;
    public string ACH_950_METERS;
    public string ACH_1_KM;
    public string LEAD_HAUNTED_MINE_ADVENTURE_HALL_OF_FAME;
	public float calcTrouilloMeter;
    public Rect oldRect;

    /// <summary>
    /// Unity applies serialized Inspector values after construction, so any saved values replace
    /// these defaults.
    /// </summary>
    public playerTuto () {
		ACH_50_METERS= "ACHIEVEMENT_ID_50_METERS";
		ACH_100_METERS= "ACHIEVEMENT_ID_100_METERS";
		ACH_150_METERS= "ACHIEVEMENT_ID_150_METERS";
		ACH_200_METERS= "ACHIEVEMENT_ID_200_METERS";
		ACH_250_METERS= "ACHIEVEMENT_ID_250_METERS";
		ACH_300_METERS= "ACHIEVEMENT_ID_300_METERS";
		ACH_350_METERS= "ACHIEVEMENT_ID_350_METERS";
		ACH_400_METERS= "ACHIEVEMENT_ID_400_METERS";
		ACH_450_METERS= "ACHIEVEMENT_ID_450_METERS";
		ACH_500_METERS= "ACHIEVEMENT_ID_500_METERS";
		ACH_550_METERS= "ACHIEVEMENT_ID_550_METERS";
		ACH_600_METERS= "ACHIEVEMENT_ID_600_METERS";
		ACH_650_METERS= "ACHIEVEMENT_ID_650_METERS";
		ACH_700_METERS= "ACHIEVEMENT_ID_700_METERS";
		ACH_750_METERS= "ACHIEVEMENT_ID_750_METERS";
		ACH_800_METERS= "ACHIEVEMENT_ID_800_METERS";
		ACH_850_METERS= "ACHIEVEMENT_ID_850_METERS";
		ACH_900_METERS= "ACHIEVEMENT_ID_900_METERS";
		ACH_950_METERS= "ACHIEVEMENT_ID_950_METERS";
		ACH_1_KM= "ACHIEVEMENT_ID_1_KM";
		LEAD_HAUNTED_MINE_ADVENTURE_HALL_OF_FAME= "LEADERBOARD_ID_HALL_OF_FAME";
	}

    public virtual void Start () {
		jumpHash= Animator.StringToHash("TriggerJump");
		hitHash= Animator.StringToHash("TriggerHit");
		yesHash= Animator.StringToHash("TriggerYes");
		deathHash= Animator.StringToHash("TriggerDeath");
		jumpAltitudeDirection= 0;
		_bCanRebound= false;
		_statusPlayer= STATUSPLAYERTUTO.IDLE;
		finalTrouilloMeterMax= 500f;
		finalTrouilloMeter= finalTrouilloMeterMax;
		_trouilloMeter= 0;
		// The down particle system starts with a zero particle cap.
		particleSysDown.maxParticles= 0;
		_bParticleSysHit= false;
		_bParticleSysYes= false;
		_bDying= false;
		
		
	}
	
//	parameterization	
	public static void  _TrouilloMeter ( float  amount  ) {
		// Amounts that arrive once the state is DEAD are dropped.
		if ( _statusPlayer != STATUSPLAYERTUTO.DEAD ) {
			_trouilloMeter+= amount;
		}
	}
	
	public virtual float calcAnimSpeed() {
		// The speed is 2.5 at difficulty 0 and falls to 1 at difficulty 1; at 0.4 it is 1 + 1.5 *
		// 0.6 = 1.9.
		return 1f + 1.5f* (1f - genRailsTuto.difficulty1_0);
	}
	
// testJump
	public virtual bool testJump() {
		// Returns true only on the frame the left button is released, and the jump sound plays on
		// each such call.
		if ( Input.GetMouseButtonUp(0) ) {
			audio.PlayOneShot(soundJump);
			return true;
		} else {
			return false;
		}
	}
	
// ProcessAchiev	
	public virtual void  ProcessAchiev( bool success ) {
		if ( success ) {
			Debug.Log ("Achievement");
		} else {
			Debug.Log ("Failed to get achiev");
		}
	}
	
// answerSubmit
	public virtual void  answerSubmit( bool success ) {
		if ( success ) {
			Debug.Log ("score submitted");
		} else {
			Debug.Log ("Failed to submit score");
		}
	}
		
		
	public virtual void  Update() {
		// Animation handling
		if ( _bParticleSysHit ) {
			// The flag is cleared before spawning, so several raises between frames produce only
			// one effect.
			_bParticleSysHit= false;
			Instantiate(particleSysHit, whereParticleHit.position, Quaternion.identity);
			playerAnimCtrl.SetTrigger(hitHash);
			audio.PlayOneShot(soundSlap);
		}
		
		if ( _bParticleSysYes ) {
			print("YES!!!!!!!!!!!!!!!!!!!!!!");
			_bParticleSysYes= false;
			Instantiate(particleSysYes, whereParticleHit.position, Quaternion.identity);
			playerAnimCtrl.SetTrigger(yesHash);
			audio.PlayOneShot(soundMagic);
		}
		
		// !"down" attenuation!
		float  attenuation = _trouilloMeter * Time.deltaTime * 5;
		_trouilloMeter-= attenuation;
		finalTrouilloMeter+= attenuation;
		// normal jmp while jump = false
		switch ( _statusPlayer ) {
		case STATUSPLAYERTUTO.DEAD:
			// The value fills over nbSecBe4GameOver seconds; with 2 it reaches 0.5 after one
			// second. With 0 the step is infinite, and the clamp sets it to 1 at once.
			if ( _percentGameOver < 1 ) {
				_percentGameOver+= Time.deltaTime / nbSecBe4GameOver;
				if ( _percentGameOver > 1 ) {
					_percentGameOver= 1;
				}
			}
			break;
		case STATUSPLAYERTUTO.IDLE:
            // A pending death takes priority over a click. It is acted on only here or on landing,
            // so a player in the air dies on touching down.
            if (_bDying) {
                _bDying = false;
                _percentGameOver = 0;
                _statusPlayer = STATUSPLAYERTUTO.DEAD;
            }
            else if (testJump())
            {
                playerAnimCtrl.SetTrigger(jumpHash);
                jumpAltitude= 0f;
                jumpAltitudeDirection= 1f;
                cumulTime= 0f;
                _bCanRebound= false;
                _statusPlayer= STATUSPLAYERTUTO.BOUNCING;
            }
			playerAnimCtrl.speed= 1f;
			break;
		case STATUSPLAYERTUTO.BOUNCING:
			// A second click counts only in BOUNCING, and Update moves DOUBLEBOUNDING on only at
			// landing, so at most two jumps chain.
			if ( bDoubleBoundAllowed ) {
				if ( testJump() ) {
					playerAnimCtrl.SetTrigger(jumpHash);
					jumpAltitudeDirection= 1f;
					cumulTime= 0f;
					_bCanRebound= false;
					_statusPlayer= STATUSPLAYERTUTO.DOUBLEBOUNDING;
				}
			}
			playerAnimCtrl.speed= calcAnimSpeed();
			break;
		case STATUSPLAYERTUTO.DOUBLEBOUNDING:
			playerAnimCtrl.speed= calcAnimSpeed();
			break;
		}
		
		// is jumping/doublebounding or dying ?
		if ( _statusPlayer != STATUSPLAYERTUTO.DEAD && jumpAltitudeDirection != 0 ) {
			// Animation "bounding" based on reference
			jumpAltitudeDuration= jumpAltitudeDurationRefMin + jumpAltitudeDurationRef* genRailsTuto.difficulty1_0;
			// attention on division par 0 possible !
			cumulTime+= Time.deltaTime / jumpAltitudeDuration;
			// The curve starts at 0.01 * jumpAltitudeMax, peaks at 0.5 * jumpAltitudeMax when
			// cumulTime is 0.7, and falls below zero past 0.7 + sqrt(0.5) ≈ 1.41, so a jump lasts
			// about 1.41 durations.
			jumpAltitude= jumpAltitudeMax * (-(cumulTime - 0.7f) * (cumulTime - 0.7f) + 0.5f);
			// Rebound becomes possible once the altitude starts falling, past cumulTime 0.7.
			if ( oldjumpAltitudeDuration > jumpAltitude ) {
				_bCanRebound= true;
			}
			oldjumpAltitudeDuration= jumpAltitude;
			// deatch of jump ? Anti glitch processing (if too slow anyclick is lost)
			if ( jumpAltitude < 0 ) {
				// Landing zeroes the direction, which stops this block until the next jump.
				jumpAltitude= 0f;
				jumpAltitudeDirection= 0;
				cumulTime= 0f;
				_bCanRebound= false;
				// not dying ?
                if (_bDying)
                {
                    _bDying = false;
                    _percentGameOver = 0;
                    _statusPlayer = STATUSPLAYERTUTO.DEAD;
                }
                else
                {
                    _statusPlayer = STATUSPLAYERTUTO.IDLE;
                }
			}
			// Apply altitude
            var vect = transform.localPosition;
            vect.y = jumpAltitude;
            transform.localPosition = vect;
		}
		
		// GameOver % calculation
		calcTrouilloMeter= finalTrouilloMeter / finalTrouilloMeterMax;
	}

    public virtual void Main() { }
}
