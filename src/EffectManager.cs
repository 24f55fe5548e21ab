/*
 * Spawns visual effects from the pool named "Game" and keeps each spawned object in a list so it
 * can be despawned later. Spawn is the shared path: it takes a pooled copy, places it and records
 * it in the given list. SpawnOnCamera goes further and parents the copy to the main camera at a
 * local offset of 10 on z. Blood, bird-dead and destroy effects share one round list, while the
 * omg, omg-camera, step-3-camera and boost effects each have their own list with a matching
 * despawn method. StartGamePlay empties the round, camera and boost lists but leaves the omg, coin
 * and wtf lists alone.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

/// <summary>
/// Spawns the effects from the "Game" pool. Coin and wtf effects despawn themselves; the others
/// are kept in lists until their despawn call or the next round.
/// </summary>
public class EffectManager : MonoSingleton<EffectManager>
{
    public GameObject coinEffPrefab;
    public GameObject wtfEffPrefab;
    public GameObject bloodEffPrefab;
    public GameObject birdDeadEffPrefab;
    public GameObject destroyEffPrefab;
    public GameObject omgEffPrefab;
    public GameObject omgCameraEffPrefab;
    public GameObject step3CameraEffPrefab;
    public GameObject boostStep1EffPrefab;

    /// <summary>
    /// Public, and StartGamePlay never clears this list or wtfEffList.
    /// </summary>
    public List<GameObject> coinEffList = new List<GameObject>();
    public List<GameObject> wtfEffList = new List<GameObject>();

    List<GameObject> roundEffList = new List<GameObject>();
    List<GameObject> omgEffList = new List<GameObject>();
    List<GameObject> omgCameraEffList = new List<GameObject>();
    List<GameObject> step3CameraEffList = new List<GameObject>();
    List<GameObject> boostStep1EffList = new List<GameObject>();

    /// <summary>
    /// Number of coin effects spawned per burst in SpawnAllCoinEffs.
    /// </summary>
    const int coinEffCount = 5;

    GameObject Spawn(GameObject prefab, Vector3 pos, List<GameObject> list)
    {
        // The pool hands back a Transform, so the GameObject is returned to let callers fetch
        // components or set the scale.
        GameObject eff = PoolManager.Pools["Game"].Spawn(prefab).gameObject;
        eff.transform.position = pos;
        list.Add(eff);
        return eff;
    }

    void SpawnOnCamera(GameObject prefab, List<GameObject> list)
    {
        Transform eff = Spawn(prefab, Camera.main.transform.position, list).transform;
        // Parenting makes the effect follow the camera, including the shake CameraManager applies
        // to Camera.main.
        eff.SetParent(Camera.main.transform);
        eff.localPosition = new Vector3(0f, 0f, 10f);
    }

    void DespawnAll(List<GameObject> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            PoolManager.Pools["Game"].Despawn(list[i].transform);
        }
        list.Clear();
    }

    /// <summary>
    /// Pays the coins, then shows the coin burst with the jackpot sound.
    /// </summary>
    public void SpawnAllCoinEffs(int coin, bool isDouble)
    {
        // The coins are added before the refresh so the upgrade buttons are judged against the new
        // balance; coin is a long, so the int amount widens.
        GameDataManager.coin += coin;
        MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();

        Vector3 center = Camera.main.transform.position;
        for (int i = 0; i < coinEffCount; i++)
        {
            // Each piece lands within 2 units left or right and 1 unit up or down of the camera,
            // at z 0; a camera at (5, 8) gives x in 3..7 and y in 7..9.
            Vector3 pos = new Vector3(center.x + Random.Range(-2f, 2f), center.y + Random.Range(-1f, 1f), 0f);
            Spawn(coinEffPrefab, pos, coinEffList).GetComponent<CoinEff>().Init();
        }

        MonoSingleton<SoundManager>.Instance.PlaySound(isDouble ? SoundType.sfx_coin_jackpot_2 : SoundType.sfx_coin_jackpot);
    }

    public void SpawnWtfEff(Vector3 pos)
    {
        Spawn(wtfEffPrefab, pos, wtfEffList).GetComponent<WtfEff>().Init();
    }

    public void SpawnBloodEff(Vector3 pos)
    {
        Spawn(bloodEffPrefab, pos, roundEffList).GetComponent<BloodEff>().Init();
    }

    public void ShowBirdDeadEffect(Vector3 pos, int birdIndex, int weightIndex)
    {
        // The effect is raised by a per-bird height first, then scaled evenly on all three axes by
        // bird and weight.
        pos.y += GameUtils.GetHeightValueForBirdDeadEffect(birdIndex);
        float scale = GameUtils.GetScaleValueForBirdDeadEffect(birdIndex, weightIndex);
        Spawn(birdDeadEffPrefab, pos, roundEffList).transform.localScale = new Vector3(scale, scale, scale);
    }

    public void ShowDestroyEffect(Vector3 pos, Vector3 scale)
    {
        Spawn(destroyEffPrefab, pos, roundEffList).transform.localScale = scale;
    }

    public void SpawnOmgEff()
    {
        // The effect is placed at GamePlayManager's mouth transform, not at a position passed in.
        Spawn(omgEffPrefab, MonoSingleton<GamePlayManager>.Instance.mouthPos.position, omgEffList);
    }

    public void DespawnAllOmgEff()
    {
        DespawnAll(omgEffList);
    }

    public void SpawnOmgCameraEff()
    {
        SpawnOnCamera(omgCameraEffPrefab, omgCameraEffList);
    }

    public void DespawnOmgCameraEff()
    {
        DespawnAll(omgCameraEffList);
    }

    public void SpawnStep3CameraEff()
    {
        SpawnOnCamera(step3CameraEffPrefab, step3CameraEffList);
    }

    public void DespawnStep3CameraEff()
    {
        DespawnAll(step3CameraEffList);
    }

    public void SpawnBoostStep1Eff(Vector3 pos)
    {
        Spawn(boostStep1EffPrefab, pos, boostStep1EffList);
    }

    public void DespawnBoostStep1Eff()
    {
        DespawnAll(boostStep1EffList);
    }

    /// <summary>
    /// Clears what the last round left: the kept effects and any timed one whose owner is gone.
    /// </summary>
    public void StartGamePlay()
    {
        DespawnAll(roundEffList);
        DespawnAll(omgCameraEffList);
        DespawnAll(step3CameraEffList);
        DespawnAll(boostStep1EffList);
    }
}
