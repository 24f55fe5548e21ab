/*
 * Fills one background map segment with pooled sprites and birds, and returns them to the "Game"
 * pool when disabled. SetBackground stores the segment's indices and calls SpawnMapObjects, which
 * picks layers by heightIndex. Height 0 gets depth 1 and 2 backgrounds, heights up to 3 get
 * clouds, and higher segments get stars; depth 3 and 4 content appears only on even indices. Birds
 * are then laid out on a column grid for segments past the no-object count and above height 0.
 * Every spawned object is kept in a field, array or list so that DespawnMapObjects, run from
 * OnDisable, can return it.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Map : MonoBehaviour
{
    public GameObject[]	planetDepth2;
	public GameObject[]	planetDepth3;
	public GameObject[]	cloudDepth3;
	public GameObject[]	cloudDepth4;
	public GameObject[]	stars;
	
	public GameObject backGroundDepth1;
	public GameObject backGroundDepth2;
	public GameObject backGroundDepth3;
	public GameObject backGroundDepth4;

	public List<GameObject> birds;

    /// <summary>
    /// These copy the SetBackground arguments: index parity gates depth 3 and 4 content, and
    /// heightIndex picks the layer set.
    /// </summary>
    public int index;
    public int zeroBasedCurIndex;
	public int zeroBasedNextIndex;
	public int zeroBasedNextIndexForDepth3n4;
	public int heightIndex;
	

    public Transform backGroundDepth1Root;
    public Transform backGroundDepth2Root;
    public Transform backGroundDepth3Root;
    public Transform backGroundDepth4Root;
    public Transform birdsRoot;

	public void SetBackground(int index, int zeroBasedCurIndex, int zeroBasedNextIndex, int zeroBasedNextIndexForDepth3n4, int heightIndex)
	{
        this.index = index;
        this.zeroBasedCurIndex = zeroBasedCurIndex;
        this.zeroBasedNextIndex = zeroBasedNextIndex;
		this.zeroBasedNextIndexForDepth3n4 = zeroBasedNextIndexForDepth3n4;
		this.heightIndex = heightIndex;

        SpawnMapObjects();
	}

	void SpawnMapObjects()
	{
		// Reallocated on every spawn, so objects still held in the old arrays must already be
		// despawned, as OnDisable does; stars has three slots but at most two are filled.
		cloudDepth3 = new GameObject[1];
		cloudDepth4 = new GameObject[1];
		stars 		= new GameObject[3];

		// Only height 0 gets the depth 1 and 2 backgrounds; heights 1 to 3, and any negative
		// value, get clouds only; anything above 3 gets stars.
		if(heightIndex == 0)
		{
			GameObject bg1 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundDepth1CompatiblePrefab).gameObject;
			// The depth 1 sprite depends on the current type only; depth 2 on current and next,
			// e.g. [0,1] is the type 1 to 2 sprite.
			bg1.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.backgroundDepth1Spr[zeroBasedCurIndex];
			bg1.transform.SetParent(backGroundDepth1Root);
            bg1.transform.localScale	 			= new Vector3(32f, 1f, 1f);
			bg1.transform.localPosition 			= new Vector3(0f, -4.27f, 0f);
			backGroundDepth1 = bg1;

			GameObject bg2 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundDepth2CompatiblePrefab).gameObject;
			bg2.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.backgroundDepth2Spr[zeroBasedCurIndex, zeroBasedNextIndex];
			bg2.transform.SetParent(backGroundDepth2Root);
			bg2.transform.localScale	 			= new Vector3(1f, 1f, 1f);
			bg2.transform.localPosition 			= new Vector3(0f, -1.65f, 0f);
			backGroundDepth2 = bg2;

            // Depth 3 and 4 content exists only on even indices, so odd segments at height 0 show
            // just the depth 1 and 2 layers.
            if(index%2==0)
			{
				GameObject bg3 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundDepth3CompatiblePrefab).gameObject;
                bg3.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.backgroundDepth3Spr[zeroBasedCurIndex, zeroBasedNextIndexForDepth3n4];
				bg3.transform.SetParent(backGroundDepth3Root);
				bg3.transform.localScale	 			= new Vector3(2f, 2f, 1f);
                bg3.transform.localPosition 			= new Vector3(5.12f, -4.25f, 0);
				backGroundDepth3 = bg3;

				// Integer Random.Range excludes its maximum: x is in -5..14, y in 11..29, and the
				// sprite index in 0..2, so cloudSpr needs at least three entries.
				int x3 = UnityEngine.Random.Range(-5, 15);
                int y3 = UnityEngine.Random.Range(11, 30);

                int spriteTypeIndex3 = UnityEngine.Random.Range(0, 3);
                GameObject cloud3 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundCloudCompatiblePrefabs).gameObject;
	            cloud3.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.cloudSpr[spriteTypeIndex3];
	            cloud3.transform.SetParent(backGroundDepth3Root);
	            cloud3.transform.localScale = new Vector3(2f, 2f, 2f);
	            cloud3.transform.localPosition = new Vector3(x3, y3, 0f);
				// Depth 3 clouds draw at order 7, above the depth 4 clouds at order 6.
				cloud3.GetComponent<SpriteRenderer>().sortingOrder = 7;
				cloudDepth3[0] = cloud3;
			}

			if(index%2==0)
			{
				// The depth 4 background uses the same sprite indices and local position as depth
				// 3, but under its own root.
				GameObject background4 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundDepth4CompatiblePrefab).gameObject;
                background4.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.backgroundDepth4Spr[zeroBasedCurIndex, zeroBasedNextIndexForDepth3n4];
				background4.transform.SetParent(backGroundDepth4Root);
				background4.transform.localScale = new Vector3(2f, 2f, 2f);
                background4.transform.localPosition = new Vector3(5.12f, -4.25f, 0);
				backGroundDepth4 = background4;

				// This cloud sits at x 0 with y in 15..29 and no depth offset.
				int y4 = UnityEngine.Random.Range(15, 30);
                int spriteTypeIndex4 = UnityEngine.Random.Range(0, 3);
				GameObject cloud4 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundCloudCompatiblePrefabs).gameObject;
				cloud4.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.cloudSpr[spriteTypeIndex4];
				cloud4.transform.SetParent(backGroundDepth4Root);
				cloud4.transform.localScale = new Vector3(2f, 2f, 2f);
				cloud4.transform.localPosition = new Vector3(0f, y4, 0f);
				cloud4.GetComponent<SpriteRenderer>().sortingOrder = 6;
				cloudDepth4[0] = cloud4;
			}
		}
		else if(heightIndex <= 3)
		{
			if(index%2==0)
			{
                int x3 = UnityEngine.Random.Range(-5, 15);
                int y3 = UnityEngine.Random.Range(11, 30);
                int spriteTypeIndex3 = UnityEngine.Random.Range(0, 3);
                GameObject cloud3 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundCloudCompatiblePrefabs).gameObject;
	            cloud3.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.cloudSpr[spriteTypeIndex3];
	            cloud3.transform.SetParent(backGroundDepth3Root);
	            cloud3.transform.localScale = new Vector3(2f, 2f, 2f);
	            cloud3.transform.localPosition = new Vector3(x3, y3, 0f);
                cloud3.GetComponent<SpriteRenderer>().sortingOrder = 7;
                cloudDepth3[0] = cloud3;
			}

			if(index%2==0)
			{
                int y4 = UnityEngine.Random.Range(15, 30);
                // Unlike the height-0 cloud, this cloud also gets a random depth offset, with z in
                // 10..49.
                int z4 = UnityEngine.Random.Range(10, 50);
                int spriteTypeIndex4 = UnityEngine.Random.Range(0, 3);
                GameObject cloud4 = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.backgroundCloudCompatiblePrefabs).gameObject;
                cloud4.GetComponent<SpriteRenderer>().sprite = MonoSingleton<SpriteManager>.Instance.cloudSpr[spriteTypeIndex4];
                cloud4.transform.SetParent(backGroundDepth4Root);
                cloud4.transform.localScale = new Vector3(2f, 2f, 2f);
                cloud4.transform.localPosition = new Vector3(0f, y4, z4);
                cloud4.GetComponent<SpriteRenderer>().sortingOrder = 6;
                cloudDepth4[0] = cloud4;
			}
		}
		else
		{
			if(index%2==0)
			{
				// Two stars fill slots 0 and 1, each placed at a random y in 15..29 and z in
				// 5..49.
				for(int i=0; i<2; i++)
				{
                    int y4 = UnityEngine.Random.Range(15, 30);
                    int z4 = UnityEngine.Random.Range(5, 50);
					GameObject star = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.starPrefab).gameObject;
					star.transform.SetParent(backGroundDepth4Root);
					star.transform.localScale = new Vector3(2f, 2f, 2f);
					star.transform.localPosition = new Vector3(0f, y4, z4);
					star.GetComponent<SpriteRenderer>().sortingOrder = 6;
					stars[i] = star;
				}
			}
		}

        // Segments up to the table's ConstantGridCountNoObject get no birds, and neither does any
        // segment at height 0 or below.
        if(index <= MonoSingleton<DataManager>.Instance.DBDatas.header.ConstantGridCountNoObject)
        {
            return;
        }

        if(heightIndex <= 0)
            return; 

        int manualSetBirdingIndex = GameUtils.CheckManualBirdSet(index, heightIndex);

		// Type list values are one-based bird types, and an empty list means no birds for this
		// segment.
		List<int> birdTypeList = GameUtils.GetObjectKindList(index, heightIndex, manualSetBirdingIndex);
		if(birdTypeList.Count <= 0)
			return;

		int spawnCount = 0;
		int spawnMaxCount = GameUtils.GetObjectCountPerMap();

		// A manual bird setting forces 7 birds, but the low-height window below is checked later
		// and wins, giving 5.
		if(manualSetBirdingIndex!= 0)
			spawnMaxCount = 7;

		if(heightIndex <= 2 && index >= 8 && index <= 50)
			spawnMaxCount = 5;

		// For example, if maxLineInColumn were 3 and spawnMaxCount 7, columnLength is 7/3+1 = 3,
		// giving 9 slots: columns 0 and 1 fill, and column 2 stops after one bird. An exact
		// multiple, such as 6, still adds an empty column.
		int columnLength = (spawnMaxCount / GameDefine.maxLineInColumn) + 1;
        int maxLineInColumn = GameDefine.maxLineInColumn;

		float addXgap = 2f;
		float addYgap = 3f;

		// This picks which spawn slot, 0..spawnMaxCount-1, may become the weighted bird.
		int weightIndex = UnityEngine.Random.Range(0, spawnMaxCount);

		for(int x=0; x<columnLength; x++)
		{
			for(int y=0; y<maxLineInColumn; y++)
			{
				// Stops at spawnMaxCount birds. The grid itself also caps the count at
				// columnLength*maxLineInColumn.
				if(spawnCount >= spawnMaxCount)
					return;

				int birdTypeIndex = 0;
				if(birdTypeList.Count > 0)
				{
					int listIndex = UnityEngine.Random.Range(0, birdTypeList.Count);
					// The one-based list value becomes zero-based here; Init later receives it
					// plus one.
					birdTypeIndex = birdTypeList[listIndex]-1;		
				}

				// At the chosen slot, and only when CheckIfNeedWeight agrees, the type is forced
				// to zero-based 7, which reaches Init as 8.
				if(spawnCount == weightIndex && GameUtils.CheckIfNeedWeight(index, heightIndex))
				{
					birdTypeIndex = 7;
				}

				GameObject birdObj = PoolManager.Pools["Game"].Spawn(MonoSingleton<BackgroundManager>.Instance.birdCompatiblePrefab).gameObject;
				birdObj.GetComponent<Bird>().Init (this, birdTypeIndex + 1);
				birdObj.transform.SetParent(birdsRoot);
				birdObj.transform.localScale	 			= new Vector3(1f, 1f, 1f);
				// The grid is centred horizontally: with 3 columns and 2-unit gaps, x is -3, -1
				// and 1. Rows sit 3 units apart, around a base height of 12.3.
				birdObj.transform.localPosition 			= new Vector3(x * addXgap - columnLength * 0.5f * addXgap, y * addYgap + 12.3f - maxLineInColumn * 0.5f * addYgap, 0f);
				birds.Add(birdObj);

				spawnCount++;
			}
		}
	}

	void DespawnMapObjects()
	{
		// If the "Game" pool no longer exists, nothing is despawned and the references are left as
		// they are.
		if(PoolManager.Pools.ContainsKey("Game") == true)
		{
			if(backGroundDepth1 != null)
			{
				PoolManager.Pools["Game"].Despawn(backGroundDepth1.transform);
				// Each reference is nulled after despawning, so a second call cannot return the
				// same object twice.
				backGroundDepth1 = null;
			}
	        
			if(backGroundDepth2 != null)
			{
				PoolManager.Pools["Game"].Despawn(backGroundDepth2.transform);
				backGroundDepth2 = null;
			}
			
			if(backGroundDepth3 != null)
			{
				PoolManager.Pools["Game"].Despawn(backGroundDepth3.transform);
				backGroundDepth3 = null;
			}
			
			if(backGroundDepth4 != null)
			{
				PoolManager.Pools["Game"].Despawn(backGroundDepth4.transform);
				backGroundDepth4 = null;
			}

			if(cloudDepth3 != null)
			{
				for(int i=0; i<cloudDepth3.Length; i++)
				{
					if(cloudDepth3[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(cloudDepth3[i].transform);
						cloudDepth3[i] = null;
					}
				}
			}

			if(cloudDepth4 != null)
			{
				for(int i=0; i<cloudDepth4.Length; i++)
				{
					if(cloudDepth4[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(cloudDepth4[i].transform);
						cloudDepth4[i] = null;
					}
				}
			}

			if(stars != null)
			{
				for(int i=0; i<stars.Length; i++)
				{
					if(stars[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(stars[i].transform);
						stars[i] = null;
					}
				}
			}

			if(planetDepth2 != null)
			{
				for(int i=0; i<planetDepth2.Length; i++)
				{
					if(planetDepth2[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(planetDepth2[i].transform);
						planetDepth2[i] = null;
					}
				}
			}

			if(planetDepth3 != null)
			{
				for(int i=0; i<planetDepth3.Length; i++)
				{
					if(planetDepth3[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(planetDepth3[i].transform);
						planetDepth3[i] = null;
					}
				}
			}

			if(birds != null)
			{
				for(int i=0; i<birds.Count; i++)
				{
					if(birds[i] != null)
					{
						PoolManager.Pools["Game"].Despawn(birds[i].transform);
					}
				}
				// The bird list is cleared as a whole rather than nulled entry by entry, so the
				// next spawn starts from an empty list.
				birds.Clear();
			}
		}
	}

	/// <summary>
	/// Disabling returns every tracked object to the pool; SetBackground must run again to
	/// repopulate the segment.
	/// </summary>
	void OnDisable()
	{
		DespawnMapObjects();
	}
}
