/*
 * Receives notice when a list item snaps or the list is dragged.
 */
using UnityEngine;

public interface IPageable 
{
    void ItemSnapped(IUIListObject item);
    void Dragged();
}
