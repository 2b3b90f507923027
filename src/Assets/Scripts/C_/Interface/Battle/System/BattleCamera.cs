/*
 * Creates a perspective camera that survives scene loads, renders only layer 22 and clears only
 * depth, so it draws over cameras that render before it. Config parents this camera to the main
 * camera's transform at zero offset so the two move together. Config also attaches a disabled
 * ScreenColorMix to the main camera object. The properties expose both cameras' culling masks and
 * the color mix, and Config must run before the main-camera and color properties are used, because
 * they read fields that Config sets.
 */
using UnityEngine;

namespace Battle
{
    public class BattleCamera : Singleton<BattleCamera>
    {
        private Transform _transform;
        private Transform _mainTransform;
        private ScreenColorMix _colorMix;

        public BattleCamera()
        {
            GameObject go = new GameObject("BattleCamera");
            GameObject.DontDestroyOnLoad(go);

            Camera camera = go.AddComponent<Camera>();
            // 1 << 22 equals 4194304, so only objects on layer 22 are drawn by this camera.
            camera.cullingMask = 1 << 22;
            camera.orthographic = false;
            // Cameras with a higher depth render later and on top of this one.
            camera.depth = 0;
            camera.clearFlags = CameraClearFlags.Depth;

            _transform = go.transform;
        }

        public void Config(Transform mainTransform)
        {
            _mainTransform = mainTransform;
            _colorMix = _mainTransform.gameObject.AddMissingComponent<ScreenColorMix>();
            _colorMix.shader = ShaderConst.Find("WarHeros/ScreenColorMix");
            _colorMix.enabled = false;

            _transform.parent = _mainTransform;
            _transform.localPosition = Vector3.zero;
            _transform.localRotation = Quaternion.identity;
        }

        public int cullingMask
        {
            get { return _transform.GetComponent<Camera>().cullingMask; }
            set { _transform.GetComponent<Camera>().cullingMask = value; }
        }

        public int mainCullingMask
        {
            get { return _mainTransform.GetComponent<Camera>().cullingMask; }
            set { _mainTransform.GetComponent<Camera>().cullingMask = value; }
        }

        public bool colorMixEnbale
        {
            get { return _colorMix.enabled; }
            set { _colorMix.enabled = value; }
        }

        public Color color
        {
            get { return _colorMix.color; }
            set { _colorMix.color = value; }
        }
    }
}
