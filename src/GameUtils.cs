/*
 * Static helpers for gameplay, shop and platform code, reading shared state from GameDataManager,
 * GamePlayManager, SpecDataManager and the DataManager tables. Two lookup tables live here:
 * per-bird visual specs keyed by bird index, and hand-placed map cells keyed by an "x:y" string.
 * CheckManualBirdSet's result fits GetObjectKindList directly, since 0 means no manual cell and so
 * triggers the table scan. The boost helpers derive thresholds from the current map index, so
 * their results change as play advances. No method here writes to the shared game state.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using StringBuilderExtention;
using System;

/// <summary>
/// Grid cell with its coordinates and an object type; the manual table stores the type that
/// CheckManualBirdSet returns.
/// </summary>
public class MapGrid
{
    public int x;
    public int y;
    public int type;

    public MapGrid(int x, int y, int type)
    {
        this.x = x;
        this.y = y;
        this.type = type;
    }
}

/// <summary>
/// Five per-bird float values, stored as given and read back through GetBirdSpec.
/// </summary>
public class BirdSpec
{
    public float offSetX;
    public float offSetY;
    public float radius;
    public float aniScale;
    public float sprScale;

    public BirdSpec(float offSetX, float offSetY, float radius, float aniScale, float sprScale)
    {
        this.offSetX = offSetX;
        this.offSetY = offSetY;
        this.radius = radius;
        this.aniScale = aniScale;
        this.sprScale = sprScale;
    }
}

public class GameUtils : MonoBehaviour
{
    /// <summary>
    /// Keys run 1 to 24 with no gaps; several keys hold identical values, such as 11 and 12 or 18
    /// and 19.
    /// </summary>
    public static Dictionary<int, BirdSpec> birdSpecs = new Dictionary<int, BirdSpec>
    {
         {1, new BirdSpec(0.06f, 0.15f, 0.4f, 0.8f, 0.45f)}
        ,{2, new BirdSpec(0.06f, 0f, 0.5f, 0.9f, 0.5f)}
        ,{3, new BirdSpec(0.13f, 0f, 0.6f, 1.1f, 0.7f)}
        ,{4, new BirdSpec(0.23f, 0f, 0.7f, 1.2f, 1f)}
        ,{5, new BirdSpec(0f, -0.14f, 0.8f, 0.5f, 1f)}
        ,{6, new BirdSpec(0f, 0.3f, 0.9f, 0.5f, 1.1f)}
        ,{7, new BirdSpec(0f, 0.38f, 1f, 0.6f, 1.5f)}
        ,{8, new BirdSpec(0f, 0.8f, 0.9f, 1f, 1f)}
        ,{9, new BirdSpec(0f, 0f, 1f, 0.8f, 0.4f)}
        ,{10, new BirdSpec(0f, 0.78f, 0.8f, 0.6f, 1f)}
        ,{11, new BirdSpec(0.27f, 0.78f, 0.9f, 0.6f, 1f)}
        ,{12, new BirdSpec(0.27f, 0.78f, 0.9f, 0.6f, 1f)}
        ,{13, new BirdSpec(0.21f, 0.86f, 0.9f, 0.6f, 1.2f)}
        ,{14, new BirdSpec(0f, 1.28f, 0.9f, 0.6f, 1f)}
        ,{15, new BirdSpec(0.06f, 0.73f, 0.8f, 0.6f, 1.2f)}
        ,{16, new BirdSpec(0.06f, 0.73f, 0.8f, 0.6f, 1f)}
        ,{17, new BirdSpec(0.93f, 1.37f, 1.1f, 0.6f, 2.5f)}
        ,{18, new BirdSpec(0.12f, 0.33f, 0.4f, 0.8f, 0.45f)}
        ,{19, new BirdSpec(0.12f, 0.33f, 0.4f, 0.8f, 0.45f)}
        ,{20, new BirdSpec(0.06f, 0f, 0.5f, 0.9f, 0.5f)}
        ,{21, new BirdSpec(0.06f, 0f, 0.5f, 0.9f, 0.5f)}
        ,{22, new BirdSpec(0.13f, 0f, 0.6f, 1.1f, 0.7f)}
        ,{23, new BirdSpec(0.13f, 0f, 0.6f, 1.1f, 0.7f)}
        ,{24, new BirdSpec(0.23f, 0f, 0.7f, 1.2f, 1f)}
    };

    /// <summary>
    /// Returns the shared spec object for the index, or null for any key outside 1 to 24, so
    /// callers must null-check before reading fields.
    /// </summary>
    public static BirdSpec GetBirdSpec(int index)
    {
        if (birdSpecs.ContainsKey(index))
        {
            return birdSpecs[index];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Each key is the cell's x and y joined by a colon, matching the MapGrid coordinates, so
    /// CheckManualBirdSet can build the key from grid numbers alone.
    /// </summary>
    public static Dictionary<string, MapGrid> manualMapGrids = new Dictionary<string, MapGrid>
    { 
        {"10:4", new MapGrid(10, 4, 7)}
        ,{"15:6", new MapGrid(15, 6, 7)}
        ,{"20:7", new MapGrid(20, 7, 17)}
        ,{"30:10", new MapGrid(30, 10, 17)}
        ,{"40:13", new MapGrid(40, 13, 17)}
        ,{"50:16", new MapGrid(50, 16, 17)}
        ,{"60:19", new MapGrid(60, 19, 17)}
        ,{"80:9", new MapGrid(80, 9, 10)}
        ,{"80:4", new MapGrid(80, 4, 10)}
        ,{"90:7", new MapGrid(90, 7, 10)}
        ,{"100:7", new MapGrid(100, 7, 10)}
        ,{"140:9", new MapGrid(140, 9, 13)}
        ,{"140:4", new MapGrid(140, 4, 13)}
        ,{"150:7", new MapGrid(150, 7, 13)}
    };

    /// <summary>
    /// Checks thresholds from highest to lowest so the first one the bird count meets wins; a count
    /// below the step-1 threshold gives 0.
    /// </summary>
    public static int GetBoostStep()
    {
        if (GameDataManager.birdCountForBoost >= GetBoostCount(3))
        {
            return 3;
        }
        else if (GameDataManager.birdCountForBoost >= GetBoostCount(2))
        {
            return 2;
        }
        else if (GameDataManager.birdCountForBoost >= GetBoostCount(1))
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// The threshold grows linearly with the current map index, then scales by step: 0.2 for step
    /// 1, 0.45 for step 2, and 1 for step 3 or any other value. For example, with map index 10 and
    /// factor 2 the base is 120, giving 24, 54 and 120. The cast truncates toward zero.
    /// </summary>
    public static int GetBoostCount(int step)
    {
        float basicFactor = 1f;
        if (step == 1)
        {
            basicFactor = 0.2f;
        }
        else if (step == 2)
        {
            basicFactor = 0.45f;
        }

        float k = SpecDataManager.GetBoostAddFactor();
        return (int)((100f + GamePlayManager.currentBulletGumMapIndex * k) * basicFactor);
    }

    /// <summary>
    /// Fraction of the full step-3 threshold reached; it is not clamped, so it passes 1 once the
    /// count exceeds that threshold.
    /// </summary>
    public static float GetBoostRatio()
    {
        return (float)GameDataManager.birdCountForBoost / (float)GetBoostCount(3);
    }

    /// <summary>
    /// Unix epoch in UTC, the base for both timestamp conversions below.
    /// </summary>
    static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public static int ConvertToTimestamp(DateTime value)
    { //from Python description: "Return the number of seconds (>= 0) after January 1, 1970"
        // Subtracting DateTime values ignores Kind, so a local-time argument is treated as if it
        // were UTC.
        TimeSpan elapsedTime = value - Epoch;
        // Truncates fractional seconds; dates before the epoch give negative results.
        return (int)elapsedTime.TotalSeconds;
    }



    /// <summary>
    /// AddSeconds keeps the UTC Kind of the epoch, so ToUniversalTime returns the value unchanged.
    /// </summary>
    public static DateTime UnixTimeStampToDateTime(double unixTimeStamp)
    {
        // Unix timestamp is seconds past epoch
        return Epoch.AddSeconds(unixTimeStamp).ToUniversalTime();
    }


    public static string GetThousandCommaText(int data)
    {
        // Groups thousands with the current culture's separator, so 1234567 becomes 1,234,567 and 0
        // stays 0.
        return string.Format("{0:#,##0}", data);
    }

    /// <summary>
    /// Grows 0.1 per weight step from 0.5 and caps at 2, reached at index 15; index 3 gives 0.8.
    /// Negative indices are not floored.
    /// </summary>
    public static float GetWeightScale(int weightIndex)
    {
        return Mathf.Min(2f, 0.5f + weightIndex*0.1f);
    }

    /// <summary>
    /// Screen aspect relative to 16:9, capped at 1 so only narrower screens shrink; a 4:3 screen
    /// gives 1.333 / 1.778 = 0.75.
    /// </summary>
    public static float GetScaleRatio()
    {
        float scaleRatio = ((float)Screen.width / (float)Screen.height) / (16f / 9f);
        if (scaleRatio > 1f)
        {
            scaleRatio = 1f;
        }

        return scaleRatio;
    }

    /// <summary>
    /// True as soon as any gum slot holds 0, meaning not yet possessed; an empty array returns
    /// false.
    /// </summary>
    public static bool CheckNewGum()
    {
        for (int i=0; i < GameDataManager.gumPossessArr.Length; i++)
        {
            if (GameDataManager.gumPossessArr[i] == 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Builds a one-based name with a fixed "gum0" prefix: equip index 0 gives "gum01", index 9
    /// gives "gum010".
    /// </summary>
    public static string GetCurrentGumSkinName()
    {
        return "gum0" + (GameDataManager.gumEquipIndex + 1);
    }

    
    public static float GetScaleValueForNoticeBird(int birdIndex)
    {
        return 1f;
    }

    /// <summary>
    /// Vertical offset per bird index; indices not listed, such as 0 or anything above 24, fall
    /// through to 0.
    /// </summary>
    public static float GetHeightValueForBirdDeadEffect(int birdIndex)
    {
        float fHeight = 0f;
        
        switch (birdIndex)
        {
            case 11:
            case 12:
            case 13:
            case 15:
            case 16:
                fHeight = -0.2f;
                break;
            case 1:
            case 14:
            case 17:
                fHeight = -0.1f;
                break;
            case 18:
            case 19:
                fHeight = -0.3f;
                break;
            case 2:
            case 20:
            case 21:
                fHeight = 0f;
                
                break;
            case 3:
            case 22:
            case 23:
                fHeight = 0f;

                break;
            case 4:
            case 24:
                fHeight = 0f;

                break;
            case 5:
                fHeight = 0f;
                break;
            case 6:
                fHeight = 0.42f;
                break;
            case 7:
                fHeight = 0.22f;
                break;
            case 8:
                fHeight = -0.2f;
                break;
            case 9:
                fHeight = 0f;
                break;
            case 10:
                fHeight = -0.25f;
                break;
        }

        return fHeight;
    }

    /// <summary>
    /// Scale per bird index, defaulting to 0.6 for indices not listed, which covers 10 to 17.
    /// </summary>
    public static float GetScaleValueForBirdDeadEffect(int birdIndex, int weightIndex)
    {
        float fScaleValue = 0.6f;
        
        switch (birdIndex)
        {
            case 1:
            case 18:
            case 19:
                fScaleValue = 0.8f;
                break;
            case 2:
            case 20:
            case 21:
                fScaleValue = 0.9f;
                break;
            case 3:
            case 22:
            case 23:
                fScaleValue = 1.1f;
                break;
            case 4:
            case 24:
                fScaleValue = 1.2f;
                break;
            case 5:
                fScaleValue = 0.5f;
                break;
            case 6:
                fScaleValue = 0.5f;
                break;
            case 7:
                fScaleValue = 0.6f;
                break;
            case 8:
                fScaleValue = 0.4f;
                break;
            case 9:
                fScaleValue = 0.5f;
                break;
        }

        return fScaleValue;
    }

    /// <summary>
    /// Unit vector on the XY plane with z fixed at 0: radian 0 gives (1, 0, 0).
    /// </summary>
    public static Vector3 RadianToVector3(float radian)
    {
        return new Vector3((float)Math.Cos(radian), (float)Math.Sin(radian), 0f);
    }

    public static Vector3 DegreeToVector3(float degree)
    {
        return RadianToVector3(degree * Mathf.Deg2Rad);
    }

    /// <summary>
    /// Same direction as the one-argument overload, scaled by length; a negative length points it
    /// the opposite way.
    /// </summary>
    public static Vector3 DegreeToVector3(float degree, float length)
    {
        return RadianToVector3(degree * Mathf.Deg2Rad) * length;
    }


    /// <summary>
    /// Uses the globally configured market.
    /// </summary>
    public static string GetStoreMarket()
    {
        return GetStoreMarket(GlobalSetting.storeMarket);
    }

    /// <summary>
    /// GooglePlay and any market not matched both map to "android".
    /// </summary>
    public static string GetStoreMarket(StoreMarket storeMarket)
    {
        if (storeMarket == StoreMarket.AmazonStore)
        {
            return "amazon";
        }
        else if (storeMarket == StoreMarket.GooglePlay)
        {
            return "android";
        }
        else if (storeMarket == StoreMarket.AppStore)
        {
            return "ios";
        }
        else if (storeMarket == StoreMarket.OneStore)
        {
            return "onestore";
        }
        else
        {
            return "android";
        }
    }

    /// <summary>
    /// Random.Range with int bounds excludes the upper one, so the roll is 0 to 3 and passes one
    /// time in four; the cell must also sit at x of at least 70 and y above 3. The roll is drawn
    /// even when the cell fails, so each call advances the random sequence.
    /// </summary>
    public static bool CheckIfNeedWeight(int mapGridX, int mapGridY)
    {
        bool result = false;
        int random = UnityEngine.Random.Range(0, 4);

        if (random == 0)
        {
            if (mapGridX >= 70 && mapGridY > 3)
            {
                result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Looks for a hand-placed cell at x - 1, x and x + 1 on the same row, in that order, returning
    /// the first match's type or 0. For example, (81, 9) tries "80:9" first and returns 10.
    /// </summary>
    public static int CheckManualBirdSet(int mapGridX, int mapGridY)
    {
        StringBuilder sb = new StringBuilder();

        for (int i = -1; i < 2; i++)
        {
            sb.Append(mapGridX + i);
            sb.Append(":");
            sb.Append(mapGridY);

            if (manualMapGrids.ContainsKey(sb.ToString()))
            {
                return manualMapGrids[sb.ToString()].type;
            }

            // Reset so the next key is not appended to this one.
            sb.Clear();
        }

        return 0;
    }

    /// <summary>
    /// A nonzero manualedType skips the table and returns just that type; 0 collects every object
    /// key whose inclusive X and Y grid ranges contain the cell, in dictionary enumeration order,
    /// and can return an empty list.
    /// </summary>
    public static List<int> GetObjectKindList(int mapGridX, int mapGridY, int manualedType)
    {
        List<int> result = new List<int>();

        if (manualedType == 0)
        {
            Dictionary<int, JsonTableObjects>.Enumerator e = MonoSingleton<DataManager>.Instance.DBDatas.dicObjects.GetEnumerator();

            while (e.MoveNext())
            {
                if (mapGridX >= e.Current.Value.MinGridCountX && mapGridX <= e.Current.Value.MaxGridCountX
                    && mapGridY >= e.Current.Value.MinGridCountY && mapGridY <= e.Current.Value.MaxGridCountY)
                {
                    result.Add(e.Current.Key);
                }
            }
        }
        else
        {
            result.Add(manualedType);
        }

        return result;
    }

    /// <summary>
    /// Rolls N dice with D faces each, adds X, then scales by C times (initial power / max power)
    /// to the K and truncates. For example N 2, D 6, X 3 gives 5 to 15; a total of 11 with C 1, K 1
    /// and a power ratio of 0.5 yields 5.
    /// </summary>
    public static int GetObjectCountPerMap()
    {
        int N_ObjectDistFuncCoef = MonoSingleton<DataManager>.Instance.DBDatas.distribution.ObjectDistFuncCoef_N;
        int D_ObjectDistFuncCoef = MonoSingleton<DataManager>.Instance.DBDatas.distribution.ObjectDistFuncCoef_D;
        int X_ObjectDistFuncCoef = MonoSingleton<DataManager>.Instance.DBDatas.distribution.ObjectDistFuncCoef_X;

        int objCountPerMapBasic = 0;
        for (int i = 0; i < N_ObjectDistFuncCoef; i++)
        {
            // The int upper bound is exclusive, hence D + 1 so each roll covers 1 to D; an N of 0
            // or less skips the loop.
            objCountPerMapBasic += UnityEngine.Random.Range(1, D_ObjectDistFuncCoef + 1);            
        }
        objCountPerMapBasic += X_ObjectDistFuncCoef;

        float bottomPow = MonoSingleton<DataManager>.Instance.DBDatas.header.InitialSpitPower;
        float topPow = SpecDataManager.GetMaxPower();
        float C_ObjectAdjustFuncCoef = MonoSingleton<DataManager>.Instance.DBDatas.distribution.ObjectAdjustFuncCoef_C;
        float K_ObjectAdjustFuncCoef = MonoSingleton<DataManager>.Instance.DBDatas.distribution.ObjectAdjustFuncCoef_K;
        float factor = C_ObjectAdjustFuncCoef * Mathf.Pow((bottomPow / topPow), K_ObjectAdjustFuncCoef);

        return (int)(objCountPerMapBasic * factor);
    }
}
