/*
 * Drives a paged scroll list: one marker button per page in a row, plus forward and back buttons.
 * SetupControl either uses the items already in the list or fills it from GameObjects. It then
 * builds the markers and either jumps to the start page or centres a single page. Every snap of
 * the list goes to ItemSnapped, which highlights that page's marker and passes the item on to the
 * IPageable. Awake must run before SetupControl, because it records the point the button row is
 * centred on.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PageSelector : MonoBehaviour 
{
	/// <summary>
	/// Markers sit one marker width apart. The forward button sits 0.45 of the back button's width
	/// past the last marker.
	/// </summary>
	private const float markerOffsetFactor = 1f;
	private const float buttonOffsetFactor =0.45f;

	public AudioClip swipeSound;
	
	public UIScrollList scrollList;
	public UIButton navigateForwardButton;
	public UIButton navigateBackButton;
	public UIButton pageMarkerButton;
	public Transform buttonsTransform;
	
	private UIButton[] markers;
	
	private IPageable _pageable;

	/// <summary>
	/// Returns the scroll list's own list, so changes made through it change the scroll list
	/// itself.
	/// </summary>
	public List<IUIListObject> Items
	{
		get{ return scrollList.items;}
	}

	public bool displayButtons = true;
	void Awake () 
	{
		// Pins the selector at z -10, whatever its z was in the scene.
		transform.position = new Vector3(transform.position.x, transform.position.y, -10f);
        // Reference point for the button row: 0.4 below the main camera's centre, at the
        // selector's z.
        defaultPositionForButton = new Vector3(Camera.mainCamera.transform.position.x, Camera.mainCamera.transform.position.y - 0.4f, transform.position.z);
		
		// Each snap lands in ItemSnapped, which keeps the markers and the IPageable in step with
		// the visible page.
		scrollList.AddItemSnappedDelegate(ItemSnapped);

        if ( !displayButtons )
        {
            this.navigateBackButton.GetComponent<Renderer>().enabled = false;
            this.navigateForwardButton.GetComponent<Renderer>().enabled = false;
        }
	}
	
	/// <summary>
	/// One page or none disables touch scrolling and centres the list; otherwise it jumps straight
	/// to page startPage.
	/// </summary>
	public void SetupControl(int startPage, IPageable pageable)
	{
		_pageable = pageable;
		
		CreatePageButtons();
		
		// Counts the items already in the list; this overload adds nothing.
		if (scrollList.items.Count <= 1)
		{
			scrollList.touchScroll = false;
			scrollList.ScrollListTo(0.5f);
		}
		else
		{
			scrollList.ScrollToItem(startPage, 0f);
		}
	}
	
	public void SetupControl(int startPage, GameObject[] items, bool prefabs, IPageable pageable)
	{
		_pageable = pageable;
		
		scrollList.ClearList(true);
		foreach (var item in items)
		{
			// Every object gets a UIListItem before being added, and prefabs selects CreateItem
			// instead of AddItem.
			item.AddComponent<UIListItem>();
			if (!prefabs)
			{
				scrollList.AddItem(item);	
			}
			else
			{
				scrollList.CreateItem(item);	
			}
			
		}
		CreatePageButtons();
		
		// Decided by the number of objects passed in.
		if (items.Length <= 1)
		{
			scrollList.touchScroll = false;
			scrollList.ScrollListTo(0.5f);
		}
		else
		{
			scrollList.ScrollToItem(startPage, 0f);
		}
	}
	
	/// <summary>
	/// Destroys old clones from index 1, keeping pageMarkerButton as marker 0, then clones one
	/// marker per page; one page or none hides the buttons and keeps no markers.
	/// </summary>
	public void CreatePageButtons()
	{
		if (markers != null)
		{
			for (int i = 1; i < markers.Length; i++)
			{
				Destroy(markers[i].gameObject);
				markers[i] = null;
			}
			// The old markers are gone; a list of several pages makes new ones below.
			markers = null;
		}
		
		if (scrollList.items.Count <= 1)
		{
			navigateForwardButton.controlIsEnabled = false;
			navigateBackButton.controlIsEnabled = false;
			pageMarkerButton.controlIsEnabled = false;
			
			navigateBackButton.renderer.enabled = false;
			navigateForwardButton.renderer.enabled = false;
			pageMarkerButton.renderer.enabled = false;
		}
		else
		{
			// Shown again after an earlier list of one page hid them.
			navigateForwardButton.controlIsEnabled = true;
			navigateBackButton.controlIsEnabled = true;
			pageMarkerButton.controlIsEnabled = true;
			
			navigateBackButton.renderer.enabled = displayButtons;
			navigateForwardButton.renderer.enabled = displayButtons;
			pageMarkerButton.renderer.enabled = true;
			
			markers = new UIButton[scrollList.Count];
			
			for (int i = 0; i < scrollList.items.Count; i++)
			{
				if (i == 0)
				{
					markers[i] = pageMarkerButton;
				}
				else
				{
					// Each clone starts at the previous marker's local position and steps one
					// marker width along its own x axis. For example, a width of 0.5 puts markers
					// at 0, 0.5 and 1 from the first.
					GameObject clone = Instantiate(pageMarkerButton.gameObject) as GameObject;
					clone.transform.parent = pageMarkerButton.transform.parent;
					clone.transform.localPosition = markers[i - 1].transform.localPosition;
					clone.transform.Translate(pageMarkerButton.width * markerOffsetFactor, 0f, 0f, Space.Self);
					markers[i] = clone.GetComponent<UIButton>();
					// Clones start disabled; SetActivePage enables the current one on the next
					// snap.
					markers[i].SetControlState(UIButton.CONTROL_STATE.DISABLED);
				}
			}
			
			// The forward button follows the last marker, so its place moves with the page count.
			this.navigateForwardButton.transform.localPosition = markers[ markers.Length - 1 ].transform.localPosition;
			this.navigateForwardButton.transform.Translate( navigateBackButton.width * buttonOffsetFactor, 0f, 0f );
            
            
            // dist is the world x gap between the back and forward buttons.
            float dist = (navigateForwardButton.transform.position.x - navigateBackButton.transform.position.x);
            
            // Shifting by -dist/2 from the default point centres that span under the camera. For
            // example, a dist of 3 moves the row 1.5 to the left.
            this.buttonsTransform.localPosition = this.defaultPositionForButton + ((Vector3.right * -(dist / 2)));
		}
	}
    /// <summary>
    /// Zero until Awake sets it from the main camera.
    /// </summary>
    Vector3 defaultPositionForButton = Vector3.zero;
    
	private void ItemSnapped(IUIListObject item)
	{
		SetActivePage(item.Index);
		
		if (_pageable != null)
		{
			_pageable.ItemSnapped(item);
		}
	}
	
	/// <summary>
	/// Only the marker at page is NORMAL and all others are DISABLED. With no markers, nothing
	/// changes.
	/// </summary>
	private void SetActivePage(int page)
	{
		if (markers != null)
		{			
			for (int i = 0; i < markers.Length; i++)
			{
				markers[i].SetControlState(page == i ? UIButton.CONTROL_STATE.NORMAL : UIButton.CONTROL_STATE.DISABLED);
			}
		}
	}
	
	/// <summary>
	/// Steps one item forward over 0.5f while an item is snapped.
	/// </summary>
	private void NavigateForward()
	{
		if (scrollList.SnappedItem != null && scrollList.SnappedItem.Index < scrollList.items.Count)
		{
			scrollList.ScrollToItem(scrollList.SnappedItem.Index + 1, 0.5f);
		}
	}
	
	/// <summary>
	/// Steps one item back over 0.5f. At index 0, or with nothing snapped, it does nothing.
	/// </summary>
	private void NavigateBackward()
	{
		if (scrollList.SnappedItem != null && scrollList.SnappedItem.Index > 0)
		{
			scrollList.ScrollToItem(scrollList.SnappedItem.Index - 1, 0.5f);
		}
	}
	
	/// <summary>
	/// Passes the call on to the scroll list, and does nothing while scrollList is unassigned.
	/// </summary>
	public void ScrollToItem(int index, float time)
	{
		if (scrollList != null)
		{
			scrollList.ScrollToItem(index, time);
		}
	}
}
