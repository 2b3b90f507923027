// Stand-in for NGUI UITexture (plain, keeps texture and shader; nothing is drawn).
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
    public Shader shader { get; set; }
}
