/*
 * Plays the shared click sound on each press of the required Button. The listener is added once in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
	private Button button
	{
		get
		{
			return GetComponent<Button>();
		}
	}

	private void Start()
	{
		button.onClick.AddListener(delegate()
		{
			MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_click);
		});
	}
}
