using UnityEngine;
using System.Collections;

/// <summary>
/// Session-wide score keeper; it adds points, raises OnScoreChanged and shows pooled popups.
/// </summary>
public class ScoreManager : MonoBehaviour{
	#region Enums
	
	/// <summary>
	/// Score type
	/// </summary>
	public enum PointType{
		/// <summary>
		/// Projectile hits projectile
		/// </summary>
		ProjectileHit = 50,
		/// <summary>
		/// Projectile hits attachment
		/// </summary>
		AttachmentHit = 250,
		/// <summary>
		/// A monster was defeated
		/// </summary>
		NormalMonsterDie = 5000,
		/// <summary>
		/// A monster was defeated
		/// </summary>
		PrinceMonsterDie = 10000,
		/// <summary>
		/// A king monster was defeated
		/// </summary>
		KingMonsterDie = 10000,
		/// <summary>
		/// Left with a pebble.
		/// </summary>
		PebbleLeft = 5000,
		/// <summary>
		/// The medal of honor.
		/// </summary>
		MedalOfHonor = 20000,
		/// <summary>
		/// A normal flower.
		/// </summary>
		NormalFlower = 1000,
		/// <summary>
		/// A special flower.
		/// </summary>
		SpecialFlower = 20000
	}
	/// <summary>
	/// Scores the type of the by monster.
	/// </summary>
	/// <returns>The by monster type.</returns>
	/// <param name="type">Type.</param>
	public static PointType GetPointByMonsterType(MonsterType type) {
		switch (type) {
		case MonsterType.Normal: 
			return PointType.NormalMonsterDie;
		case MonsterType.Prince:
			return PointType.PrinceMonsterDie;
		}
		return PointType.KingMonsterDie;
	}
	#endregion

	#region Event delegates
	
	public delegate void ScoreChangedDelegate(int score);

	#endregion

	#region Events

	public ScoreChangedDelegate OnScoreChanged;

	#endregion

	#region Fields

	private static ScoreManager _instance = null;
	private PoolComponent scoreInstancePool;
	private int _score;
	/// <summary>
	/// Index is the chain value; a chain of 0 gives x1 and a chain of 3 or more gives x4.
	/// </summary>
	private int[] multiplierTable = new int[]{1,2,3,4};

	#endregion

	#region Properties

	public static ScoreManager Instance{
		get{
			if(_instance == null){
				GameObject gameObject = new GameObject("ScoreManager");
				// Kept across scene loads, so the score carries over until it is reset.
				DontDestroyOnLoad(gameObject);
				_instance = gameObject.AddComponent<ScoreManager>();
			}
			return _instance;
		}
	}

	#endregion

	#region Unity Messages

	/// <summary>
	/// The pool is added in Awake so it exists before Prewarm or AddScore use it.
	/// </summary>
	private void Awake(){
		scoreInstancePool = gameObject.AddComponent<PoolComponent>();
	}

	/// <summary>
	/// Coroutine: resets the score, waits until PrefabManager exists, then pools 10 popups.
	/// </summary>
	public IEnumerator Prewarm() {
		Score = 0;
		while(PrefabManager.Instance == null){
			yield return null;
		}
		scoreInstancePool.FillPool(PrefabManager.Instance.Score.gameObject, 10);
	}

	#endregion

	#region Properties

	public int Score{
		get{
			return _score;
		}
		private set{
			// Listeners are called before _score is assigned, so reading Score inside the handler
			// still returns the old total.
			if (OnScoreChanged != null) {
				OnScoreChanged(value);
			}
			_score = value;
		}
	}


	private int GetMultiplierFromChain(int chain){
		int multiplier = 1;
		// Chains past the end of the table clamp to the last entry, for example chain 7 gives 4. A
		// negative chain would index out of range.
		if(chain < multiplierTable.Length){
			multiplier = multiplierTable[chain];
		}
		else {
			multiplier = multiplierTable[multiplierTable.Length -1];
		}
		return multiplier;
	}

	#endregion

	#region Methods
	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="position">Position of visual representaion.</param>
	/// <param name="pointType">Type of score.</param>
	/// <param name="chain">Chain value. Determines multiplier.</param>
	/// <param name="timeAdjust">Time multiplier.</param>
	public void AddScore(Vector3 position, PointType pointType, int chain, float timeAdjust){
		AddScore(position, pointType, chain, timeAdjust, 1f);
	}
	public void AddScore(Vector3 position, PointType pointType, int chain){
		AddScore(position, pointType, chain, 1.0f, 1f);
	}
	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="position">Position of visual representaion.</param>
	/// <param name="pointType">Type of score.</param>
	/// <param name="chain">Chain value. Determines multiplier.</param>
	/// <param name="timeAdjust">Time multiplier.</param>
	/// <param name="size">Size multiplier of visual representation.</param>
	public void AddScore(Vector3 position, PointType pointType, int chain, float timeAdjust, float size){
		// set multiplier
		int multiplier = GetMultiplierFromChain(chain);

		// set points
		int singlePoints = (int)pointType;
		// Example: AttachmentHit at chain 2 is 250 x 3 = 750 added. The popup still receives 250
		// and x3 separately.
		int totalPoints = (int)pointType * multiplier;

		Score += totalPoints;
		
		// z is fixed at -8 so the popup draws in front of the scene regardless of the source
		// depth.
		ScorePopup sp = scoreInstancePool.Aquire<ScorePopup>(new Vector3(position.x, position.y, -8.0f), Quaternion.identity);
		sp.SetPoints(singlePoints, multiplier, timeAdjust, size);
	}
	/// <summary>
	/// Adds the score.
	/// </summary>
	/// <param name="pointType">Type of score.</param>
	public void AddScore(PointType pointType){
		// Adds points without a multiplier or a popup.
		Score = Score + ((int)pointType);
	}
	/// <summary>
	/// Resets the score.
	/// </summary>
	public void ResetScore(){
		Score = 0;
		// Restarting the pool removes popups that are still visible from the previous round.
		scoreInstancePool.Restart();
	}

	#endregion
}
