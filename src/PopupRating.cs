/*
 * Rating prompt: rating sets RATING_SHOWN, opens the store page and closes, while a plain close
 * leaves the flag unset.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopupRating : Popup 
{
	string rateStoreUrl = "https://play.google.com/store/apps/details?id=com.example.gumfly";

    public override void OnClickClose()
    {
		base.OnClickClose();
    }

   	public void OnClickRating()
    {
		ObscuredPrefs.SetBool("RATING_SHOWN", true);

        Application.OpenURL(rateStoreUrl);
		base.OnClickClose();
    }
}
