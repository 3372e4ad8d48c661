/*
 * Three values 1 to 3; BackgroundAndForeground equals Background plus Foreground numerically.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public enum BokehDestination {
    Background = 1,
    Foreground = 2,
    BackgroundAndForeground = 3,
}
