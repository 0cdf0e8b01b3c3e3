using UnityEngine;

/// <summary>
/// Does the button callback -> send to scripts connection.
/// Editor only sets script on first level of button callback - this is an issue
/// where buttons are children of buttons.
/// 
/// Try to avoid using this fix. this is for badly designed buttons. You should be able to connect button callbacks in the editor.
/// 
/// </summary>
public class ItemButtonConnectFix : MonoBehaviour 
{
   /// <summary>
   /// Points this button's callback at the scene's MenuController, because the editor only wires
   /// the top level of nested buttons.
   /// </summary>
   void Start()
   {
      MenuController menuController = FindObjectOfType(typeof(MenuController)) as MenuController;

      UIButton button = GetComponent<UIButton>();

      button.scriptWithMethodToInvoke = menuController;
   }
}
