/*
 * Shows "picked/total" flowers and lays out one flower per pick over about 2 s. The template
 * counts as the first flower, so the loop starts at 1 and each new flower is a copy of the
 * previous one. Flowers step 0.35 left in rows of five, and each new row starts 0.35 below the
 * previous row's first flower. With 7 picks, flowers 1 to 4 go left of the template, flower 5
 * starts a row under it and flower 6 sits left of that. Each one waits 2/7 s, about 0.29 s.
 */
using System.Collections;
using UnityEngine;

public class WinScreenFunPark : MonoBehaviour
{
	public SpriteText numPicked;
	public GameObject flower;
	
	const float animationTime = 2.0f;
	
	public void Display()
	{
		FlowerManager flowerManager = (FlowerManager)FindObjectOfType(typeof(FlowerManager));
		
		numPicked.Text = flowerManager.numPickedUp + "/" + flowerManager.numFlowers;
		
		StartCoroutine(CreateFlowers(flowerManager.numPickedUp));
	}
	
	private IEnumerator CreateFlowers(int numFlowers)
	{
		Vector3 originalPos = flower.transform.position;
		GameObject lastObject = flower;
		// With no flower picked the template is hidden too.
		if(numFlowers == 0)
		{
			flower.SetActiveRecursively(false);
		}
		
		for(int i = 1; i < numFlowers; i++)
		{
			GameObject newFlower = Instantiate(lastObject) as GameObject;
			newFlower.transform.parent = lastObject.transform.parent;
			newFlower.transform.position = lastObject.transform.position;
			
			if(i % 5 == 0)
			{
				newFlower.transform.position = originalPos;
				newFlower.transform.Translate(Vector3.down * 0.35f);
				
				originalPos = newFlower.transform.position;
			}
			else
			{
				newFlower.transform.Translate(Vector3.left * 0.35f);
			}
			
			lastObject = newFlower;
			
			yield return new WaitForSeconds(animationTime/numFlowers);
		}
	}
}
