/*
 * A singleton that shows character models inside UI textures. Show loads a character through the
 * manager's resource manager, puts it under a new camera on layer 10 in its own z slot, renders it
 * into a 512x512 temporary texture, and records the pairing in map, keyed by the UITexture.
 * PlayAction, SetSpeed and Destroy find the model through that map, and Destroy undoes everything
 * Show set up before returning the character. Setup must run before Show; it registers the
 * instance with the tick manager so that Update can send finished non-idle animations back to
 * idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Interface.Base;
using Battle;

public class UIModelDisplay : Singleton<UIModelDisplay>, Interface.Base.ITick
{
    public delegate void BeforeDelete(GameObject go);
    /// <summary>
    /// Set only by the first Setup call; every resource request goes through it.
    /// </summary>
    Manager manager;
    /// <summary>
    /// One entry per UITexture; a later Show on the same texture first removes the old entry
    /// through Destroy.
    /// </summary>
    private Dictionary<object, ModelDisplayInfo> map = new Dictionary<object, ModelDisplayInfo>();

    private class ModelDisplayInfo
    {
        /// <summary>
        /// The camera holder object; the character is parented under it as its first child.
        /// </summary>
        public GameObject gameObject;
        public GameObject model;
        public bool isKeepingAction;
        public int modelId;
    }
    /// <summary>
    /// Advances 20 per Show, twice the far clip of 10, so model cameras sharing layer 10 do not see
    /// each other's models.
    /// </summary>
    float zPos = 0;
    public void Setup(Manager manager)
    {

        // The guard keeps repeated Setup calls from registering the tick twice.
        if (this.manager == null)
        {
            this.manager = manager;
            this.manager.tickManager.AddTick(this);
        }
    }

    public void Show(UITexture targetTexture, int modelId, Vector3 position, Vector3 rotation,
        string actionName = "CommonState.idle", Utils.GameObjectLoadHandler callback = null, bool isKeepingAction = false)
    {
        string actionName2 = actionName;
        manager.resourceManager.GetCharactor(modelId, (obj) =>
        {
            // Runs inside the load callback, so a texture's previous model, camera and render
            // texture are released just before the replacement is built; it is a no-op when the
            // texture has no entry.
            Destroy(targetTexture, null);
            GameObject obj2 = new GameObject();
            UnityEngine.Object.DontDestroyOnLoad(obj2);
            obj2.name = "UIModelCamera";
            obj2.transform.position = new Vector3(0, 0, zPos);
            zPos += 20f;
            obj2.layer = 10;
            Camera cameraModel = obj2.AddComponent<Camera>();
            cameraModel.depth = 2;
            cameraModel.clearFlags = CameraClearFlags.SolidColor;
            cameraModel.backgroundColor = Color.clear;
            cameraModel.nearClipPlane = 0.3f;
            cameraModel.farClipPlane = 10f;
            cameraModel.fieldOfView = 60;
            cameraModel.aspect = 1f;
            int cullingMask = 1 << 10;
            cameraModel.cullingMask = cullingMask;
            // Clears layer 10 from the main camera so the model appears only in the texture.
            Camera.main.cullingMask = Camera.main.cullingMask & (~cullingMask);
            obj.SetActive(true);
            // Gravity is switched off and every position and rotation axis is frozen below, so the
            // model stays in front of the camera; Destroy loosens this back to FreezeRotation
            // only.
            obj.rigidbody.useGravity = false;
            obj.transform.parent = obj2.transform;
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            obj.transform.localPosition = position;
            obj.transform.localRotation = Quaternion.Euler(rotation);
            // A zero fade, layer 0 and time 0 start the state immediately from its beginning.
            obj.GetComponent<Animator>().CrossFade(actionName2, 0f, 0, 0f);
            // Keeps the model animating while it is shown; Destroy switches it back to
            // BasedOnRenderers.
            obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
            obj.GetComponent<Animator>().speed = 1;
            obj.name = modelId.ToString();
            obj.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX;
            this.SetModelLayerRecursively(obj, 10);
            // The texture size is fixed at 512 regardless of the UITexture's size.
            int texSize = 512;
            RenderTexture rt = RenderTexture.GetTemporary(texSize, texSize, 24, RenderTextureFormat.ARGB32);
            cameraModel.targetTexture = rt;
            targetTexture.mainTexture = rt;
            this.map[targetTexture] = new ModelDisplayInfo
            {
                gameObject = obj2,
                isKeepingAction = isKeepingAction,
                model = obj,
                modelId = modelId
            };
            if (callback != null)
            {
                callback(obj);
            }
        });
    }

    private void SetModelLayerRecursively(GameObject go, int layer)
    {
        Transform[] transforms = go.GetComponentsInChildren<Transform>(true);
        foreach (Transform transform in transforms)
        {
            transform.gameObject.layer = layer;
        }
    }

    /// <summary>
    /// Uses the camera holder's first child rather than info.model; an unknown texture is ignored.
    /// </summary>
    public void PlayAction(UITexture target, string actionName)
    {
        if (this.map.ContainsKey(target))
        {
            GameObject character = this.map[target].gameObject.transform.GetChild(0).gameObject;
            character.GetComponent<Animator>().CrossFade(actionName, 0f, 0, 0f);
        }
    }

    /// <summary>
    /// Sets the Animator speed of the displayed model; an unknown texture is ignored.
    /// </summary>
    public void SetSpeed(UITexture target, float speed)
    {
        if (this.map.ContainsKey(target))
        {
            GameObject character = this.map[target].gameObject.transform.GetChild(0).gameObject;
            character.GetComponent<Animator>().speed = speed;
        }
    }

    /// <summary>
    /// A null or unregistered texture returns quietly. beforeDelete sees the model while it is
    /// still set up; then the texture is released, the culling mode and constraints that Show
    /// changed are loosened, the character is returned, the camera holder is destroyed, and the
    /// entry is removed.
    /// </summary>
    public void Destroy(UITexture target, BeforeDelete beforeDelete = null)
    {

        if (target == null)
        {
            return;
        }
        ModelDisplayInfo info;
        if (!this.map.TryGetValue(target, out info))
        {
            return;
        }
        if (beforeDelete != null)
        {
            beforeDelete.Invoke(info.model);
        }
        RenderTexture.ReleaseTemporary(info.gameObject.GetComponent<Camera>().targetTexture);
        GameObject obj = info.model;
        obj.GetComponent<Animator>().cullingMode = AnimatorCullingMode.BasedOnRenderers;
        obj.rigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        manager.resourceManager.ReturnCharactor(info.modelId, info.model);
        target.mainTexture = null;
        manager.resourceManager.Destroy(this.map[target].gameObject);
        this.map.Remove(target);
    }

    /// <summary>
    /// Runs each tick; count and deltaTime are not used. Example: a state other than idle at
    /// normalizedTime 1.2, past one full play, is cut to idle, unless isKeepingAction is set.
    /// </summary>
    public void Update(int count, float deltaTime)
    {
        //  idle loop
        foreach (ModelDisplayInfo info in map.Values)
        {
            if (info == null || info.gameObject == null || info.gameObject.transform.childCount == 0)
            {
                continue;
            }
            if (info.gameObject.transform.childCount == 0)
            {
                continue;
            }
            
            GameObject character = info.gameObject.transform.GetChild(0).gameObject;
            if ( character == null )
            {
                continue;
            }
            Animator animator = character.GetComponent<Animator>();
            AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
            if (!stateInfo.IsName("CommonState.idle") && stateInfo.normalizedTime > 1 && !info.isKeepingAction)
            {
                animator.CrossFade("CommonState.idle", 0f, 0, 0f);
            }
        }
    }
}
