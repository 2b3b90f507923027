/*
 * One dependency slot, given as a type number and, for type 2, an index. Contains treats index -2
 * as a wildcard for type 2, while Equals needs the exact index. For every other type only the type
 * numbers are compared.
 */
namespace Battle
{
	public class ActionDependInfo
	{
		private int _type;
		private int _index;
		
		public ActionDependInfo(int type, int index)
		{
			this._type = type;
			this._index = index;
		}
		
		public ActionDependInfo(int type)
		{
			this._type = type;
		}
		
		public int type
		{
			get
			{
				return this._type;
			}
		}
		
		public int index
		{
			get
			{
				return this._index;
			}
		}
		
		public bool Contains(ActionDependInfo dependInfo)
		{
			if(this._type == 2)
			{
				return this._type == dependInfo.type && (this._index == -2 || this._index == dependInfo.index);
			}
			return this._type == dependInfo.type;
		}
		
		public bool Equals(ActionDependInfo dependInfo)
		{
			if(this._type == 2)
			{
				return this._type == dependInfo.type && this._index == dependInfo.index;
			}
			return this._type == dependInfo.type;
		}
	}
}
