/*
 * Runs the win screen animation as a chain of coroutines. Display resets the counters, shows the
 * old highscore, plays the win song and starts CountNum. CountNum counts either the special
 * flowers picked (flower park) or the monsters killed against the selected level's enemy count,
 * may award the medal, and then starts ScoreTicking. ScoreTicking counts up to the new score and
 * reveals the highscore badge. The main camera is switched off after 0.4 s and switched back on in
 * OnDisable, which also restores badge and pebble visibility for the next showing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WinScreen : MonoBehaviour
{
	public bool flowerPark = false;
	public AudioClip winSong;
	public AudioClip scoreSound, medalSound, highscoreSound,monsterCountUpSound;
	
	public SpriteText numText;
	public SpriteText totalText;
	public SpriteText scoreText;
	
	public SpriteText highscore;
	
	public SpriteText totalScoreLabel;

	public PackedSprite imageMedal;
	
	public PackedSprite imageHighscore;

	public UIBtnChangePanel imageTicket;
	
	public ParticleEmitter starEmitter;
	public ParticleEmitter starEmitterSmall;
	
	public PackedSprite hideOnHighscorePebble1;
	public PackedSprite hideOnHighscorePebble2;
	public PackedSprite hideOnHighscorePebble3;

	public EZScreenPlacement levelText;
	
	private int newScore;
	private bool isNewHighscore;
	private Camera cam;

	public void Display(int score, int oldScore, bool gotTicket, int numMonstersKilled, int totalNumMonsters)
	{
		HUD hud = (HUD)FindObjectOfType(typeof(HUD));
		hud.ingamePauseButton(false);
		
		StartCoroutine(DisableCamera(0.4f));
		
		if(numText != null)
		{
			numText.Text = "0";
		}
		
		if(scoreText != null)
		{
			scoreText.Text = "0";
		}
		
	    newScore = score;
		// The comparison is strict, so matching the old score exactly, 1200 against 1200, is not a
		// new highscore.
		isNewHighscore = newScore > oldScore;

		totalScoreLabel.Text = Localization.GetLocalizedPhrase("WINSCREEN_HIGHSCORE");
		highscore.Text = ValueFormatter.formatScore(oldScore);
		imageHighscore.PlayAnim(0, isNewHighscore ? 1 : 0);
		imageHighscore.PauseAnim();
		
		if(imageTicket != null)
		{
			imageTicket.Hide(!gotTicket);
		}
		
		MusicPlayer.Instance.FadeInMusic(winSong, 0, false);
		
		if(flowerPark)
		{
			FlowerManager flowerManager = (FlowerManager)FindObjectOfType(typeof(FlowerManager));

			if(totalText != null)
			{
				totalText.Text = "/" + flowerManager.numSpecialFlowers;
			}
			
			// isAll holds when every special flower was picked, for example 3 of 3. On a flower
			// park it only triggers the stars, never the medal.
			StartCoroutine(CountNum(flowerManager.numSpecialPickedUp, (flowerManager.numSpecialPickedUp >= flowerManager.numSpecialFlowers)));
		}
		else
		{
			if(totalText != null)
			{
				totalText.Text = "/" + GameSave.Instance.SelectedLevel.NumberOfEnemies;
			}
			
			StartCoroutine(CountNum(numMonstersKilled, (numMonstersKilled >= GameSave.Instance.SelectedLevel.NumberOfEnemies)));
		}
		
		levelText.PositionOnScreen();

	}
	
	private IEnumerator DisableCamera(float delay)
	{
		yield return new WaitForSeconds(delay);

		// The camera is kept in a field so OnDisable re-enables the same one. It stays null when
		// no main camera exists after 0.4 s.
		cam = Camera.mainCamera;

		// FIX TO DISABLE BACKGROUND CAMERA
		if(cam != null)
			cam.enabled = false;
	}
	
	/// <summary>
	/// Restores the look before any medal or highscore, so the next Display starts from the same
	/// state.
	/// </summary>
	private void OnDisable()
	{
		if(cam != null)
			cam.enabled = true;
		
		if(imageMedal != null)
		{
			imageMedal.Hide(true);
		}

		if(imageHighscore != null)
		{
			imageHighscore.Hide(true);
		}

		if(totalText != null)
		{	
			totalText.Hide(false);
		}	
		
		if(hideOnHighscorePebble1 != null)
		{
			hideOnHighscorePebble1.Hide(false);
		}
		
		if(hideOnHighscorePebble2 != null)
		{
			hideOnHighscorePebble2.Hide(false);
		}
		
		if(hideOnHighscorePebble3 != null)
		{
			hideOnHighscorePebble3.Hide(false);
		}
	}
	
	/// <summary>
	/// After 0.5 s the counter steps by one per tick, waiting 0.2 of the count sound's length
	/// between ticks. With a 1 s clip and goal 4, four ticks come 0.2 s apart. A goal of 0 skips
	/// the loop.
	/// </summary>
	private IEnumerator CountNum(int goal, bool isAll)
	{
		yield return new WaitForSeconds(0.5f);
		
		for (int i = 1; i <= goal; i++)
		{
			AudioSource.PlayClipAtPoint(monsterCountUpSound, Vector3.zero, 1.0f);
			numText.Text = i.ToString();
			iTween.ScaleFrom(numText.gameObject, numText.gameObject.transform.localScale * 1.1f, 0.5f);
			yield return new WaitForSeconds(monsterCountUpSound.length*0.2f);
		}
		
		if(isAll)
		{
			StartCoroutine(DelayedEmitter(0.35f));
			
			if(!flowerPark)
			{
				totalText.Hide(true);
				imageMedal.Hide(false);
				iTween.MoveFrom(imageMedal.gameObject, imageMedal.transform.position + Vector3.right * 10.0f, 0.25f);
				iTween.ScaleFrom(numText.gameObject, numText.gameObject.transform.localScale * 2f, 1.0f);
				
				AudioSource.PlayClipAtPoint(medalSound, Vector3.zero, 1.0f);

				// The score display jumps to the medal bonus value, and ScoreTicking then starts
				// counting from it.
				scoreText.Text = ValueFormatter.formatScore((int)ScoreManager.PointType.MedalOfHonor);
				iTween.ScaleFrom(scoreText.gameObject, scoreText.gameObject.transform.localScale * 2f, 1.5f);
			}
		}
		
		StartCoroutine(ScoreTicking((isAll && !flowerPark) ? (int)ScoreManager.PointType.MedalOfHonor : 0, newScore, isNewHighscore));
	}
	
	private IEnumerator ScoreTicking(int startScore, int goalScore, bool isHighscore)
	{
		yield return new WaitForSeconds(0.9f);
		
		AudioSource.PlayClipAtPoint(scoreSound, Vector3.zero, 1.0f);
		
		// With a 2 s clip and a goal of 1000, animTime is 1 s and each wait is 0.002 s. When
		// currentTime reaches 0.5 s the value shows 500, and InverseLerp clamps at 1, so the value
		// reaches the goal by 1 s. If the start value is already at or above the goal, the loop is
		// skipped.
		float animTime = scoreSound.length * 0.5f;
		float currentTime = 0.0f;
		int current = startScore;
		float delayTimer = scoreSound.length/goalScore;
		
		while(current < goalScore)
		{
			scoreText.Text = ValueFormatter.formatScore(current);
			// The value goes from startScore to the goal over animTime, which is half the sound
			// length, of smoothed frame time. The final value is set after the loop.
			current = startScore + (int)(Mathf.InverseLerp(0.0f, animTime, currentTime) * (goalScore - startScore));
			currentTime += Time.smoothDeltaTime;
			yield return new WaitForSeconds(delayTimer);
		}
		
		scoreText.Text = ValueFormatter.formatScore(goalScore);
		
		if(isHighscore)
		{
			StartCoroutine(DelayedEmitter(0.35f));
			
			imageHighscore.Hide(false);
			iTween.MoveFrom(imageHighscore.gameObject, imageHighscore.transform.position + Vector3.right *10.0f, 0.5f);
			iTween.ScaleFrom(highscore.gameObject, highscore.gameObject.transform.localScale * 2f, 1.5f);

			highscore.Text = ValueFormatter.formatScore(goalScore);
			
			// Only pebbles 2 and 3 are hidden on a new highscore; pebble 1 stays visible.
			hideOnHighscorePebble2.Hide(true);
			hideOnHighscorePebble3.Hide(true);
			
			AudioSource.PlayClipAtPoint(highscoreSound, Vector3.zero, 1.0f);
		}
	}
	
	/// <summary>
	/// Used for both the medal and the highscore reveal, firing both star emitters together after
	/// the delay.
	/// </summary>
	private IEnumerator DelayedEmitter(float delay)
	{
		yield return new WaitForSeconds(delay);
		starEmitterSmall.Emit();
		starEmitter.Emit();
	}

}
