/*
 * Maps screen identifiers to fixed background tints and applies them to the scene object named
 * BACKGROUND, either at once or as an iTween fade. Each static helper looks that object up by name
 * on every call and does nothing if it is not found. An instance placed on a screen applies the
 * tint for its configured BackgroundColor each time it is enabled, going through GetColorByScreen
 * and then ChangeColor.
 */
using UnityEngine;

public class BackgroundColorChanger : MonoBehaviour
{
	/// <summary>
	/// Screen identifiers that GetColorByScreen maps to the static colors below; a new member
	/// without a matching case falls through to white.
	/// </summary>
	public enum BackgroundColor {
		Forest,
		Cave,
		Industry,
		FlowerPark,
		Language,
		SettingsColor,
		ResetColor,
		Credits,
		ComingSoon,
		MoreToCome,
		WinColor,
		LooseColor
	}
	
	/// <summary>
	/// Set in the inspector and read by OnEnable to pick this screen's tint.
	/// </summary>
	public BackgroundColorChanger.BackgroundColor color;

	/// <summary>
	/// The three-argument Color constructor leaves alpha at 1; these fields are public and static,
	/// so a script that reassigns one changes what every later lookup returns.
	/// </summary>
	public static Color ForestColor = new Color(0.3125f, 0.51171875f, 0.09765625f);
	public static Color CaveColor = new Color(0.3359375f, 0.3984375f, 0.421875f);
	public static Color IndustryColor = new Color(0.46875f, 0.36328125f, 0.17578125f);
	public static Color FlowerparkColor = new Color(0.6015625f, 0.73828125f, 0.078125f);
	public static Color LanguageColor = new Color(0.2578125f, 0.328125f, 0.4921875f);
	public static Color SettingsColor = new Color(0.34375f, 0.53515625f, 0.05078125f);
	public static Color ResetColor = new Color(0.6328125f, 0.11328125f, 0.11328125f);
	public static Color CreditsColor = new Color(0.140625f, 0.140625f, 0.140625f);
	
	public static Color ComingSoonColor = new Color(0.55859375f, 0.49609375f, 0.19921875f);
	public static Color MoreToComeColor = new Color(0.1640625f, 0.1640625f, 0.1640625f);
	public static Color InGameWinColor = new Color(0.45703125f, 0.546875f, 0.03515625f);
	public static Color InGameLooseColor = new Color(0.41015625f, 0.0f, 0.0f);
	

	
	/// <summary>
	/// Passed to GameObject.Find, so a scene object must carry exactly this name for any static
	/// helper to act; if several share it, only one is affected.
	/// </summary>
	private static string BackgroundObjectName = "BACKGROUND";
	
	// Access function, obtain the color by screen name
	public static Color GetColorByScreen(BackgroundColor color) {
		// Example: WinColor returns InGameWinColor; every current member has a case, so white
		// comes back only for an integer cast to a value outside the enum.
		switch(color) {
		case BackgroundColor.Cave:
			return CaveColor;
		case BackgroundColor.Credits:
			return CreditsColor;
		case BackgroundColor.FlowerPark:
			return FlowerparkColor;
		case BackgroundColor.Forest:
			return ForestColor;
		case BackgroundColor.Industry:
			return IndustryColor;
		case BackgroundColor.Language:
			return LanguageColor;
		case BackgroundColor.ResetColor:
			return ResetColor;
		case BackgroundColor.SettingsColor:
			return SettingsColor;
		case BackgroundColor.WinColor:
			return InGameWinColor;
		case BackgroundColor.LooseColor:
			return InGameLooseColor;
		case BackgroundColor.ComingSoon:
			return ComingSoonColor;
		case BackgroundColor.MoreToCome:
			return MoreToComeColor;
		}
		return Color.white;
	}
	
	// static change color funtion, immediately change the background color
	public static void ChangeColor(Color color) {
		// GameObject.Find only sees active objects, so an inactive background is left unchanged
		// without any error.
		GameObject backgroundObject = GameObject.Find(BackgroundObjectName);
		if(backgroundObject != null) {
			SetColor(backgroundObject, color);
		}
	}
	
	// This is the internal static function, will search for components on GameObject
	private static void SetColor(GameObject go, Color color) {
		Renderer sprite = go.GetComponent<Renderer>();
		if(sprite != null) {
			// Reading Renderer.material gives this renderer its own material instance, so the tint
			// does not spread to other renderers sharing the asset.
			sprite.material.color = color;
		}
	}
	
	// On time change color
	public static void FadeToColor(Color color, float time) {
		GameObject backgroundObject = GameObject.Find(BackgroundObjectName);
		if(backgroundObject != null) {
			// iTween animates from the current material color to the target over time seconds; the
			// call returns at once.
			iTween.ColorTo(backgroundObject, color, time);
		}
	}	
	
	public static void FadeFromTransperent(Color color, float time) {
		GameObject backgroundObject = GameObject.Find(BackgroundObjectName);
		if(backgroundObject != null) {
			// Alpha is forced to 0 first, so the tween starts fully transparent and ends at the
			// alpha of the given color.
			backgroundObject.renderer.material.color = new Color(color.r, color.g, color.b, 0);
			iTween.ColorTo(backgroundObject, color, time);
		}
	}
	
	/// <summary>
	/// Same fade as the overload above, but on an object the caller supplies instead of the named
	/// background; a null object is ignored.
	/// </summary>
	public static void FadeFromTransperent(GameObject go, Color color, float time) {
		if(go != null) {
			go.renderer.material.color = new Color(color.r, color.g, color.b, 0);
			iTween.ColorTo(go, color, time);
		}
	}
	
	// On screen enable
	void OnEnable() {
		// Runs on every enable, not only the first, so showing the screen again reapplies its tint
		// over any color set in the meantime.
		ChangeColor(GetColorByScreen(this.color));
	}
}
