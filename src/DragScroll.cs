/*
 * Turns horizontal drags on a UIScrollList into one-step snaps to the next or previous item, and
 * fires OnDone when the user drags on past the last item. In the editor it reads the mouse,
 * elsewhere the first touch; both paths record a start x and feed the running offset to
 * ScrollLogic until dragPerformed is set, so each drag moves at most one step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DragScroll : MonoBehaviour {
	
	private UIScrollList scrollList;
	public AudioClip swipeSound;
	
	/// <summary>
	/// Pixels the pointer must travel horizontally from the drag start before a step happens.
	/// </summary>
	public float dragThreshold = 50f;
	
	
	private bool dragging = false;
	/// <summary>
	/// Set by ScrollLogic once a drag acts; cleared only when a new press or touch begins.
	/// </summary>
	private bool dragPerformed = false;
	float dragStartX;
	public VoidDelegate OnDone;
	
	void Awake() {
		scrollList = GetComponent<UIScrollList>();
	}
	
	/// <summary>
	/// Waits frame by frame until the list has items, then centers a lone item or snaps to the
	/// first.
	/// </summary>
	private IEnumerator Start() {
		if (scrollList != null) {
			while (scrollList.items.Count == 0) {
				yield return null;	
			}
			
			if (scrollList.items.Count <= 1) {
				scrollList.ScrollListTo(0.5f);
			} else {
				scrollList.ScrollToItem(scrollList.items[0], 0.1f);
			}
		}
	}
	
	void Update() {
		
		if (Application.isEditor) {
			if (!dragging && Input.GetMouseButtonDown(0)) {
				dragging = true;
				dragPerformed = false;
				dragStartX = Input.mousePosition.x;
			}
			
			if (dragging && !dragPerformed) {
				float offset = Input.mousePosition.x - dragStartX;
				ScrollLogic(offset);
			}
			
			if (Input.GetMouseButtonUp(0)) {
				dragging = false;	
			}	
			
		} else {
			// Only touches[0] is read; Ended and other phases are ignored, so the next Began
			// resets the drag.
			if (Input.touchCount > 0) {
				Touch touch = Input.touches[0];
				
				switch (touch.phase) {
				case TouchPhase.Began:
					dragPerformed = false;
					dragStartX = touch.position.x;
					break;
				
				case TouchPhase.Moved:
					if (!dragPerformed) {
						float offset = touch.position.x - dragStartX;
						ScrollLogic(offset);
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Does nothing while the list reports no snapped item.
	/// </summary>
	void ScrollLogic(float offset) {
		if (scrollList.SnappedItem != null) {
			// A negative offset is a leftward drag, which advances: with threshold 50, an offset
			// of -60 on item 2 of 5 scrolls to item 3, and on the last item it calls OnDone
			// instead.
			if (offset < -dragThreshold) {
				if (scrollList.SnappedItem.Index == scrollList.Count - 1) {
					// dragPerformed is set, so OnDone fires once a drag.
					dragPerformed = true;
					if (OnDone != null) OnDone();
				} else {
					
					dragPerformed = true;
					scrollList.ScrollToItem(scrollList.SnappedItem.Index + 1, 0.7f);
					SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, swipeSound, SoundEffectChannels.Others);
				}
			} else if (offset > dragThreshold) {
				
				// A rightward drag ends the gesture even on the first item, where nothing scrolls.
				dragPerformed = true;
				if (scrollList.SnappedItem.Index > 0) {
					scrollList.ScrollToItem(scrollList.SnappedItem.Index - 1, 0.7f);
					SoundEffectPlayer.Instance.PlayWithCooldown(0.1f, swipeSound, SoundEffectChannels.Others);
				}
			}
		}
	}
}
