using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Keeps the maps of scenery and birds spawned around the flying gum. A map fills one cell of a
/// grid mapWidth wide and mapHeight tall; cell (index, heightIndex) has its origin at
/// (index * mapWidth, heightIndex * mapHeight).
/// </summary>
public class BackgroundManager : MonoSingleton<BackgroundManager>
{
    public GameObject mapPrefab;

    // Read by Map when it fills itself.
    public GameObject backgroundDepth1CompatiblePrefab;
    public GameObject backgroundDepth2CompatiblePrefab;
    public GameObject backgroundDepth3CompatiblePrefab;
    public GameObject backgroundDepth4CompatiblePrefab;
    public GameObject backgroundCloudCompatiblePrefabs;
    public GameObject starPrefab;
    public GameObject birdCompatiblePrefab;

    public const float mapWidth = 10.24f;
    public const float mapHeight = 27f;
    // The background type (0 or 1) changes every this many maps.
    const int mapsPerBackgroundType = 10;

    List<Map> maps = new List<Map>();

    public void StartGamePlay()
    {
        for (int i = 0; i < maps.Count; i++)
        {
            PoolManager.Pools["Game"].Despawn(maps[i].transform);
        }
        maps.Clear();

        GamePlayManager.currentBulletGumMapIndex = GamePlayManager.beforeBulletGumMapIndex = 0;
        GamePlayManager.currentBulletGumMapIndexHeight = GamePlayManager.beforeBulletGumMapIndexHeight = 0;
        RefreshMaps(0, 0);
    }

    void Update()
    {
        GameObject bulletGum = MonoSingleton<GamePlayManager>.Instance.bulletGum;
        if (bulletGum == null)
            return;

        Vector3 pos = bulletGum.transform.position;
        GamePlayManager.beforeBulletGumMapIndex = GamePlayManager.currentBulletGumMapIndex;
        GamePlayManager.beforeBulletGumMapIndexHeight = GamePlayManager.currentBulletGumMapIndexHeight;
        GamePlayManager.currentBulletGumMapIndex = (int)Math.Floor(pos.x / mapWidth);
        GamePlayManager.currentBulletGumMapIndexHeight = Math.Max(0, (int)Math.Floor(pos.y / mapHeight));

        if (GamePlayManager.currentBulletGumMapIndex != GamePlayManager.beforeBulletGumMapIndex
            || GamePlayManager.currentBulletGumMapIndexHeight != GamePlayManager.beforeBulletGumMapIndexHeight)
        {
            RefreshMaps(GamePlayManager.currentBulletGumMapIndex, GamePlayManager.currentBulletGumMapIndexHeight);
        }
    }

    /// <summary>
    /// Keeps maps on the cells from one behind to the range's end ahead of (x, y), one row below
    /// to the range's top, never below row 0, and despawns the rest.
    /// </summary>
    void RefreshMaps(int x, int y)
    {
        int minX = x - 1;
        int maxX = minX + GameDefine.mapSpawnRangeWidth - 1;
        int minY = Math.Max(0, y - 1);
        int maxY = y - 1 + GameDefine.mapSpawnRangeHeight - 1;

        for (int i = maps.Count - 1; i >= 0; i--)
        {
            Map map = maps[i];
            if (map.index < minX || map.index > maxX || map.heightIndex < minY || map.heightIndex > maxY)
            {
                PoolManager.Pools["Game"].Despawn(map.transform);
                maps.RemoveAt(i);
            }
        }

        for (int index = minX; index <= maxX; index++)
        {
            for (int heightIndex = minY; heightIndex <= maxY; heightIndex++)
            {
                if (maps.Exists(m => m.index == index && m.heightIndex == heightIndex) == false)
                {
                    SpawnMap(index, heightIndex);
                }
            }
        }
    }

    void SpawnMap(int index, int heightIndex)
    {
        Map map = PoolManager.Pools["Game"].Spawn(mapPrefab).GetComponent<Map>();
        map.transform.position = new Vector3(index * mapWidth, heightIndex * mapHeight, 0f);
        map.SetBackground(index, GetBackgroundType(index), GetBackgroundType(index + 1), GetBackgroundType(index + 2), heightIndex);
        maps.Add(map);
    }

    int GetBackgroundType(int index)
    {
        return Math.Max(0, index) / mapsPerBackgroundType % 2;
    }
}
