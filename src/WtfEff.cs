/*
 * Pooled effect that shows two sprites fully opaque, holds for 0.5 seconds, fades them out over
 * 0.5 seconds, then leaves the effect list and despawns to the Game pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class WtfEff : MonoBehaviour {

    public SpriteRenderer spr1;
    public SpriteRenderer spr2;
    
    public void Init()
    {
        spr1.DOFade(1, 0);
        spr2.DOFade(1, 0);

        StartCoroutine(processDespawnEff());
    }

    IEnumerator processDespawnEff()
    {
        yield return new WaitForSeconds(0.5f);

        spr1.DOFade(0, 0.5f);
        spr2.DOFade(0, 0.5f);

        yield return new WaitForSeconds(0.5f);

        MonoSingleton<EffectManager>.Instance.wtfEffList.Remove(gameObject);
        PathologicalGames.PoolManager.Pools["Game"].Despawn(this.transform);
    }
}
