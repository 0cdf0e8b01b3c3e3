/*
 * Counts every flower pickup in the scene and reports progress. Awake finds all FlowerPickup
 * objects, tallies the special ones and hands itself to each of them. Each pickup then calls
 * OnFlowerPickedUp, which raises the counters and fires one of the two delegates.
 */
using UnityEngine;

public class FlowerManager : MonoBehaviour
{
	public int numFlowers;
	public int numPickedUp;
	public int numSpecialFlowers;
	public int numSpecialPickedUp;

	public VoidDelegate onAllFlowersPicked;
	public VoidDelegate onFlowerPicked;

	public bool AllPicked
	{
		get
		{
			return numFlowers == numPickedUp;
		}
	}
	
	private void Awake()
	{
		numSpecialFlowers = 0;
		FlowerPickup[] flowers = FindObjectsOfType(typeof(FlowerPickup)) as FlowerPickup[];
		foreach(var flower in flowers)
		{
			if(flower.isSpecial)
			{
				numSpecialFlowers++;
			}
			flower.AttachManager(this);
		}
		
		numFlowers = flowers.Length;
	}

	public void Restart()
	{
		numPickedUp = 0;
		numSpecialPickedUp = 0;
		
	}
	
	public void OnFlowerPickedUp(FlowerPickup pickup)
	{
		numPickedUp++;
		if(pickup.isSpecial)
		{
			numSpecialPickedUp++;
		}
		// When every flower is picked but no all-picked listener is set, the per-flower delegate
		// fires instead.
		if(AllPicked && onAllFlowersPicked != null)
		{
			onAllFlowersPicked();
		}
		else
		{
			if(onFlowerPicked != null)
			{
				onFlowerPicked();
			}
		}
	}
}
