/*
 * Callback signatures for loads, each receiving its result: a GameObject, an Object, a scene, text
 * lines, an atlas or a font.
 */
using UnityEngine;

namespace Utils
{
    // 资源加载回调
    public delegate void GameObjectLoadHandler(GameObject go);
    public delegate void ObjectLoadHandler(Object obj);
    public delegate void SceneLoadHandler(Object obj);
    public delegate void TextLoadHandler(string[] lines);
    public delegate void AtlasLoadHandler(UIAtlas atlas);
    public delegate void FontLoadHandler(UIFont font);
}
