/*
 * Shows the bird sprite for a zero-based index, sized to the sprite's native pixels.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeIcon : MonoBehaviour 
{
    public Image iconImage;

    public void SetNoticeIcon(int zeroBasedBirdIndex)
    {
        iconImage.sprite = MonoSingleton<SpriteManager>.Instance.birdsSpr[zeroBasedBirdIndex];
        iconImage.SetNativeSize();
    }
}
