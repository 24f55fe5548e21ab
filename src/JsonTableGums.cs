using System;
using System.Collections.Generic;

/// <summary>
/// One gum skin. Row columns: [id, Name, Price].
/// </summary>
public class JsonTableGums
{
    public string Name;
    public int Price;

    public JsonTableGums(List<object> row)
    {
        Name = Convert.ToString(row[1]);
        Price = Convert.ToInt32(row[2]);
    }
}
