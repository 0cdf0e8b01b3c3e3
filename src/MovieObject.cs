/*
 * Plays the object's animation once and calls back when the clip ends. Awake adds an animation
 * event at the clip's end that invokes AnimationDone by name, and AnimationDone runs and then
 * clears the callbacks registered through StartMovie.
 */
using UnityEngine;


/// <summary>
/// For the actual movie objects.
/// </summary>
public class MovieObject : MonoBehaviour 
{
   private VoidDelegate OnDone;
	
   private void Awake()
   {
      animation.playAutomatically = false;
      
      if (animation != null && animation.clip != null)
      {
         AnimationEvent aevent = new AnimationEvent();
         aevent.functionName = "AnimationDone";
         aevent.time = animation.clip.length;
         
         animation.clip.AddEvent(aevent);   
      }
   }
   
   public void StartMovie(VoidDelegate onDone)
   {
      OnDone += onDone;
      animation.Play();
   }
   
   private void AnimationDone()
   {
      if (OnDone != null)
      {
         OnDone();
         OnDone = null;
      }
   }
}
