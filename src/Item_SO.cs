/// <summary>
/// Categories of collectable items, mass classes and usable item kinds.
/// </summary>
public enum ItemType
{
    BigGold, MediumGold, SmallGold,
    Diamond, 
    BigRock, MediumRock, SmallRock,
    SmallBone, BigBone,
    BBDiamond, BB
}

public enum MassType
{
    Heavy, Medium, Light
}

public enum ItemUseType {
    /// <summary>
    /// None comes first, so it is the default value.
    /// </summary>
    None, Explosion, Redbull, Clock, SteelClaw, LuckyBag, LuckyMedicine
}
