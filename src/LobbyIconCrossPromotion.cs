/*
 * Button handler that asks the UI manager to open the cross-promotion popup.
 */
using UnityEngine;

public class LobbyIconCrossPromotion : MonoBehaviour {
    public void OnPressButtonCrossPromotion() {
        MonoSingleton<UIManager>.Instance.TurnOnPopup(PopupType.CrossPromotion);
    }
}
