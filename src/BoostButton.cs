using UnityEngine;

public class BoostButton : MonoBehaviour
{
    /// <summary>
    /// Goes through GamePlayManager rather than calling the gum directly.
    /// </summary>
    public void OnClick()
	{
		MonoSingleton<GamePlayManager>.Instance.Boost();
	}
}
