/*
 * Drives one bird on a map. Init takes the collider, sprite and Spine settings from the spec for
 * its one-based index. While the player flies, the bird drifts in a random direction. When caught,
 * DetachFromMap removes it from its map's list and swaps the static sprite for the damage
 * animation. It dies on touching ground once the shared post-collision timer exceeds one second,
 * or returns to the "Game" pool one second after DespawnItselfAfterDelay.
 */
using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;
using PathologicalGames;

public class Bird : MonoBehaviour
{
    public CircleCollider2D col;

    public int birdIndex;

    private int weightIndex;

    private Map parentMap;

    public SkeletonAnimation skeletonAnimation;

    public SpriteRenderer birdSpr;

    private Vector3 vec = Vector3.zero;

    private float speed;

    private Vector3 collisionPos = Vector3.zero;

    public BirdState currentBirdState;

    public void SetBirdState(BirdState state)
    {
        currentBirdState = state;
    }

    /// <summary>
    /// The sprite and skeleton arrays are read at index - 1, so index 1 uses element 0. A leftover
    /// Rigidbody2D from an earlier detach is destroyed and the collider is made a trigger again.
    /// Birds 8 and 9 are not set to Move and keep their prior state.
    /// </summary>
    public void Init(Map map, int index = 1)
    {
        birdIndex = index;
        var birdSpec = GameUtils.GetBirdSpec(birdIndex);
        col.offset = new Vector2(birdSpec.offSetX, birdSpec.offSetY);
        col.radius = birdSpec.radius;
        SetSprInit(birdIndex, birdSpec.sprScale, col.offset);
        SetAniInit(birdIndex, birdSpec.aniScale);
        if (GetComponent<Rigidbody2D>() != null) Destroy(GetComponent<Rigidbody2D>());
        col.enabled = true;
        col.isTrigger = true;
        SetParentMap(map);
        SetAnimationIdle();
        SetVectorAndSpeed();
        if (birdIndex != 8 && birdIndex != 9)
        {
            SetBirdState(BirdState.Move);
        }


    }

    /// <summary>
    /// The sprite is replaced only when index - 1 is within the array, otherwise the previous
    /// sprite stays. The sprite sits at the collider offset.
    /// </summary>
    private void SetSprInit(int index, float scale, Vector2 localPos)
    {
        birdSpr.gameObject.SetActive(true);
        if (index - 1 < MonoSingleton<SpriteManager>.Instance.birdsSpr.Length)
        {
            birdSpr.sprite = MonoSingleton<SpriteManager>.Instance.birdsSpr[index - 1];
        }

        birdSpr.transform.localPosition = new Vector3(localPos.x, localPos.y, 0f);
        birdSpr.transform.localScale = new Vector3(scale, scale, scale);
    }

    /// <summary>
    /// The skeleton starts hidden. ShowDamageAni turns it on and hides the sprite.
    /// </summary>
    private void SetAniInit(int index, float aniScale)
    {
        if (index - 1 < MonoSingleton<SpriteManager>.Instance.birdSkeletonData.Length)
        {
            skeletonAnimation.skeletonDataAsset = MonoSingleton<SpriteManager>.Instance.birdSkeletonData[index - 1];
        }

        skeletonAnimation.transform.localScale = new Vector3(aniScale, aniScale, aniScale);
        skeletonAnimation.gameObject.SetActive(false);
    }

    public void DespawnItselfAfterDelay()
    {
        StartCoroutine(processDespawnItselfAfterDelay());
    }

    private IEnumerator processDespawnItselfAfterDelay()
    {
        yield return new WaitForSeconds(1f);
        PoolManager.Pools["Game"].Despawn(transform);
    }

    /// <summary>
    /// Both direction components lie in 0..1, so drift is never left or down. The vector is not
    /// normalized, so actual speed also depends on its length.
    /// </summary>
    private void SetVectorAndSpeed()
    {
        vec = new Vector3(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), 0f);
        speed = UnityEngine.Random.Range(0f, 12f);
    }

    public void SetAnimationIdle()
    {
        if (skeletonAnimation != null)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, "idle", true);
        }
    }

    public int GetWeightIndex()
    {
        return weightIndex;
    }

    public void SetParentMap(Map map)
    {
        parentMap = map;
    }

    public void ShowDeadAni()
    {
        MonoSingleton<EffectManager>.Instance.ShowBirdDeadEffect(transform.position, birdIndex, weightIndex);
        gameObject.SetActive(false);
    }

    public void ShowDamageAni()
    {
        if (skeletonAnimation != null)
        {
            birdSpr.gameObject.SetActive(false);
            skeletonAnimation.gameObject.SetActive(true);
            skeletonAnimation.Initialize(true);
            skeletonAnimation.AnimationState.SetAnimation(0, "damage", false);
        }
    }

    /// <summary>
    /// Removal and the damage animation happen only if the map still lists this bird. parentMap is
    /// cleared either way, so a second call does nothing.
    /// </summary>
    public void DetachFromMap()
    {
        if (parentMap != null)
        {
            if (parentMap.birds != null && parentMap.birds.Count > 0 && parentMap.birds.Contains(gameObject))
            {
                parentMap.birds.Remove(gameObject);
                ShowDamageAni();
                SetBirdState(BirdState.Idle);
            }

            parentMap = null;
        }
    }

    /// <summary>
    /// A ground hit kills the bird only after timeAfterColiision passes 1. The gum sets that timer
    /// to 0 on its own ground hit.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (GamePlayManager.timeAfterColiision > 1f && coll.gameObject.tag == "Ground")
        {
            collisionPos = coll.transform.position;
            ShowDeadAni();
            Time.timeScale = 1f;
        }
    }

    /// <summary>
    /// A bird with index 8 never moves, even in the Move state.
    /// </summary>
    private void Update()
    {

        if (GameDefine.enableBirdMove && currentBirdState == BirdState.Move)
        {
            if (GamePlayManager.currentPlayState == PlayerState.Fly)
            {
                if (birdIndex != 8)
                {
                    transform.Translate(vec * Time.deltaTime * speed);
                }
            }
        }
    }
}
