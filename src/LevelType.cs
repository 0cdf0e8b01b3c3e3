/*
 * Level kinds: normal, one without a win, or fun park.
 */
using UnityEngine;

public enum LevelType {
    Normal,
    NoWin,
    FunPark
}
