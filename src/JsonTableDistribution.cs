using System;

/// <summary>
/// Birds per map: N rolls of 1..D plus X, times C * (initial power / max power)^K.
/// </summary>
[Serializable]
public class JsonTableDistribution
{
    public int ObjectDistFuncCoef_N;
    public int ObjectDistFuncCoef_D;
    public int ObjectDistFuncCoef_X;
    public float ObjectAdjustFuncCoef_C;
    public float ObjectAdjustFuncCoef_K;
}
