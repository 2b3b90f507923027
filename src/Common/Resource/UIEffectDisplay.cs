/*
 * Renders a 3D effect into a UI texture. Each play builds a standalone camera on layer 12, parents
 * the effect under it, and points that camera at a temporary render texture, which becomes the
 * UITexture's main texture. PlayEffect fetches the effect asynchronously through the static
 * resource manager, so resourceManager must be set first; PlayGoEffect runs the same setup at once
 * on an object the caller supplies. DestroyEffect undoes the setup and returns the effect, and the
 * isDestroy flag lets a destroy requested during a load still take effect once the load finishes.
 * Update polls the effect's play time and raises the play-over callback once per play, until
 * RePlayEffect resets it.
 */
using System;
using UnityEngine;
using Utils;

public class UIEffectDisplay : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance and writable only through the setter below.
    /// </summary>
    static ResourceManager _resourceManager;
    public static ResourceManager resourceManager
    {
        set { _resourceManager = value; }
    }

    /// <summary>
    /// Shared across instances: each new camera is placed 10 units further along z, matching the
    /// far clip of 10, so cameras that all render layer 12 look at separate depth ranges.
    /// </summary>
    static float zPos = 0;

    /// <summary>
    /// Its pixel width and height size the render texture, so it must be present before any play.
    /// </summary>
    public UITexture targetTexture;
    Camera cameraEffect;
    /// <summary>
    /// Non-null only while an effect is attached; DestroyEffect, RePlayEffect and Update all test
    /// it before touching the camera or effect.
    /// </summary>
    EffectPlayInfo effectPlayInfo;
    /// <summary>
    /// Id handed back to ReturnEffect on teardown; PlayGoEffect records 0.
    /// </summary>
    int effectId;
    UIEffectDelegate onPlayOver;
    /// <summary>
    /// When above 0, Update compares the effect's currTime against this value instead of the
    /// effect's own overTime.
    /// </summary>
    public float overTime = 0;
    private bool isOverDestroyEffect = false; // 播放完毕的时候删除资源
    /// <summary>
    /// Set by DestroyEffect and cleared only when a teardown actually happens; if it is still set
    /// when a load completes, the loaded effect is torn down at once.
    /// </summary>
    private bool isDestroy = false;

    void Awake()
    {
        targetTexture = gameObject.GetComponent<UITexture>();
    }

    /// <summary>
    /// Clears the play-over latch so Update can fire again, then restarts the effect with Stop
    /// before Play; does nothing when no effect is attached.
    /// </summary>
    public void RePlayEffect()
    {
        if (effectPlayInfo != null)
        {
            isOver = false;
            effectPlayInfo.Stop();
            effectPlayInfo.Play();
        }
    }

    public void PlayEffect(int effectId, Vector3 pos, GameObjectLoadHandler callback = null)
    {
        DestroyEffect();
        // DestroyEffect above always leaves isDestroy true when nothing was attached, so it is
        // cleared here; otherwise this call's own load would be destroyed as soon as it arrived.
        isDestroy = false;
        _resourceManager.GetEffect(effectId, (obj) =>
        {
            // If another effect was attached after this call's initial teardown, for example by an
            // earlier load that completed later, it is torn down here the same way, so only one
            // camera and texture stay held.
            if (effectPlayInfo != null)
            {
                targetTexture.mainTexture = null;
                RenderTexture.ReleaseTemporary(cameraEffect.targetTexture);
                cameraEffect.targetTexture = null;
                UnityEngine.Object.Destroy(cameraEffect.gameObject);
                _resourceManager.ReturnEffect(this.effectId, effectPlayInfo.gameObject);
                effectPlayInfo = null;
                isDestroy = false;
            }


            GameObject obj2 = new GameObject();
            UnityEngine.Object.DontDestroyOnLoad(obj2);
            obj2.name = "UIEffectCamera";
            obj2.transform.position = new Vector3(0, 0, zPos);
            zPos += 10f;
            // Layer 12 (mask 1 << 12 = 4096) ties the camera, its culling mask and every part of
            // the effect together.
            obj2.layer = 12;
            cameraEffect = obj2.AddComponent<Camera>();
            cameraEffect.depth = 3;
            cameraEffect.clearFlags = CameraClearFlags.SolidColor;
            cameraEffect.backgroundColor = Color.clear;
            // The aspect is fixed at 1 whatever the UITexture's proportions.
            cameraEffect.aspect = 1f;
            cameraEffect.nearClipPlane = 0.3f;
            cameraEffect.farClipPlane = 10f;
            cameraEffect.fieldOfView = 60;
            int cullingMask = 1 << 12;
            cameraEffect.cullingMask = cullingMask;
            // Clears layer 12 from the main camera so the effect is seen only through the texture.
            Camera.main.cullingMask = Camera.main.cullingMask & (~cullingMask);
            obj.SetActive(true);
            obj.transform.parent = obj2.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = pos;
            obj.transform.localRotation = Quaternion.Euler(Vector3.zero);
            // Without this, child objects left on other layers would be culled by the effect
            // camera.
            this.SetModelLayerRecursively(obj, 12);
            // A temporary texture with a 24-bit depth buffer and the widget's pixel size; it is
            // given back only through ReleaseTemporary in the destroy methods.
            RenderTexture rt = RenderTexture.GetTemporary(targetTexture.width, targetTexture.height, 24, RenderTextureFormat.ARGB32);
            cameraEffect.targetTexture = rt;
            targetTexture.mainTexture = rt;
            this.effectId = effectId;
            effectPlayInfo = obj.GetComponent<EffectPlayInfo>();
            // A DestroyEffect call made during the load leaves effectPlayInfo null afterwards, so
            // RePlayEffect below does nothing, but the callback still receives obj.
            if (isDestroy) // 如果在加载的过程中删除资源，还是要执行
            {
                this.DestroyEffect();
            }
            RePlayEffect(); // 预防万一，看看需不需要先隐藏在播放，不过初始一般都是隐藏的
            if (callback != null)
            {
                callback(obj);
            }
        });
    }

    /// <summary>
    /// Same camera and texture setup as the PlayEffect callback, run at once on an object the
    /// caller already has, with the caller's scale and Euler rotation. It does not tear down a
    /// previous effect first.
    /// </summary>
    public void PlayGoEffect(GameObject obj, Vector3 localPosition, Vector3 localScale, Vector3 localRotation, GameObjectLoadHandler callback = null)
    {
        GameObject obj2 = new GameObject();
        UnityEngine.Object.DontDestroyOnLoad(obj2);
        obj2.name = "UIEffectCamera";
        obj2.transform.position = new Vector3(0, 0, zPos);
        zPos += 10f;
        obj2.layer = 12;
        cameraEffect = obj2.AddComponent<Camera>();
        cameraEffect.depth = 3;
        cameraEffect.clearFlags = CameraClearFlags.SolidColor;
        cameraEffect.backgroundColor = Color.clear;
        cameraEffect.aspect = 1f;
        cameraEffect.nearClipPlane = 0.3f;
        cameraEffect.farClipPlane = 10f;
        cameraEffect.fieldOfView = 60;
        int cullingMask = 1 << 12;
        cameraEffect.cullingMask = cullingMask;
        Camera.main.cullingMask = Camera.main.cullingMask & (~cullingMask);
        obj.SetActive(true);
        obj.transform.parent = obj2.transform;
        obj.transform.localScale = localScale;
        obj.transform.localPosition = localPosition;
        obj.transform.localEulerAngles = localRotation;
        
        this.SetModelLayerRecursively(obj, 12);
        RenderTexture rt = RenderTexture.GetTemporary(targetTexture.width, targetTexture.height, 24, RenderTextureFormat.ARGB32);
        cameraEffect.targetTexture = rt;
        targetTexture.mainTexture = rt;
        this.effectId = 0;
        effectPlayInfo = obj.GetComponent<EffectPlayInfo>();
        if (isDestroy) // 如果在加载的过程中删除资源，还是要执行
        {
            this.DestroyEffect();
        }
        RePlayEffect(); // 预防万一，看看需不需要先隐藏在播放，不过初始一般都是隐藏的
        if (callback != null)
        {
            callback(obj);
        }
    }

    /// <summary>
    /// GetComponentsInChildren with true includes the root and inactive children, so the whole
    /// hierarchy moves to the layer.
    /// </summary>
    private void SetModelLayerRecursively(GameObject go, int layer)
    {
        Transform[] transforms = go.GetComponentsInChildren<Transform>(true);
        foreach (Transform transform in transforms)
        {
            transform.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// An overTime of 0 falls back to the effect's own overTime; a null callback turns off Update's
    /// check entirely.
    /// </summary>
    public void SetOverTime(float overTime = 0, UIEffectDelegate onPlayOver = null)
    {
        this.overTime = overTime;
        this.onPlayOver = onPlayOver;
    }

    /// <summary>
    /// With nothing attached, typically while a load is pending, only the flag is set and the
    /// PlayEffect callback performs the teardown later. The main texture is cleared before the
    /// render texture is released, and the camera's target is cleared before the camera object is
    /// destroyed.
    /// </summary>
    public void DestroyEffect()
    {
        isDestroy = true;
        if (effectPlayInfo != null)
        {
            targetTexture.mainTexture = null;
            RenderTexture.ReleaseTemporary(cameraEffect.targetTexture);
            cameraEffect.targetTexture = null;
            UnityEngine.Object.Destroy(cameraEffect.gameObject);
            _resourceManager.ReturnEffect(this.effectId, effectPlayInfo.gameObject);
            effectPlayInfo = null;
            isDestroy = false;
        }
    }

    /// <summary>
    /// Releases the texture and destroys the camera object, which also destroys children parented
    /// under it; it does not call ReturnEffect or clear effectPlayInfo.
    /// </summary>
    public void DestroyGoEffect()
    {
        if (targetTexture != null)
        {
            targetTexture.mainTexture = null;
            RenderTexture.ReleaseTemporary(cameraEffect.targetTexture);
            cameraEffect.targetTexture = null;
            UnityEngine.Object.Destroy(cameraEffect.gameObject);
        }
    }

    /// <summary>
    /// Example: with overTime 2 and currTime 2.1, OnPlayOver fires once; with both overTime values
    /// at 0, it never fires.
    /// </summary>
    void Update()
    {
        if (effectPlayInfo != null)
        {
            if (onPlayOver != null && !isOver)
            {
                if (overTime > 0)
                {
                    if (effectPlayInfo.currTime >= overTime)
                    {
                        OnPlayOver();
                    }
                }
                else
                {
                    if (effectPlayInfo.overTime > 0 && effectPlayInfo.currTime >= effectPlayInfo.overTime)
                    {
                        OnPlayOver();
                    }
                }

            }
        }
    }

    /// <summary>
    /// Latch that keeps OnPlayOver from firing again every frame after the threshold is passed.
    /// </summary>
    private bool isOver = false;
    private void OnPlayOver()
    {
        isOver = true;
        if (isOverDestroyEffect)
        {
            DestroyEffect();
        }
        if (onPlayOver != null)
        {
            onPlayOver();
        }
    }

    public delegate void UIEffectDelegate();
}
