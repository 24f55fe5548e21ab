using System;
using System.Collections.Generic;

/// <summary>
/// One bird kind. Row columns: [id, CoinBonus, MinGridCountX, MaxGridCountX, MinGridCountY, MaxGridCountY].
/// </summary>
public class JsonTableObjects
{
    public int CoinBonus;
    public int MinGridCountX;
    public int MaxGridCountX;
    public int MinGridCountY;
    public int MaxGridCountY;

    public JsonTableObjects(List<object> row)
    {
        CoinBonus = Convert.ToInt32(row[1]);
        MinGridCountX = Convert.ToInt32(row[2]);
        MaxGridCountX = Convert.ToInt32(row[3]);
        MinGridCountY = Convert.ToInt32(row[4]);
        MaxGridCountY = Convert.ToInt32(row[5]);
    }
}
