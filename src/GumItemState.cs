/// <summary>
/// A gum item's shop state: active, inactive, owned or equipped.
/// </summary>
public enum GumItemState
{
    Active, Inactive, Possess, Equip
}
