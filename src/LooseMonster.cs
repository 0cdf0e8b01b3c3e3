/*
 * Gives a monster an idle loop. iTween ping-pongs it 0.2 units up and back, taking
 * moveSpeedModifier time within ±5%, while LateUpdate sways its x position around the start. A
 * laugh on the mouth and eyes repeats about every 6.4 to 6.8 s.
 */
using System.Collections;
using UnityEngine;

public class LooseMonster : MonoBehaviour
{
	private float startXPos;
	private float randomOffset;
	private MonsterEye eye;
	private MonsterMouth mouth;
	
	public float moveSpeedModifier = 2;
	
	void Awake()
	{
		eye = GetComponentInChildren<MonsterEye>();
		mouth = GetComponentInChildren<MonsterMouth>();
	}
	
	private void Start()
	{
		startXPos = transform.position.x;
		
		Vector3[] path = {transform.position,
						  transform.position + Vector3.up * 0.2f};

		float time = moveSpeedModifier * Random.Range(0.95f, 1.05f);

		iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", time, "orienttopath", false, "easetype", "easeInOutCubic", "looptype", "pingpong"));

		// A random phase keeps several monsters from swaying in step.
		randomOffset = Random.Range(0.0f, 10.0f);
		
		StartCoroutine(RunLaughAnimation());
	}
	
	private void LateUpdate()
	{
		// Only x is overwritten, so the tween's vertical motion is kept. The sway is ±0.04 units
		// with a period of about 7.85 s (2π / 0.8).
		transform.position = new Vector3(startXPos + Mathf.Sin(Time.timeSinceLevelLoad * 0.8f + randomOffset) * 0.04f, transform.position.y, transform.position.z);
	}
	
	IEnumerator RunLaughAnimation()
	{
		yield return new WaitForSeconds(Random.Range(0.4f, 0.8f));
		
		if(mouth != null)
		{
			mouth.StartExtraAnimation(true);
		}
		
		if(eye != null)
		{
			eye.StartExtraAnimation(true);
		}
		
		yield return new WaitForSeconds(6.0f);
		
		// The coroutine restarts itself, so the laugh repeats for the object's whole life.
		StartCoroutine(RunLaughAnimation());
	}
}
