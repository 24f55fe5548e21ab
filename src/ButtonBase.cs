/*
 * Start hooks the attached Button, if any, to PlayClickSound, which subclasses override to play a
 * different clip.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBase : MonoBehaviour
{
	public virtual void Start()
	{
		if (GetComponent<Button>() != null)
		{
			GetComponent<Button>().onClick.AddListener(delegate()
			{
				PlayClickSound();
			});
		}
	}

    public virtual void PlayClickSound()
	{
		MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_click);
	}
}
