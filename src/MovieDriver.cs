using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Class that drives the movie. (Similar to Level)
/// Will need one instance of this class to make sure it only loads one movie it it's lifetime
/// </summary>
public class MovieDriver : MonoBehaviour 
{
   /// <summary>
   /// The world name of the movie to play next; Awake looks it up in movies.
   /// </summary>
   public static string NextMovie = "Cave";

   //Register movies
   [System.Serializable]
   public class Movie
   {
      public string world; //For example Cave or Industry
      public GameObject objectWithMovie;
   }

   public List<Movie> movies;

   /// <summary>
   /// Marks the movie as watched and shows it. When no entry matches NextMovie, it goes straight to
   /// loading.
   /// </summary>
   public void Awake()
   {
      BackgroundColorChanger.ChangeColor(Color.white);
      Movie currentMovie = movies.Find(m => m.world == NextMovie);

      if (currentMovie != null)
      {
         GlobalVO.SetWatchedVideo(NextMovie, true);
         currentMovie.objectWithMovie.SetActiveRecursively(true);
         //For standard start
         DragScroll dragScroll = currentMovie.objectWithMovie.GetComponentInChildren<DragScroll>();
         if (dragScroll != null)
         {
            // Loading begins when the movie's DragScroll reports OnDone.
            dragScroll.OnDone += AnimationDone;
         }
         // A movie played as an animation (MovieObject) goes on to loading at the clip's end.
         MovieObject movieObject = currentMovie.objectWithMovie.GetComponentInChildren<MovieObject>();
         if (movieObject != null)
         {
            movieObject.StartMovie(AnimationDone);
         }
      }
      else
      {
         AnimationDone();
      }
   }

   private void AnimationDone()
   {
      // Additive load, so the movie scene stays loaded under Loading.
      Application.LoadLevelAdditive("Loading");
   }
}
