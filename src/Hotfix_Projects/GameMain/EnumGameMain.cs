///<summary>
///定义游戏模块Id
///</summary>
public class EnumGameMain
{
	
}
