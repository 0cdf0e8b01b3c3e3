/*
 * Names the four worlds: Forest, Cave, Industry and Funpark.
 */
using UnityEngine;

public enum WorldName {
    Forest, Cave, Industry, Funpark
}
