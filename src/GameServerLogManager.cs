/*
 * Reports app launches and resumes to a game log server. Start requests the advertising id and
 * sends a "first" event; each return from pause sends "resume". Each request posts the
 * JSON-serialized NetReqBody as form field reqData, and failures are only logged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;



public class GameServerLogManager : MonoSingleton<GameServerLogManager>
{
    public string AdvertisingID;
    public static readonly string Url = System.Environment.GetEnvironmentVariable("GAME_LOG_URL") ?? "https://gamelog.example/api/";

    void Start()
    {
        Application.RequestAdvertisingIdentifierAsync(
            (string advertisingId, bool trackingEnabled, string error)=> {
                Debug.Log("advertisingId " + advertisingId + " " + trackingEnabled + " " + error);
                AdvertisingID = advertisingId;
            });
        StartCoroutine(connectGameServer(true));
	}

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            StartCoroutine(connectGameServer(false));
        }
    }

    IEnumerator connectGameServer(bool isAppStart)
    {
		NetReqBody body = new NetReqBody();

		body.COMMON.byEvent = isAppStart ? "first" : "resume";
		body.COMMON.deviceId = SystemInfo.deviceUniqueIdentifier;
		// The body is built before the first yield, so adId carries only what the id callback has
		// already stored, possibly nothing on the first report.
		body.COMMON.adId = AdvertisingID;

        Debug.LogWarning(JsonWriter.Serialize(body));

        WWWForm wwwForm = new WWWForm();
        wwwForm.AddField("reqData", JsonFx.Json.JsonWriter.Serialize(body));


        WWW www = new WWW(Url, wwwForm);
        yield return www;

        if (!(www.isDone && string.IsNullOrEmpty(www.error)))
        {
            Debug.LogWarning(www.error);
        }
        www.Dispose();
    }
}
