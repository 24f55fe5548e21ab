using UnityEngine;

/// <summary>
/// The "new" badge on the gum button, shown while some gum is not owned yet.
/// </summary>
public class IconNew : MonoBehaviour
{
    public GameObject icon;

    public void Refresh()
    {
        icon.SetActive(GameUtils.CheckNewGum());
    }
}
