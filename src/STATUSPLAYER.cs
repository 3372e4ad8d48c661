/*
 * Four player states numbered 0 to 3, matching STATUSPLAYERTUTO value for value.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public enum STATUSPLAYER {
    IDLE = 0,
    BOUNCING = 1,
    DOUBLEBOUNDING = 2,
    DEAD = 3,
}
