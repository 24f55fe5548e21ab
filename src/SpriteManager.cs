/*
 * Holds sprites shared by other components and loads the background layer sprites from Resources
 * in Start. Indices are zero-based and names one-based, so [0,1] in a depth 2 to 4 table loads
 * bg_depth_N_type_1to2. Depth 1 loads only the matching 1to1 and 2to2 names. Code reading these
 * tables, such as Map spawning, needs Start to have run first, and a missing resource leaves a
 * null entry.
 */
using UnityEngine;
using Spine.Unity;

public class SpriteManager : MonoSingleton<SpriteManager> 
{
	public Sprite[]	birdsSpr;
	public Sprite[] gumIconSpr;
	public Sprite[,] backgroundDepth2Spr = new Sprite[2, 2];
	public Sprite[,] backgroundDepth3Spr = new Sprite[2, 2];
	public Sprite[,] backgroundDepth4Spr = new Sprite[2, 2];
	
	public Sprite[] backgroundDepth1Spr = new Sprite[2];
	
	public Color BoostTextYellow;

	public Sprite[] cloudSpr;
	public SkeletonDataAsset[] birdSkeletonData;

    void Start () 
	{
		CachePrefabs();
	}

	void CachePrefabs()
	{
		backgroundDepth1Spr = new Sprite[2];
		backgroundDepth2Spr = new Sprite[2, 2];
		backgroundDepth3Spr = new Sprite[2, 2];
		backgroundDepth4Spr = new Sprite[2, 2];

		for(int i=0; i<2; i++)
		{
			backgroundDepth1Spr[i] = Resources.Load<Sprite>("bg_depth_1_type_" + (i+1) + "to" + (i+1));

			for(int j=0; j<2; j++)
			{
				backgroundDepth2Spr[i, j] = Resources.Load<Sprite>("bg_depth_2_type_" + (i+1) + "to" + (j+1));
				backgroundDepth3Spr[i, j] = Resources.Load<Sprite>("bg_depth_3_type_" + (i+1) + "to" + (j+1));
				backgroundDepth4Spr[i, j] = Resources.Load<Sprite>("bg_depth_4_type_" + (i+1) + "to" + (j+1));
			}
		}
	}
}
