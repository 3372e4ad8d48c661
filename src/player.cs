/// <summary>
/// Drives a rail-running player: each frame Update drains a shared fear value into a bar, runs a
/// state machine over STATUSPLAYER (IDLE, BOUNCING, DOUBLEBOUNDING, DEAD), lifts the player and
/// main camera along a parabolic jump, and on death saves distances and reports achievements and a
/// leaderboard score. The static _TrouilloMeter method and the static hit and yes flags are public,
/// so other objects can feed the meter and trigger effects that Update plays once each. OnGUI reads
/// calcTrouilloMeter and _percentGameOver from Update to draw the bar, a distance track and a
/// growing game-over panel. Start must run first, since it builds the GUI matrix and the animator
/// hashes.
/// </summary>
[System.Serializable()]
public class player : UnityEngine.MonoBehaviour {
    public UnityEngine.AudioClip soundSlap;
    public UnityEngine.AudioClip soundGrowl;
    public UnityEngine.AudioClip soundMagic;
    public UnityEngine.AudioClip soundJump;
    /// <summary>
    /// Receives the jump, hit, yes and death triggers through the hashes that Start caches, so
    /// Update never hashes the strings again.
    /// </summary>
    public UnityEngine.Animator playerAnimCtrl;
    public int jumpHash;
    public int hitHash;
    public int yesHash;
    public int deathHash;
    public UnityEngine.GameObject headHat;
    public UnityEngine.GameObject headNoHat;
    /// <summary>
    /// Current height above the rail, in world units; Update writes it to the player's local y and
    /// offsets the camera by it.
    /// </summary>
    public float jumpAltitude;
    /// <summary>
    /// Nonzero while airborne; the jump block in Update runs only then, and a landing sets it back
    /// to 0.
    /// </summary>
    public float jumpAltitudeDirection;
    public float jumpAltitudeMax;
    /// <summary>
    /// Seconds for cumulTime to advance by 1, rebuilt every airborne frame from the two reference
    /// values and the current difficulty.
    /// </summary>
    public float jumpAltitudeDuration;
    public float jumpAltitudeDurationRef;
    public float jumpAltitudeDurationRefMin;
    /// <summary>
    /// Normalised jump time; the parabola goes below zero, which ends the jump, once it passes
    /// about 1.407.
    /// </summary>
    public float cumulTime;
    public float fovMin;
    public float fovMax;
    [System.NonSerialized()]
    public static bool _bCanRebound;
    public bool bDoubleBoundAllowed;
    /// <summary>
    /// Holds the previous frame's altitude, not a duration; the jump block compares against it to
    /// detect the descent.
    /// </summary>
    public float oldjumpAltitudeDuration;
    [System.NonSerialized()]
    public static STATUSPLAYER _statusPlayer;
    [System.NonSerialized()]
    public static bool _bDying;
    /// <summary>
    /// Health-like bar value, kept between 0 and finalTrouilloMeterMax; reaching 0 starts the death
    /// sequence, and dropping below half removes the hat.
    /// </summary>
    public float finalTrouilloMeter;
    public float finalTrouilloMeterMax;
    [System.NonSerialized()]
    public static float _trouilloMeter;
    public UnityEngine.ParticleSystem particleSysDown;
    public UnityEngine.ParticleSystem particleSysHit;
    [System.NonSerialized()]
    public static bool _bParticleSysHit;
    public UnityEngine.Transform whereParticleHit;
    public UnityEngine.ParticleSystem particleSysYes;
    [System.NonSerialized()]
    public static bool _bParticleSysYes;
    /// <summary>
    /// Game-over fade progress from 0 to 1; it advances only in DEAD, and OnGUI enables the Retry
    /// and Main Menu buttons only when it equals 1.
    /// </summary>
    [System.NonSerialized()]
    public static float _percentGameOver;
    public float nbSecBe4GameOver;
    public string ACH_50_METERS = "ACHIEVEMENT_ID_50_METERS";
    public string ACH_100_METERS = "ACHIEVEMENT_ID_100_METERS";
    public string ACH_200_METERS = "ACHIEVEMENT_ID_200_METERS";
    public string ACH_300_METERS = "ACHIEVEMENT_ID_300_METERS";
    public string ACH_400_METERS = "ACHIEVEMENT_ID_400_METERS";
    public string ACH_500_METERS = "ACHIEVEMENT_ID_500_METERS";
    public string ACH_600_METERS = "ACHIEVEMENT_ID_600_METERS";
    public string ACH_700_METERS = "ACHIEVEMENT_ID_700_METERS";
    public string ACH_800_METERS = "ACHIEVEMENT_ID_800_METERS";
    public string ACH_900_METERS = "ACHIEVEMENT_ID_900_METERS";
    public string ACH_1_KM = "ACHIEVEMENT_ID_1_KM";
    public string LEAD_HAUNTED_MINE_ADVENTURE_HALL_OF_FAME = "LEADERBOARD_ID_HALL_OF_FAME";
    /// <summary>
    /// Bar fill ratio, finalTrouilloMeter over its maximum, computed at the end of Update and
    /// consumed by OnGUI.
    /// </summary>
    public float calcTrouilloMeter;
    /// <summary>
    /// Where the distance readout sat on the last live frame; the game-over panel interpolates from
    /// it, so it has to be set before death.
    /// </summary>
    public UnityEngine.Rect oldRect;
    public UnityEngine.Rect newRect;
    public UnityEngine.GameObject myPrefabNewAdmob;
    public UnityEngine.Matrix4x4 matrix;
    public virtual void Start() {
        // Scales the 1920x1080 virtual layout to the real screen; for example a 1280x720 screen
        // gives a scale of about 0.667 on both axes, so OnGUI can use virtual coordinates
        // throughout.
        matrix = UnityEngine.Matrix4x4.TRS(UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, new UnityEngine.Vector3(UnityEngine.Screen.width / virtualWidth, UnityEngine.Screen.height / virtualHeight, 1f));
        jumpHash = UnityEngine.Animator.StringToHash("TriggerJump");
        hitHash = UnityEngine.Animator.StringToHash("TriggerHit");
        yesHash = UnityEngine.Animator.StringToHash("TriggerYes");
        deathHash = UnityEngine.Animator.StringToHash("TriggerDeath");
        jumpAltitudeDirection = 0;
        _bCanRebound = false;
        _statusPlayer = STATUSPLAYER.IDLE;
        // The bar starts full; finalTrouilloMeterMax is overwritten here, so any value set on the
        // component has no effect.
        finalTrouilloMeterMax = 500f;
        finalTrouilloMeter = finalTrouilloMeterMax;
        _trouilloMeter = 0;
        // The down particle system emits nothing.
        particleSysDown.maxParticles = 0;
        _bParticleSysHit = false;
        _bParticleSysYes = false;
        _bDying = false;
        // Starts with the hat visible; Update swaps to the hatless head once the bar falls below
        // half, and nothing in this class swaps it back.
        headNoHat.GetComponent<UnityEngine.Renderer>().enabled = false;
        headHat.GetComponent<UnityEngine.Renderer>().enabled = true;
    }
    public virtual void ProcessAuthentication(bool success) {
        if (success) {
            UnityEngine.Debug.Log("Authenticated, checking achievements");
        }
        else {
            UnityEngine.Debug.Log("Failed to authenticate");
        }
    }
    /// <summary>
    /// Queues fear for Update to apply; calls made while DEAD are dropped, so the bar freezes after
    /// death. Negative amounts drain the bar.
    /// </summary>
    public static void _TrouilloMeter(float amount) {
        if (_statusPlayer != STATUSPLAYER.DEAD) {
            _trouilloMeter += amount;
        }
    }
    public virtual float calcAnimSpeed() {
        // Animation speeds up as difficulty1_0 falls: 0 gives 2.5, 0.5 gives 1.75, and 1 gives 1.
        return (1 + (1.5f * (1 - genRails.difficulty1_0)));
    }
    public virtual bool testJump() {
        // GetMouseButtonUp is true only on the frame the left button is released, so each click
        // gives at most one jump, and the jump sound plays here on every true result.
        if (UnityEngine.Input.GetMouseButtonUp(0)) {
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundJump);
            return true;
        }
        return false;
    }
    public virtual void ProcessAchiev(bool success) {
        if (success) {
            UnityEngine.Debug.Log("Achievement");
        }
        else {
            UnityEngine.Debug.Log("Failed to get achiev");
        }
    }
    public virtual void answerSubmit(bool success) {
        if (success) {
            UnityEngine.Debug.Log("score submitted");
        }
        else {
            UnityEngine.Debug.Log("Failed to submit score");
        }
    }
    public virtual void Update() {
        // Each raised flag is cleared first, so the burst, trigger and sound play once per raise
        // even if the flag is set again later.
        if (_bParticleSysHit) {
            _bParticleSysHit = false;
            UnityEngine.Object.Instantiate(particleSysHit, whereParticleHit.position, UnityEngine.Quaternion.identity);
            playerAnimCtrl.SetTrigger(hitHash);
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundSlap);
        }
        if (_bParticleSysYes) {
            UnityEngine.MonoBehaviour.print("YES!!!!!!!!!!!!!!!!!!!!!!");
            _bParticleSysYes = false;
            UnityEngine.Object.Instantiate(particleSysYes, whereParticleHit.position, UnityEngine.Quaternion.identity);
            playerAnimCtrl.SetTrigger(yesHash);
            GetComponent<UnityEngine.AudioSource>().PlayOneShot(soundMagic);
        }
        // Moves 5*deltaTime of the pending amount into the bar each frame. For example, with 10
        // pending and a 0.02 s frame, 1 is moved, leaving 9 pending and adding 1 to the bar.
        var attenuation = _trouilloMeter * UnityEngine.Time.deltaTime * 5;
        _trouilloMeter -= attenuation;
        finalTrouilloMeter += attenuation;
        if (finalTrouilloMeter < 0) {
            finalTrouilloMeter = 0;
            // Always records the current distance under the first key; the second key is raised
            // only when the new distance beats the stored one, which reads as 0 when the key is
            // absent.
            UnityEngine.PlayerPrefs.SetFloat("SOLOMONLR", genRails.survivalDist);
            if (UnityEngine.PlayerPrefs.GetFloat("SOLOMONBR") < genRails.survivalDist) {
                UnityEngine.PlayerPrefs.SetFloat("SOLOMONBR", genRails.survivalDist);
                // Each threshold reached is reported at 100 percent, so a 350 m run reports the
                // 50, 100, 200 and 300 m achievements, and this happens only on a new maximum.
                if (genRails.survivalDist >= 50f) {
                    UnityEngine.Social.ReportProgress(ACH_50_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 100f) {
                    UnityEngine.Social.ReportProgress(ACH_100_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 200f) {
                    UnityEngine.Social.ReportProgress(ACH_200_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 300f) {
                    UnityEngine.Social.ReportProgress(ACH_300_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 400f) {
                    UnityEngine.Social.ReportProgress(ACH_400_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 500f) {
                    UnityEngine.Social.ReportProgress(ACH_500_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 600f) {
                    UnityEngine.Social.ReportProgress(ACH_600_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 700f) {
                    UnityEngine.Social.ReportProgress(ACH_700_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 800f) {
                    UnityEngine.Social.ReportProgress(ACH_800_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 900f) {
                    UnityEngine.Social.ReportProgress(ACH_900_METERS, 100, (result => ProcessAchiev(result)));
                }
                if (genRails.survivalDist >= 1000f) {
                    UnityEngine.Social.ReportProgress(ACH_1_KM, 100, (result => ProcessAchiev(result)));
                }
                // The distance is truncated to whole units for the leaderboard; for example 349.8
                // is submitted as 349.
                UnityEngine.Social.ReportScore((long)genRails.survivalDist, "LEADERBOARD_ID_HALL_OF_FAME", (result => answerSubmit(result)));
            }
            // Only marks the death; the state change to DEAD waits for IDLE, or for the landing
            // when airborne, so a jump in progress finishes first.
            _bDying = true;
            playerAnimCtrl.SetTrigger(deathHash);
        }
        else if (finalTrouilloMeter > finalTrouilloMeterMax) {
            finalTrouilloMeter = finalTrouilloMeterMax;
        }
        else if (finalTrouilloMeter < (finalTrouilloMeterMax / 2)) {
            headNoHat.GetComponent<UnityEngine.Renderer>().enabled = true;
            headHat.GetComponent<UnityEngine.Renderer>().enabled = false;
        }
        if (_statusPlayer == STATUSPLAYER.DEAD) {
            if (_percentGameOver < 1) {
                // Reaches 1 after nbSecBe4GameOver seconds and is clamped there, so the exact
                // equality test in OnGUI becomes true.
                _percentGameOver += UnityEngine.Time.deltaTime / nbSecBe4GameOver;
                if (_percentGameOver > 1) {
                    _percentGameOver = 1;
                }
            }
        }
        else if (_statusPlayer == STATUSPLAYER.IDLE) {
            // Death takes priority over a click in the same frame, so a pending death is never
            // skipped by a jump.
            if (_bDying) {
                _bDying = false;
                _percentGameOver = 0;
                _statusPlayer = STATUSPLAYER.DEAD;
            }
            else if (testJump()) {
                playerAnimCtrl.SetTrigger(jumpHash);
                jumpAltitude = 0;
                jumpAltitudeDirection = 1;
                cumulTime = 0;
                _bCanRebound = false;
                _statusPlayer = STATUSPLAYER.BOUNCING;
            }
            // IDLE plays at normal speed, while both airborne states use calcAnimSpeed.
            playerAnimCtrl.speed = 1;
        }
        else if (_statusPlayer == STATUSPLAYER.BOUNCING) {
            // A second click while BOUNCING restarts the parabola from cumulTime 0 and moves to
            // DOUBLEBOUNDING, which accepts no further jump.
            if (bDoubleBoundAllowed && testJump()) {
                playerAnimCtrl.SetTrigger(jumpHash);
                jumpAltitudeDirection = 1;
                cumulTime = 0;
                _bCanRebound = false;
                _statusPlayer = STATUSPLAYER.DOUBLEBOUNDING;
            }
            playerAnimCtrl.speed = calcAnimSpeed();
        }
        else if (_statusPlayer == STATUSPLAYER.DOUBLEBOUNDING) {
            playerAnimCtrl.speed = calcAnimSpeed();
        }
        if (_statusPlayer != STATUSPLAYER.DEAD && jumpAltitudeDirection != 0) {
            jumpAltitudeDuration = (jumpAltitudeDurationRefMin + jumpAltitudeDurationRef * genRails.difficulty1_0);
            cumulTime += (UnityEngine.Time.deltaTime / jumpAltitudeDuration);
            // Parabola in cumulTime: at 0 it gives 0.01*jumpAltitudeMax, at 0.7 it peaks at
            // 0.5*jumpAltitudeMax, and it goes negative past about 1.407, which ends the jump.
            jumpAltitude = jumpAltitudeMax * (-(cumulTime - 0.7f) * (cumulTime - 0.7f) + 0.5f);
            if (oldjumpAltitudeDuration > jumpAltitude) {
                _bCanRebound = true;
            }
            oldjumpAltitudeDuration = jumpAltitude;
            // On landing the altitude is clamped to 0 and the state goes to DEAD if a death is
            // pending, otherwise to IDLE.
            if (jumpAltitude < 0) {
                jumpAltitude = 0;
                jumpAltitudeDirection = 0;
                cumulTime = 0;
                _bCanRebound = false;
                if (_bDying) {
                    _bDying = false;
                    _percentGameOver = 0;
                    _statusPlayer = STATUSPLAYER.DEAD;
                }
                else {
                    _statusPlayer = STATUSPLAYER.IDLE;
                }
            }
            var playerPosition = transform.localPosition;
            playerPosition.y = jumpAltitude;
            transform.localPosition = playerPosition;
            var cameraPosition = UnityEngine.Camera.main.transform.localPosition;
            // Keeps the camera 2.5 units above the player's jump height so the view rises with the
            // jump.
            cameraPosition.y = (2.5f + jumpAltitude);
            UnityEngine.Camera.main.transform.localPosition = cameraPosition;
            // Field of view widens with height; at the peak of half of jumpAltitudeMax it sits
            // halfway between fovMin and fovMax.
            UnityEngine.Camera.main.fieldOfView = fovMin + (fovMax - fovMin) * (jumpAltitude / jumpAltitudeMax);
        }
        calcTrouilloMeter = (finalTrouilloMeter / finalTrouilloMeterMax);
    }
    public virtual void OnGUI() {
        UnityEngine.GUI.matrix = matrix;
        UnityEngine.GUI.depth = 0;
        // Draws the fear bar frame and its fill; the fill is inset by 0.01*virtualWidth (19.2 at
        // 1920), and its width scales with calcTrouilloMeter, so a ratio of 0.5 gives
        // (1920-19.2)*0.5 = 950.4.
        UnityEngine.GUI.Button(new UnityEngine.Rect(0, 4.5f * (virtualHeight / 40f), virtualWidth, (2 * (virtualHeight / 40f))), "", buttonStyleProgressFront);
        UnityEngine.GUI.depth = 1;
        UnityEngine.GUI.Button(new UnityEngine.Rect((0.1f * virtualWidth / 10), (4.5f * (virtualHeight / 40f) + 0.05f * virtualWidth / 10), (virtualWidth - (0.1f * virtualWidth / 10)) * calcTrouilloMeter, (2 * (virtualHeight / 40f)) - (0.1f * virtualWidth / 10)), "", buttonStyleProgress);
        UnityEngine.GUI.depth = 0;
        UnityEngine.GUI.Button(new UnityEngine.Rect(0, 37f * (virtualHeight / 40f) - 0.05f * virtualWidth / 10, virtualWidth, 3 * (virtualHeight / 40f)), "", buttonStyleProgressGraphBackGround);
        UnityEngine.GUI.depth = 1;
        UnityEngine.GUI.Button(new UnityEngine.Rect((0.1f * virtualWidth / 10), 37f * (virtualHeight / 40f), (virtualWidth - 2 * (0.1f * virtualWidth / 10)), (3 * (virtualHeight / 40f)) - (0.1f * virtualWidth / 10)), "", buttonStyleProgressGraph);
        UnityEngine.GUI.depth = 2;
        // Boss markers sit on the 1824-wide track (1920 minus 5*19.2) at
        // (distance+7)/survivalDistMax; for example a boss at 493 with a maximum of 1000 is placed
        // at 19.2 + 1824*0.5 = 931.2.
        for (var bossIndex = 0; bossIndex != genRails._listBossDistToGenerate.Length; bossIndex++) {
            UnityEngine.GUI.Button(new UnityEngine.Rect((0.1f * virtualWidth / 10) + (virtualWidth - 5 * (0.1f * virtualWidth / 10)) * (genRails._listBossDistToGenerate[bossIndex] + 7f) / genRails.survivalDistMax, 37f * (virtualHeight / 40f), ((2 * (virtualWidth / 40f)) - (0.1f * virtualWidth / 10)), ((2 * (virtualWidth / 40f)) - (0.1f * virtualWidth / 10))), "", buttonStyleBoss);
        }
        for (var bannerIndex = 0; bannerIndex < genRails._listDistAllBanners.Length; bannerIndex++) {
            UnityEngine.GUI.Button(new UnityEngine.Rect((0.1f * virtualWidth / 10) + (virtualWidth - 5 * (0.1f * virtualWidth / 10)) * genRails._listDistAllBanners[bannerIndex] / genRails.survivalDistMax, 27f * (virtualHeight / 30f), ((2 * (virtualWidth / 30f)) - (0.1f * virtualWidth / 10)), ((2 * (virtualWidth / 30f)) - (0.1f * virtualWidth / 10))), genRails._listLabelAllBanners[bannerIndex], buttonStyleBR);
        }
        // The runner marker stays unlabelled while alive; after death it shows the distance, as
        // 1234 becomes "1.234 km" and 850 becomes "850".
        var playerLabel = "";
        if (_statusPlayer == STATUSPLAYER.DEAD) {
            playerLabel = (genRails.survivalDist >= 1000 ? (genRails.survivalDist / 1000.0f).ToString("f3") + " km" : genRails.survivalDist.ToString("f0"));
        }
        UnityEngine.GUI.Button(new UnityEngine.Rect((0.1f * virtualWidth / 10) + (virtualWidth - 5 * (0.1f * virtualWidth / 10)) * genRails.survivalDist / genRails.survivalDistMax, 27f * (virtualHeight / 30f), ((2 * (virtualWidth / 30f)) - (0.1f * virtualWidth / 10)), ((2 * (virtualWidth / 30f)) - (0.1f * virtualWidth / 10))), playerLabel, buttonStylePR);
        var perc = (genRails.survivalDist / genRails.survivalDistMax);
        var minAlpha = 0.35f;
        // Alpha is high near both ends of the run and low in the middle: a ratio of 0.25 gives
        // 0.5, 0.9 gives 0.8, and 0.5 gives 0, which is clamped up to 0.35.
        if (perc <= 0.5f) {
            perc = (1f - 2f * perc);
        }
        else {
            perc = (2f * perc - 1f);
        }
        perc = UnityEngine.Mathf.Clamp(perc, minAlpha, 1f);
        float calcAlpha;
        float wantedAlpha;
        if (_statusPlayer == STATUSPLAYER.DEAD) {
            // Fade, font growth and movement all use three times _percentGameOver, so they finish
            // within the first third of the game-over time.
            var together = (_percentGameOver * 3);
            var final_alpha = together * 0.75f;
            var fadeColor = UnityEngine.GUI.color;
            fadeColor.a = final_alpha;
            UnityEngine.GUI.color = fadeColor;
            // The clamp keeps the alpha from falling below the last live alpha, so the readout
            // does not flash dimmer at the moment of death.
            calcAlpha = UnityEngine.Mathf.Clamp(UnityEngine.GUI.color.a, oldCalcAlpha, 1);
            var clampedColor = UnityEngine.GUI.color;
            clampedColor.a = calcAlpha;
            UnityEngine.GUI.color = clampedColor;
            buttonStylePlayerMeter.fontSize = (int)(together * 128);
            // Font size is together*128 clamped to 64..128; for example a together value of 0.3
            // gives 38, which is raised to 64.
            buttonStylePlayerMeter.fontSize = UnityEngine.Mathf.Clamp(buttonStylePlayerMeter.fontSize, 64, 128);
            if (together > 1) {
                together = 1;
            }
            // Interpolates from the last live readout rectangle to a fixed panel of about 549x309
            // near the centre; this is why oldRect has to be written while alive.
            newRect = new UnityEngine.Rect(UnityEngine.Mathf.Lerp(oldRect.x, (virtualWidth / 4f) + virtualWidth / 9f, together), UnityEngine.Mathf.Lerp(oldRect.y, (virtualHeight / 4f) + 3f * virtualHeight / 9f, together), UnityEngine.Mathf.Lerp(oldRect.width, virtualWidth / 3.5f, together), UnityEngine.Mathf.Lerp(oldRect.height, virtualHeight / 3.5f, together));
            if (genRails.survivalDist < 1000) {
                UnityEngine.GUI.Button(newRect, ("Distance\n" + genRails.survivalDist.ToString("f0") + " m"), buttonStylePlayerMeter);
            }
            else {
                UnityEngine.GUI.Button(newRect, ("Distance\n" + (genRails.survivalDist / 1000.0f).ToString("f3") + " km"), buttonStylePlayerMeter);
            }
            // Until the fade completes, the same buttons are drawn without acting on their clicks,
            // so a click during the fade does nothing.
            if (_percentGameOver == 1) {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect((virtualWidth / 4f) + virtualWidth / 8f, (virtualHeight / 6f) + 0 * virtualHeight / 8f, (virtualWidth / 4f), (virtualHeight / 6f)), "Retry", buttonStyleGameOver)) {
                    // Retry looks up the ad object by name and sends it ShowInterstitial before
                    // reloading the game scene.
                    myPrefabNewAdmob = UnityEngine.GameObject.Find("myPrefabNewAdmob");
                    myPrefabNewAdmob.SendMessage("ShowInterstitial");
                    UnityEngine.Application.LoadLevel("HauntedMineAdventure.1.0");
                }
                if (UnityEngine.GUI.Button(new UnityEngine.Rect((virtualWidth / 4f) + virtualWidth / 8f, (virtualHeight / 6f) + 1.5f * virtualHeight / 8f, (virtualWidth / 4f), (virtualHeight / 6f)), "Main Menu", buttonStyleGameOver)) {
                    UnityEngine.Application.LoadLevel("mainMenu");
                }
            }
            else {
                UnityEngine.GUI.Button(new UnityEngine.Rect((virtualWidth / 4f) + virtualWidth / 8f, (virtualHeight / 6f) + 0 * virtualHeight / 8f, (virtualWidth / 4f), (virtualHeight / 6f)), "Retry", buttonStyleGameOver);
                UnityEngine.GUI.Button(new UnityEngine.Rect((virtualWidth / 4f) + virtualWidth / 8f, (virtualHeight / 6f) + 1.5f * virtualHeight / 8f, (virtualWidth / 4f), (virtualHeight / 6f)), "Main Menu", buttonStyleGameOver);
            }
        }
        else {
            wantedAlpha = perc;
            var meterColor = UnityEngine.GUI.color;
            meterColor.a = wantedAlpha;
            UnityEngine.GUI.color = meterColor;
            oldCalcAlpha = perc;
            // The readout slides right with progress while its own width is subtracted in
            // proportion, so it stays on screen: at a ratio of 1 its x is 19.2 + 1824 - 268.8 =
            // 1574.4.
            oldRect = new UnityEngine.Rect((0.1f * virtualWidth / 10) + (virtualWidth - 5 * (0.1f * virtualWidth / 10)) * (genRails.survivalDist / genRails.survivalDistMax) - ((6 * (virtualWidth / 40f)) - (0.1f * virtualWidth / 10)) * (genRails.survivalDist / genRails.survivalDistMax), (30f * (virtualHeight / 40f) + 0.01f * virtualWidth / 10), ((6 * (virtualWidth / 40f)) - (0.1f * virtualWidth / 10)), ((4 * (virtualWidth / 40f)) - (0.1f * virtualWidth / 10)));
            if (genRails.survivalDist < 1000) {
                UnityEngine.GUI.Button(oldRect, ("Distance\n" + genRails.survivalDist.ToString("f0") + " m"), buttonStylePlayerMeter);
            }
            else {
                UnityEngine.GUI.Button(oldRect, ("Distance\n" + (genRails.survivalDist / 1000.0f).ToString("f3") + " km"), buttonStylePlayerMeter);
            }
        }
    }
    public UnityEngine.GUIStyle buttonStyleProgressFront;
    public UnityEngine.GUIStyle buttonStyleProgressGraph;
    public UnityEngine.GUIStyle buttonStyleProgressGraphBackGround;
    public UnityEngine.GUIStyle buttonStyleProgress;
    public UnityEngine.GUIStyle buttonStylePR;
    public UnityEngine.GUIStyle buttonStylePlayerMeter;
    public float survivalTimeLR;
    public UnityEngine.GUIStyle buttonStyleLR;
    public float survivalTimeBR;
    public UnityEngine.GUIStyle buttonStyleBR;
    public float survivalTimeFR;
    public UnityEngine.GUIStyle buttonStyleFR;
    public float survivalTimeWR;
    public UnityEngine.GUIStyle buttonStyleWR;
    public UnityEngine.GUIStyle buttonStyleBoss;
    public UnityEngine.GUIStyle buttonStyleGameOver;
    /// <summary>
    /// Virtual canvas size used by every OnGUI rectangle; Start divides the real screen size by
    /// these values to build the scale matrix.
    /// </summary>
    public float virtualWidth = 1920;
    public float virtualHeight = 1080;
    /// <summary>
    /// Last live readout alpha, used as the lower bound for the alpha during the game-over fade.
    /// </summary>
    public float oldCalcAlpha;
    public virtual void Main() {
    }
}
