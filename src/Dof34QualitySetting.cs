/*
 * Two values, 1 and 2; no member has 0, the field default.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public enum Dof34QualitySetting {
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}
