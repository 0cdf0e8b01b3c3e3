/*
 * Fills a text sprite with the localized level label each time it is enabled.
 */
using UnityEngine;

public class LevelTextDisplay : MonoBehaviour {

    private SpriteText txt;

    // Use this for initialization
    void Awake() {
        txt = GetComponent<SpriteText>();
    }

    /// <summary>
    /// A scene such as funpark_2 formats LEVEL_ID_DISPLAY with the localized Funpark word and 2;
    /// other scenes use the GameSave world name and level id.
    /// </summary>
    void OnEnable()
    {
        if (txt != null)
        {
            
            if (Application.loadedLevelName.ToLower().Contains("funpark") == true) {
                string[] splits = Application.loadedLevelName.Split('_');
                int id = int.Parse(splits[1]);
                txt.Text = string.Format(Localization.GetLocalizedPhrase("LEVEL_ID_DISPLAY"), Localization.GetLocalizedPhrase("Funpark"), id);
            } else {

                txt.Text = string.Format(Localization.GetLocalizedPhrase("LEVEL_ID_DISPLAY"), Localization.GetLocalizedPhrase(GameSave.Instance.SelectedWorld.Name), GameSave.Instance.SelectedLevel.LevelId);
            }
        }
    }
}
