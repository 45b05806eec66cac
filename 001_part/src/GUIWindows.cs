using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "GUI" object: shows or hides the settings and text windows and the loading progress.
/// </summary>
public class GUIWindows : MonoBehaviour {
	public Canvas settingsWindow;
	public Canvas textWindow;
	public Text progressText;
	int loaded;

	public void SettingsWindowSH () {
		settingsWindow.enabled = !settingsWindow.enabled;
	}
	public void TextWindowSH () {
		textWindow.enabled = !textWindow.enabled;
	}
	public void objectsLoaded (int total) {
		loaded += 1;
		progressText.text = loaded * 100 / total + "%";
	}
}
