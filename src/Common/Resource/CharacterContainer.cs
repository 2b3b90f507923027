/*
 * Attaches effect objects to a character and keeps them in place. Add requests an effect from the
 * resource manager and stores it per item once it arrives. LateUpdate repositions every stored
 * effect each frame, and DelAll, also run on destroy, returns all of them to the pool.
 * ConfigManager must run first, or Add does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;

//角色身上的挂件(光圈等特效), 特效从resourceManager取, 移除时归还
public class CharacterContainer : MonoBehaviour
{
    private ResourceManager _resourceManager;
    private Dictionary<IEffectItem, GameObject> _effects = new Dictionary<IEffectItem, GameObject>();

    public void ConfigManager(ResourceManager resourceManager)
    {
        _resourceManager = resourceManager;
    }

    public void Add(ICharacterItem item)
    {
        IEffectItem effectItem = item as IEffectItem;
        // Only Effect-type items that also implement IEffectItem are accepted.
        if (item.type != CharacterItemType.Effect || effectItem == null || _resourceManager == null) return;
        _resourceManager.GetEffect(effectItem.effectId, (GameObject effect) =>
        {
            // The load may finish after this component is destroyed; the effect then goes straight
            // back to the pool.
            if (this == null)
            {
                _resourceManager.ReturnEffect(effectItem.effectId, effect);
                return;
            }
            effect.transform.parent = transform;
            effect.SetActive(true);
            // Adding the same item again replaces its entry.
            _effects[effectItem] = effect;
            Place(effectItem, effect);
        });
    }

    public void DelAll()
    {
        foreach (KeyValuePair<IEffectItem, GameObject> kv in _effects)
        {
            if (kv.Value != null) _resourceManager.ReturnEffect(kv.Key.effectId, kv.Value);
        }
        _effects.Clear();
    }

    void LateUpdate()
    {
        foreach (KeyValuePair<IEffectItem, GameObject> kv in _effects)
        {
            if (kv.Value != null) Place(kv.Key, kv.Value);
        }
    }

    void OnDestroy()
    {
        DelAll();
    }

    private void Place(ICharacterItem item, GameObject effect)
    {
        // For example, take a container at (1,2,3) with yaw 90 and a relativeLoc of (0,0,1). With
        // relativeRot the offset becomes (1,0,0), giving (2,2,3), and projection then sets y to 0.
        Vector3 position = transform.position + (item.relativeRot ? transform.rotation * item.relativeLoc : item.relativeLoc);
        if (item.projection) position.y = 0f;
        effect.transform.position = position;
        effect.transform.rotation = item.relativeRot ? transform.rotation : Quaternion.identity;
    }
}
