using UnityEngine;
using UnityEngine.UI;

public class BirdResult : MonoBehaviour
{
	public Image iconImage;

	public Text countText;

	public Text coinText;

	/// <summary>
	/// A count of -1 blanks the count text and shows only the coin amount.
	/// </summary>
	public void SetBirdResult(int zeroBasedBirdIndex, int count, int coin)
	{
		if(count == -1)
        {
			countText.text = string.Empty;
        }
        else
        {
			countText.text = "x" + count;
        }
		coinText.text = coin.ToString();
		iconImage.sprite = MonoSingleton<SpriteManager>.Instance.birdsSpr[zeroBasedBirdIndex];
		iconImage.SetNativeSize();
        // Icon 4 is shrunk to 0.7 after SetNativeSize.
        if (zeroBasedBirdIndex == 4)
        {
			iconImage.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
        else
        {
			iconImage.transform.localScale = Vector3.one;
		}
	}
}
