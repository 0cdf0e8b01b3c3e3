/*
 * On Escape, clears CURRENT_LEVEL, stores "MainMenu" under Loading.loadingKey and loads the
 * Loading scene additively, which then reads that key.
 */
using UnityEngine;

public class PauseScreen : MonoBehaviour
{
	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PersistantGameData.Instance.SetValue("CURRENT_LEVEL", string.Empty);
			PersistantGameData.Instance.SetValue(Loading.loadingKey, "MainMenu");
			Application.LoadLevelAdditive("Loading");
		}
	}
}
