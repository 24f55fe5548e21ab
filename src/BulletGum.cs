/*
 * Controls the flying gum. It collects birds it touches, sizes its collider from flight distance
 * and bird count, and applies drag and weight forces each physics step. Boost stores a step that
 * updateBoost pushes until a velocity target ends it, and step 3 passes through a braking step 9.
 * On ground contact the gum records the distance, resets the timer that Bird checks, and
 * DetachBirdsFromGum throws its birds outward.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
public class BulletGum : MonoBehaviour
{
	public GameObject[] tailEffsPrefabs;

	public GameObject tailEff;

	public Transform gumRoofEffectRoot;

	public CircleCollider2D circleCol;

	public SkeletonAnimation skeletonAnimation;

	public List<GameObject> birdList = new List<GameObject>();

	private Vector3 collisionPos = Vector3.zero;

	public int boostStep;

	public int weightCount;

	/// <summary>
	/// The x speed that step 3 must reach, together with its y target, before it switches to step
	/// 9.
	/// </summary>
	private float limitVeloXForStep3 = 220f;

	public GameObject effBooster3;

	public GameObject effGumOmg;

    /// <summary>
    /// boostStep3 timing: boostTime climbs back to this limit after a step-3 boost. While it is
    /// below the limit, caught birds add nothing to birdCountForBoost. The same value also caps the
    /// roof effect scale.
    /// </summary>
    private const float boostLimitTime = 1.5f;
	private float boostTime = boostLimitTime;

	/// <summary>
	/// A step outside 1..8 returns after only resetting weightCount and hiding the tutorial. The
	/// local boostStep shadows the field until it is copied. The actual push is applied per physics
	/// step by updateBoost, which acts only on steps 1..3 and 9.
	/// </summary>
	public void Boost()
    {
		Debug.Log("Boost !!!");
		weightCount = 0;
		int boostStep = GameUtils.GetBoostStep();
		MonoSingleton<UIManager>.Instance.TurnOffTutorialBoost();
		if (boostStep <= 0 || boostStep >= 9) return;
		this.boostStep = boostStep;

		AppEventManager.m_TempBox.countBoostUsed++;
		MonoSingleton<AppEventManager>.Instance.SendAppEventBoosterUsed(this.boostStep);

		GameDataManager.birdCountForBoost = 0;
		var angle = 90;
		var rad = angle * Mathf.Deg2Rad;
		Vector2 forceVec = new Vector3(Mathf.Cos(rad), Mathf.Sin(rad));

		float boostPower = 3500;
		forceVec.x *= boostPower;
		forceVec.y *= boostPower;



		if(boostStep == 3)
        {
			effBooster3.SetActive(true);
			MonoSingleton<EffectManager>.Instance.SpawnStep3CameraEff();

			MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_booster);
			// Zeroing boostTime opens the 1.5 s window in which catches are not counted toward
			// birdCountForBoost.
			boostTime = 0;
        }
		else if(boostStep == 1)
        {
			MonoSingleton<EffectManager>.Instance.SpawnBoostStep1Eff(transform.position);
			MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.vox_omg);
        }
		else if (boostStep == 2)
		{
			MonoSingleton<EffectManager>.Instance.SpawnBoostStep1Eff(transform.position);
			MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.vox_wtf);
		}
		DetachBirdWhenBoost();
		StartCoroutine(processBoost());
	}

	/// <summary>
	/// Three seconds after any accepted boost, hides the step-3 and step-1 effects whichever step
	/// was used.
	/// </summary>
	private IEnumerator processBoost()
	{
        yield return new WaitForSeconds(3f);
		effBooster3.SetActive(false);
		MonoSingleton<EffectManager>.Instance.DespawnStep3CameraEff();
		MonoSingleton<EffectManager>.Instance.DespawnBoostStep1Eff();
	}

	/// <summary>
	/// Each bird gets a disabled collider, a new Rigidbody2D and a force of 500 times its offset
	/// from the gum, so a bird 0.5 to the right gets 250 on x. It despawns one second later.
	/// </summary>
	public void DetachBirdWhenBoost()
	{
		if (birdList.Count > 0)
		{
			for (int i = 0; i < birdList.Count; i++)
			{
				birdList[i].transform.SetParent(MonoSingleton<GamePlayManager>.Instance.detachedBirdsRoot);
				birdList[i].GetComponent<CircleCollider2D>().enabled = false;
				birdList[i].GetComponent<CircleCollider2D>().isTrigger = false;
				birdList[i].AddComponent<Rigidbody2D>();
				birdList[i].GetComponent<Bird>().DespawnItselfAfterDelay();
				Vector3 position = birdList[i].transform.position;
				Vector3 forceVec = new Vector3((position.x - transform.position.x) * 500f, (position.y - transform.position.y) * 500f);
				birdList[i].GetComponent<Rigidbody2D>().AddForce(forceVec);
			}

			birdList.Clear();
		}
	}

    public void RefreshGumSkin()
    {
		skeletonAnimation.skeleton.SetSkin(GameUtils.GetCurrentGumSkinName());
		Debug.Log("GUMGUGMGUGMGUGM 222222 / " + GameUtils.GetCurrentGumSkinName());
    }

	/// <summary>
	/// Replaces the tail effect with the prefab at the equipped gum index. An index past the array
	/// leaves no tail.
	/// </summary>
	public void RefreshTailEff()
	{
		if (tailEff != null)
		{
			Destroy(tailEff);
		}
		var equipIndex = GameDataManager.gumEquipIndex;
		if (equipIndex < tailEffsPrefabs.Length)
		{
			tailEff = GameObject.Instantiate(tailEffsPrefabs[equipIndex]);
			tailEff.transform.SetParent(transform);
			tailEff.transform.localPosition = Vector3.zero;
			tailEff.transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// A caught bird becomes a child of the gum with its collider off, so it rides along and cannot
	/// trigger again. Outside the step-3 window it adds its coin value plus 4 to birdCountForBoost,
	/// with its one-based index shifted to zero-based and floored at 0.
	/// </summary>
	public void AddBird(GameObject bird)
	{
		bird.GetComponent<Bird>().DetachFromMap();
		bird.GetComponent<CircleCollider2D>().enabled = false;
		bird.transform.SetParent(transform);
		birdList.Add(bird);

		MonoSingleton<EffectManager>.Instance.SpawnWtfEff(transform.position);

		if (boostTime >= boostLimitTime)
        {
			int birdIndex = Mathf.Max(0, bird.GetComponent<Bird>().birdIndex - 1);
			int birdCoin = SpecDataManager.GetBirdEarnCoin(birdIndex, 1);
			GameDataManager.birdCountForBoost += birdCoin + 4;
		}
	}

	/// <summary>
	/// A bird with index 8 plays no pickup sound and raises weightCount, which adds a downward
	/// force of 20 per unit each physics step.
	/// </summary>
	private void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.GetComponent<Bird>().birdIndex != 8)
		{
			MonoSingleton<SoundManager>.Instance.PlaySound(SoundType.sfx_get);
			AddBird(coll.gameObject);
		}
		else if(coll.GetComponent<Bird>().birdIndex == 8)
        {
			AddBird(coll.gameObject);
			weightCount++;
        }
	}

	/// <summary>
	/// Ground contact records the final distance and zeroes the shared timer that Bird compares
	/// against 1.
	/// </summary>
	private void OnCollisionEnter2D(Collision2D coll)
	{
		if (coll.gameObject.tag == "Ground")
		{
			collisionPos = coll.transform.position;
			GameDataManager.distance = MonoSingleton<GamePlayManager>.Instance.GetFlyDistance();
			GamePlayManager.timeAfterColiision = 0f;
			MonoSingleton<GamePlayManager>.Instance.DestroyFireBullet();
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Each bird gets a solid collider and a continuous-collision body and has a 50% chance to show
	/// its death effect at once. It is pushed by 50 times its offset from a point 0.5 below the
	/// contact, so a bird level with the contact gets 25 on y.
	/// </summary>
	public void DetachBirdsFromGum()
	{
		Debug.Log("@@@@@@@@ DetachBirds / birdList.Count //// " + birdList.Count);
		if (birdList.Count > 0)
		{
			for (int i = 0; i < birdList.Count; i++)
			{
				birdList[i].transform.SetParent(MonoSingleton<GamePlayManager>.Instance.detachedBirdsRoot);
				birdList[i].GetComponent<CircleCollider2D>().enabled = true;
				birdList[i].GetComponent<CircleCollider2D>().isTrigger = false;
				birdList[i].AddComponent<Rigidbody2D>();
				birdList[i].GetComponent<Rigidbody2D>().collisionDetectionMode = CollisionDetectionMode2D.Continuous;
				int value = UnityEngine.Random.Range(0, 2);
				if (value == 0)
				{
					birdList[i].GetComponent<Bird>().ShowDeadAni();
				}
				Vector3 position = birdList[i].transform.position;

				Vector3 forceVec = new Vector3((position.x - collisionPos.x) * 50f, (position.y - (collisionPos.y - 0.5f)) * 50f);
				birdList[i].GetComponent<Rigidbody2D>().AddForce(forceVec);
				MonoSingleton<GamePlayManager>.Instance.detachedBirdList.Add(birdList[i]);
			}

			birdList.Clear();
		}
	}

	/// <summary>
	/// size = 0.25 + distance * 0.005, capped at 0.4 * sqrt(birds), then clamped to 0.35..13.5. At
	/// distance 100 with 4 birds, size is 0.75 and the radius is 0.6. With no birds the cap is 0, so
	/// size becomes 0.35.
	/// </summary>
	private void updataBulletGumSize()
	{
		var size = 0.25f + MonoSingleton<GamePlayManager>.Instance.GetFlyDistance() * 0.005f;

		float maxSizeForBirds = Mathf.Sqrt(birdList.Count) * 0.4f;
		if (size > maxSizeForBirds)
		{
			size = maxSizeForBirds;
		}

		if (size < 0.35f)
		{
			size = 0.35f;
		}
		else if (size > 13.5f)
		{
			size = 13.5f;
		}

		// The roof effect follows size but stays within 0.9..1.5.
		float roofScale = size;
		if (roofScale < 0.9f)
		{
			roofScale = 0.9f;
		}
		else if (roofScale > boostLimitTime)
		{
			roofScale = boostLimitTime;
		}

		circleCol.radius = 0.8f * size;
		gumRoofEffectRoot.localScale = new Vector3(roofScale, roofScale, roofScale);
	}

	private void updateFlyDistance()
	{
		GameDataManager.distance = MonoSingleton<GamePlayManager>.Instance.GetFlyDistance();
	}

	/// <summary>
	/// While unweighted, fall speed is capped at 40. Above the database threshold, each axis gets a
	/// drag force of minus its velocity times the factor, so x speed 100 with factor 0.5 gives -50.
	/// The y drag uses the capped value.
	/// </summary>
	private void updateAdjustAirResistance()
	{
		Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
		float minPointForAirResistance = MonoSingleton<DataManager>.Instance.DBDatas.header.MinAirResistancePoint;
		float AirResistanceFactor = MonoSingleton<DataManager>.Instance.DBDatas.header.AirResistanceFactor;
        if (velocity.y < -40f && weightCount == 0)
		{
			velocity.y = -40f;
			GetComponent<Rigidbody2D>().velocity = velocity;
		}
		if (Mathf.Abs(velocity.x) > minPointForAirResistance)
		{
			var force = new Vector2(-velocity.x * AirResistanceFactor, 0f);
			GetComponent<Rigidbody2D>().AddForce(force);
		}
		if (Mathf.Abs(velocity.y) > minPointForAirResistance)
		{
			var force = new Vector2(0f, -velocity.y * AirResistanceFactor);		
			GetComponent<Rigidbody2D>().AddForce(force);
		}
		if (weightCount > 0)
		{
			var force = new Vector2(0f, -20 * weightCount);
			GetComponent<Rigidbody2D>().AddForce(force);
		}
	}

	private void FixedUpdate()
	{
		fixedUpdateCountBoostStep3Time();
		updateAdjustAirResistance();
		updateBoost();
	}

	/// <summary>
	/// Steps 1 and 2 push up by 150 or 400 until y speed reaches 10 or 25. Step 3 pushes (1200,
	/// 500), or nothing when speed exceeds 300, until x speed is at least 220 and y speed is above
	/// 15. On the frame a step ends, the upward default of 400 is still applied.
	/// </summary>
	private void updateBoost()
    {
		if (boostStep >= 1 && boostStep <= 3)
		{
			var defaultBoostAdditivePower = 400f;
			Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
			var endVeloY = 30f;

			if (boostStep == 1)
			{
				endVeloY = 10f;
				defaultBoostAdditivePower = 150;
			}
			else if (boostStep == 2)
            {
				endVeloY = 25f;
            }
			else if (boostStep == 3)
            {
				endVeloY = 15f;
            }

			if (boostStep >= 1 && boostStep <= 2)
            {
				if (velocity.y >= endVeloY)
				{
					boostStep = 0;
					Debug.Log(":::::::::::::::::::::::::::::::::::: END ");
				}
			}
			else if (boostStep == 3 && velocity.x >= limitVeloXForStep3 && velocity.y > endVeloY)
            {
				boostStep = 9;
				Debug.Log(":::::::::::::::::::::::::::::::::::: END 3333 ");
            }

			Vector2 force = new Vector2(0f, defaultBoostAdditivePower);
			if (boostStep == 3)
            {
				var x = 1200f;
				var y = 500f;
				if (velocity.magnitude > 300) { x = 0; y = 0; }
				force = new Vector2(x, y);
			}
			GetComponent<Rigidbody2D>().AddForce(force);
			GetComponent<Rigidbody2D>().AddTorque(0.02f);
		}
		else if (boostStep == 9)
		{
			var additivePower = 300f;
			var velocity = GetComponent<Rigidbody2D>().velocity;

            if (velocity.x >= 70f)
            {
				Vector2 force = new Vector2(-additivePower, 0f);
				GetComponent<Rigidbody2D>().AddForce(force);
			}
            else
            {
				boostStep = 0;
            }
		}
	}

    private void fixedUpdateCountBoostStep3Time()
    {
        if (boostTime < boostLimitTime)
        {
            boostTime += Time.fixedDeltaTime;
        }
        else
        {
            boostTime = boostLimitTime;
        }
    }


    private void updateCountBoostStep3Time()
	{
        if (boostTime < boostLimitTime)
        {
            boostTime += Time.deltaTime;
        }
        else
        {
            boostTime = boostLimitTime;
        }
    }

    /// <summary>
    /// Size and distance are refreshed every frame. The U key cycles the static cheatBoostStep
    /// through 1, 2 and 3.
    /// </summary>
    private void Update()
	{
		updataBulletGumSize();
		updateFlyDistance();

		if(Input.GetKeyDown(KeyCode.U))
        {
			cheatBoostStep++;
			if(cheatBoostStep > 3)
            {
				cheatBoostStep = 1;
            }
			Debug.Log("@@@@@@@@@@@@ / cheatBoostStep / " + cheatBoostStep);
        }
	}

	public static int cheatBoostStep = 1;
}
