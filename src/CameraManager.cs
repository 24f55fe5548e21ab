using UnityEngine;

/// <summary>
/// Moves Camera.main: it follows the flying gum, stays where the gum landed, and shakes around
/// that place while needShakeCameraStrong is true.
/// </summary>
public class CameraManager : MonoSingleton<CameraManager>
{
    public static bool needShakeCameraStrong;

    // How far the camera stays below the gum while following it up.
    public float followOffsetY = 3f;
    public float shakeStrength = 0.2f;

    Vector3 startPos;
    Vector3 restPos;

    public override void Init()
    {
        base.Init();
        startPos = restPos = Camera.main.transform.position;
    }

    public void StartGamePlay()
    {
        restPos = startPos;
        Camera.main.transform.position = startPos;
    }

    void LateUpdate()
    {
        GameObject bulletGum = MonoSingleton<GamePlayManager>.Instance.bulletGum;
        if (bulletGum != null)
        {
            Vector3 pos = bulletGum.transform.position;
            restPos = new Vector3(Mathf.Max(startPos.x, pos.x), Mathf.Max(startPos.y, pos.y - followOffsetY), startPos.z);
        }

        Vector3 camPos = restPos;
        if (needShakeCameraStrong)
        {
            camPos.x += Random.Range(-shakeStrength, shakeStrength);
            camPos.y += Random.Range(-shakeStrength, shakeStrength);
        }
        Camera.main.transform.position = camPos;
    }
}
