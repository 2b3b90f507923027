// Stand-in for NGUI UISprite (plain, keeps sprite name and atlas; nothing is drawn).
public class UISprite : UIWidget
{
    public string spriteName { get; set; }
    public UIAtlas atlas { get; set; }
    public string atlasName;
}
