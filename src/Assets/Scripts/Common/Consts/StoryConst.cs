/// <summary>
/// StoryConst is empty. StoryBeginCase numbers seven story points: 1 for scene start, then before
/// and after fights 1–3.
/// </summary>
public class StoryConst
{

}

public class StoryBeginCase
{
    public static int SCENE_BEGIN = 1;
    public static int SCENE_BEFORE_FIGHT_1 = 2;
    public static int SCENE_AFTER_FIGHT_1 = 3;
    public static int SCENE_BEFORE_FIGHT_2 = 4;
    public static int SCENE_AFTER_FIGHT_2 = 5;
    public static int SCENE_BEFORE_FIGHT_3 = 6;
    public static int SCENE_AFTER_FIGHT_3 = 7;
}
