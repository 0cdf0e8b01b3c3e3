/*
 * Names three environment kinds: forest, cave and industry settings.
 */
using UnityEngine;

public enum EnvironmentType {
    Forest,
    Cave,
    Industry
}
