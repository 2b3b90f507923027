/// <summary>
/// Unity draws cameras with larger depth later, so each layer covers the ones listed before it.
/// </summary>
public class CameraDepthConst
{
	public const int MAIN = -1;//用于主角地点的3D背景
	public const int BATTLE = 0;//用于战斗的3D场景
	public const int UI = 1;//用于UI
	public const int SHOW = 2;//用于"高端"ui部分
	public const int EFFECT = 3;//漫屏特效（目前包括：屏幕模糊，笔刷特效）
}
