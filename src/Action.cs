/*
 * Declares a global parameterless void callback type named Action.
 */
using UnityEngine;

public delegate void Action();
