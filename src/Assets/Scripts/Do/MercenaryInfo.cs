/*
 * Plain data record for one mercenary entry, including its list of defending battle elements.
 */
using System.Collections.Generic;

public class MercenaryInfo
{
	public long id;
	public string name;
	public int type;
	public long endServerTime;
	public float endTime;
	public int modelId;
	public float speed;
	public int index;
	public int costTime;
    public int teamLv;
    public int headId;
    public List<pb.battle_element> defendInfos;
}
