/*
 * Plain data holder for a box id and two integer counts, times and free.
 */
using pb;

public class ChestOpenInfo
{
	public int box_id;
	public int times;
	public int free;
}
