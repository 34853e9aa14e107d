/*
 * Shop slot view. SetSlotvalue copies an item's icon, type, description and price into the slot,
 * and the particle glow marks the slot as selected. UIGameManager reads Type and Description when
 * the slot is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class ItemSlot : MonoBehaviour
{
    [SerializeField]
    TextMeshProUGUI Price;
    [SerializeField]
    Image ItemIcon;
    [SerializeField]
    ParticleSystem LightEffect;


    [HideInInspector]
    public ItemUseType Type;
    [HideInInspector]
    public string Description;

    private void Start()
    {
        // Replaces whatever icon was assigned in the inspector with the Image on this same object.
        ItemIcon = GetComponent<Image>();
    }
    public void SetSlotvalue(Item _item)
    {
        LightEffect.gameObject.SetActive(true);
        // Each refill starts with the glow visible but cleared, so no old selection effect carries
        // over.
        LightEffect.Stop(false, ParticleSystemStopBehavior.StopEmittingAndClear);

        // A null item leaves the previous icon, type and texts in place.
        if (_item != null)
        {
            ItemIcon.sprite = _item.sprite;
            Type = _item.Type;
            Description = _item.Description;
            Price.SetText(_item.CurrentPrice.ToString());
        }
    }
    public void PlayParticle()
    {
        LightEffect.Play();
    }

    public void StopParticle()
    {
        LightEffect.Stop(false,ParticleSystemStopBehavior.StopEmittingAndClear);
    }
}
