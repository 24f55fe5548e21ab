/*
 * Loads the game's data tables and keeps them current from a remote JSON database. Awake fills
 * DBDatas from the ObscuredPrefs cache, or from the bundled Tables/MainTable asset when no cache
 * exists. Start then fetches only the remote header; if its DataVersion is higher, it downloads
 * the whole tree, caches it under "Table" and rebuilds DBDatas. ProcessData parses every source.
 * After the check, whether or not the network answered, GamePlayManager runs its first-launch
 * popup check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Text;


[Serializable]
public class JsonTables
{
	public JsonTableHeader header;
	public JsonTableUpgrade upgrade;
    public JsonTableDistribution distribution;

	public List<List<object>> objects;
	public List<List<object>> gums;

	/// <summary>
	/// Not serialized: ProcessData rebuilds these from the raw rows, keyed by each row's first
	/// cell.
	/// </summary>
	[NonSerialized] public Dictionary<int, JsonTableObjects> dicObjects = new Dictionary<int, JsonTableObjects>();
	[NonSerialized] public Dictionary<int, JsonTableGums> dicGums = new Dictionary<int, JsonTableGums>();
}

public class DataManager : MonoSingleton<DataManager>
{
	public JsonTables DBDatas;

	/// <summary>
	/// Paths such as "header.json" are appended directly, so the base, from TABLE_DB_URL or the
	/// default, must end with a slash.
	/// </summary>
	public static readonly string FirebaseDBUrl = Environment.GetEnvironmentVariable("TABLE_DB_URL") ?? "https://your-project-id.firebaseio.com/";

    void Awake()
    {
		Debug.Log("$$$$ Awake");
		ReadLocalTables();
    }
	
    void Start()
    {
		ConnectDB();
    }

	public void ConnectDB()
	{
		StartCoroutine(connectFirebaseDB());
	}

	IEnumerator connectFirebaseDB()
	{
		WWW wwwfirebaseDBConnecting = new WWW(FirebaseDBUrl + "header.json");
        yield return wwwfirebaseDBConnecting;

        if (wwwfirebaseDBConnecting.error == null)
        {
			Debug.Log("get data");
			// The local version is captured before the header is replaced with the server's, so
			// the comparison uses the old value.
			int oldVersion = DBDatas.header.DataVersion;
			JsonTableHeader serverHeaderData = JsonReader.Deserialize<JsonTableHeader>(wwwfirebaseDBConnecting.text);
			int newVersion = serverHeaderData.DataVersion;

			DBDatas.header = serverHeaderData;

        	if( newVersion > oldVersion)
			{
				Debug.Log("old version : " + DBDatas.header.DataVersion);
				yield return StartCoroutine(WaitNetworkGetFirebaseDBData());
				Debug.Log("new version : " + DBDatas.header.DataVersion);
			}	
		}
		else
		{
			Debug.LogWarning("Need network");
		}
		wwwfirebaseDBConnecting.Dispose();

		MonoSingleton<GamePlayManager>.Instance.CheckPopupWhenFirstAppLaunch();
	}

	IEnumerator WaitNetworkGetFirebaseDBData()
	{
		WWW www = new WWW(FirebaseDBUrl + ".json");
        yield return www;

        if (www.error == null)
        {
			ObscuredPrefs.SetString("Table", www.text);
			ProcessData(www.text);
		}
		www.Dispose();
	}
	
    void ProcessData(string jsonText)
    {
		if(!string.IsNullOrEmpty(jsonText))
		{
	    	DBDatas = JsonReader.Deserialize<JsonTables>(jsonText);

			foreach(List<object> objList in DBDatas.objects)
			{	
				// Unboxing cast: each row's first cell must be a boxed int id, and a repeated id
				// keeps the last row.
				int contentsId = (int)objList[0];
				DBDatas.dicObjects[contentsId] = new JsonTableObjects(objList);
			}

			if(DBDatas.gums != null)
			{
				foreach(List<object> objList in DBDatas.gums)
				{	
					int contentsId = (int)objList[0];
					DBDatas.dicGums[contentsId] = new JsonTableGums(objList);
				}
			}
		}
    }

	public void ReadLocalTables()
	{
		// read remote cache
        string configTablesStr = ObscuredPrefs.GetString("Table", string.Empty);

        // read local assets
        if(string.IsNullOrEmpty(configTablesStr))
        {
            TextAsset tableAsset = Resources.Load<TextAsset>("Tables/MainTable");
            configTablesStr = tableAsset.text;
        }

		ProcessData(configTablesStr);
	}
}
