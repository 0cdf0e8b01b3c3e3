/*
 * Picks a random list element; Random.Range excludes Count, so every index it returns is valid.
 */
using System.Collections.Generic;

public static class ListExtensions {

  public static T GetRandom<T>(this List<T> lst)
  {
    return lst[UnityEngine.Random.Range(0, lst.Count)];
  }

} 
