/*
 * Keeps a fixed ring of prefab copies parked at 10000 on every axis, under a shared POOL object.
 * FillPool must run before any Aquire call. Each Aquire hands out the next copy in turn and wraps
 * back to the start, so an object still in use is handed out again after size further calls.
 * Restart parks every copy again.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoolComponent : MonoBehaviour {

	int poolSize = 10;
	int nextObject = 0;
	
	List<GameObject> pool;
	GameObject root;
	
	public void FillPool(GameObject prefab,int size)
	{
		root = GameObject.Find("POOL");
		if(root == null)
		{
			root = new GameObject("POOL");
		}
		
		poolSize = size;
		pool = new List<GameObject>();
		
		for(int i = 0; i < poolSize; i++ )
		{
			GameObject copy = Instantiate(prefab,Vector3.one * 10000,Quaternion.identity) as GameObject;
			copy.transform.parent = root.transform;
			pool.Add(copy);
		}
	}
	
	public void Restart()
	{
		foreach (GameObject go in pool) {
			go.transform.position = Vector3.one * 10000;
			go.transform.rotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
	}
	
	public T Aquire<T>() where T : Component
	{
		GameObject go = pool[nextObject++];

		// With size 3, the index runs 0, 1, 2, 0. A size of 0 makes the first call throw.
		if(nextObject >= pool.Count)
		{
			nextObject = 0;
		}
	
		return go.GetComponent<T>();
		
	}
	
	public T Aquire<T>(Vector3 pos,Quaternion rotation) where T : Component
	{
		GameObject go = pool[nextObject++];

		if(nextObject >= pool.Count)
		{
			nextObject = 0;
		}
	
		go.transform.position = pos;
		go.transform.rotation = rotation;
		
		return go.GetComponent<T>();
	}
	
	public GameObject Aquire()
	{
		GameObject go = pool[nextObject++];

		if(nextObject >= pool.Count)
		{
			nextObject = 0;
		}
	
		return go;
	}
	
	public GameObject Aquire(Vector3 pos,Quaternion rotation)
	{
		GameObject go = pool[nextObject++];

		if(nextObject >= pool.Count)
		{
			nextObject = 0;
		}
	
		go.transform.position = pos;
		go.transform.rotation = rotation;
		
		return go;
	}

}
