/*
 * A pipe opening that passes entering pebbles to the Pipes component two levels up its hierarchy.
 * It can also turn off collisions with an item for one second. Each IgnoreItem call queues the
 * item and starts its own timer, and each timer releases the oldest queued item, so releases
 * follow the order the items were added.
 */
using UnityEngine;
using System.Collections;

public class PipesTube : MonoBehaviour {

    private System.Collections.ArrayList ignoreItems = new System.Collections.ArrayList();
	
	void OnTriggerEnter(Collider other) {
		
		Pebble item = other.gameObject.GetComponent<Pebble>();
		if(item != null && item.rigidbody != null)
		{
			// The tube is expected to be a grandchild of the object that holds Pipes.
			var pipes = transform.parent.parent.GetComponent<Pipes>();
			pipes.InsertInto(this, other.transform);
		}
		
	}

    public void IgnoreItem(GameObject item)
    {
        ignoreItems.Add(item);
        Physics.IgnoreCollision(collider, item.collider, true);
        StartCoroutine(ClearIgnoredItem());
    }

    System.Collections.IEnumerator ClearIgnoredItem()
    {
        yield return new WaitForSeconds(1f);

        // Each timer takes one entry off the front of the queue. An item that has been destroyed
        // is dropped without restoring its collision.
        if (ignoreItems.Count > 0)
        {
            var item = ignoreItems[0] as GameObject;

            ignoreItems.RemoveAt(0);

            if(item && item.collider)
            {
                Physics.IgnoreCollision(collider, item.collider, false);
            }
        }
    }
}
