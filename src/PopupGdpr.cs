/*
 * Consent popup that records GDPR_SHOWN when closed or when the policy link opens; the link leaves
 * the popup open.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class PopupGdpr : Popup 
{
	public override void OnClickClose()
	{
		ObscuredPrefs.SetBool("GDPR_SHOWN", true);

		base.OnClickClose();
	}

	public void OnClickLink()
    {
		ObscuredPrefs.SetBool("GDPR_SHOWN", true);

        Application.OpenURL("http://policy.example/pp.html");
    }
}
