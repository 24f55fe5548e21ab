/*
 * Pooled coin effect: Init starts a 1.7-second timer, then it leaves the effect manager's list and
 * despawns.
 */
using UnityEngine;
using System.Collections;

public class CoinEff : MonoBehaviour {

	// Use this for initialization
	public void Init () {
        StartCoroutine(processDespawnEff());
	}
	
    IEnumerator processDespawnEff()
    {
        yield return new WaitForSeconds(1.7f);

        MonoSingleton<EffectManager>.Instance.coinEffList.Remove(gameObject);
        PathologicalGames.PoolManager.Pools["Game"].Despawn(this.transform);
    }
}
