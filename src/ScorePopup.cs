using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled popup that shows "Nx" plus the base points and grows to a size picked by the point tier.
/// </summary>
public class ScorePopup : MonoBehaviour
{
	private SpriteText text;

	public Color smallColor = Color.white;
	public Color mediumColor = Color.yellow;
	public Color bigColor = Color.green;		

	/// <summary>
	/// Tier limits are inclusive: 5000 is medium and 10000 is big, so every monster kill shows at
	/// least the medium tier.
	/// </summary>
	private int mediumLimit = 5000;
	private int bigLimit = 10000;

	private const float smallSize = 0.7f;
	private const float mediumSize = 0.8f;
	private const float bigSize = 1f;

	private const float smallTime = 0.8f;
	private const float mediumTime = 1f;
	private const float bigTime = 1.5f;

	private void Awake()
	{
		text = GetComponent<SpriteText>();
		// Starts at scale zero so a pooled popup is hidden until SetPoints scales it up.
		transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// Sets the points.
	/// </summary>
	/// <param name="points">Points.</param>
	/// <param name="multiplier">Multiplier.</param>
	/// <param name="timeAdjust">Time adjust.</param>
	/// <param name="sizeFactor">Size factor.</param>
	public void SetPoints(int points, int multiplier, float timeAdjust, float sizeFactor){
		string multiplyText = string.Empty;
		if( multiplier > 1){
			// The multiplier prefix is shown only above x1, for example "3x250".
			multiplyText = multiplyText + multiplier.ToString() + "x";
		}
		
		float duration = smallTime;
		float size = smallSize;
		Color c = smallColor;
			
		if(points >= bigLimit)
		{
			size = bigSize;
			duration = bigTime;
			c = bigColor;
		}
		else if(points >= mediumLimit)
		{
			size = mediumSize;
			duration = mediumTime;
			c = mediumColor;
		}
				
		// Example: a big tier with timeAdjust 0.7 lasts 1.5 x 0.7 = 1.05 s.
		duration *= timeAdjust;
				
		text.Color = c;
		text.Text = multiplyText + ValueFormatter.formatScore(points); 

		//Scale to big and small when screen is small
		if(Screen.width == 480 && Screen.height == 320){
			// Started by name, so a reused popup stops the delay of its last showing.
			StopCoroutine("CompleteDelay");
			gameObject.transform.localScale = Vector3.one * size * sizeFactor;
			StartCoroutine("CompleteDelay", duration);
		}
		else {
			//Scale as usual
			iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * size * sizeFactor, "time", duration, "easetype", "easeOutElastic" , "oncomplete" , "Complete"));
				
		}
	}
			
	private IEnumerator CompleteDelay(float delay){
		yield return new WaitForSeconds(delay);
		Complete();
	}

	private void Complete()
	{
		// Scaling back to zero hides the popup so the pool can reuse it.
		transform.localScale = Vector3.zero;
	}
}
