// Stand-in for the EZ GUI toolkit: UIScrollList and PrefabListItem. The list holds its items in
// order under its own transform (the prefab items are made at Start); scrolling to an item snaps
// to it at once and tells the snap delegates. Nothing is laid out or drawn, and there is no drag.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PrefabListItem
{
	public GameObject item;
}

public class UIScrollList : MonoBehaviour
{
	public delegate void ItemSnappedDelegate(IUIListObject item);

	public PrefabListItem[] prefabItems = new PrefabListItem[0];
	public bool touchScroll = true;
	public Vector2 viewableArea;

	private List<IUIListObject> _items = new List<IUIListObject>();
	private IUIListObject _snappedItem;
	private ItemSnappedDelegate _itemSnapped;

	public List<IUIListObject> items
	{
		get { return _items; }
	}

	public int Count
	{
		get { return _items.Count; }
	}

	public IUIListObject SnappedItem
	{
		get { return _snappedItem; }
	}

	void Start()
	{
		foreach (PrefabListItem prefab in prefabItems)
		{
			if (prefab != null && prefab.item != null)
			{
				CreateItem(prefab.item);
			}
		}
	}

	/// <summary>
	/// Adds a clone of the prefab as the last item.
	/// </summary>
	public void CreateItem(GameObject prefab)
	{
		AddItem(Instantiate(prefab) as GameObject);
	}

	/// <summary>
	/// Adds the object as the last item; an object that is no list item yet becomes a UIListItem.
	/// </summary>
	public void AddItem(GameObject itemGO)
	{
		IUIListObject item = itemGO.GetComponent<UIListItem>();
		if (item == null)
		{
			item = itemGO.GetComponent<UIListButton>();
		}
		if (item == null)
		{
			item = itemGO.AddComponent<UIListItem>();
		}

		item.Index = _items.Count;
		itemGO.transform.parent = transform;
		_items.Add(item);
	}

	public void ClearList(bool destroy)
	{
		if (destroy)
		{
			foreach (IUIListObject item in _items)
			{
				Destroy(item.gameObject);
			}
		}
		_items.Clear();
		_snappedItem = null;
	}

	/// <summary>
	/// Scrolls to a point of the list, 0 the start and 1 the end; nothing is laid out here.
	/// </summary>
	public void ScrollListTo(float pos)
	{
	}

	public void ScrollToItem(int index, float scrollTime)
	{
		if (index < 0 || index >= _items.Count)
		{
			return;
		}
		ScrollToItem(_items[index], scrollTime);
	}

	public void ScrollToItem(IUIListObject item, float scrollTime)
	{
		_snappedItem = item;
		if (_itemSnapped != null)
		{
			_itemSnapped(item);
		}
	}

	public void AddItemSnappedDelegate(ItemSnappedDelegate del)
	{
		_itemSnapped += del;
	}

	// Pointer input passed on from a control; a drag has nothing to move here.
	public void OnInput(POINTER_INFO ptr)
	{
	}
}
