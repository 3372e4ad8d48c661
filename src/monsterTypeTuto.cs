/*
 * Six kinds numbered 0 to 5, matching monsterType value for value.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public enum monsterTypeTuto {
    Dragon = 0,
    Ghost = 1,
    Mummy = 2,
    Orc = 3,
    Werewolf = 4,
    Zombie = 5,
}
