using UnityEngine;

/// <summary>
/// Shop and inventory data; the shop keys items by Type, so two items sharing a Type cannot both be
/// registered.
/// </summary>
public class Item : MonoBehaviour
{
    // Price when first buy
    public int BasePrice;

    // Price when buy in a specific round
    public int CurrentPrice;

    // Type of item
    public ItemUseType Type;

    // Item icon
    public Sprite sprite;

    // At least needed round to buy
    public int RoundRequirement;

    // Can be stackable in inventory or not
    public bool Stackable;

    // The use of item
    public string Description;
}
