/*
 * Shared mass, value, type and interactable that most item subclasses fill in Start.
 */
using System;
using UnityEngine;

public abstract class UndergroundItem : MonoBehaviour
{
    protected MassType Mass;
    protected int Value;
    protected ItemType Type;
    public ItemInteractable Interactable;

}
