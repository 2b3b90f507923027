/*
 * Alchemy model that communicates only through events. OpenView, RequestState, RequestAlchemy and
 * RequestAward dispatch request events for listeners to handle. Setting State or AwardListCache
 * dispatches a change event. templateManager must be assigned before GetSetting is called, or it
 * throws NullReferenceException.
 */
using System.Collections.Generic;
using Interface.Base;

public class AlchemyModel : EventDispatcher, IModel
{
	
	public class ItemInfo
	{
		public ItemInfo( int bind, long id, int num )
		{
			this.bind = bind;
			this.id = id;
			this.num = num;
		}

		public int bind;
		public long id;
		public int num;
	}
	
	

	private int state = 0;
	private TemplateManager _templateManager;

	private List<ItemInfo> awardListCache = new List<ItemInfo>();
	
	public static string STATE_CHANGE = "alchemy_state_change";
	public static string RESET_AWARD_TIME = "alchemy_reset_award_time";
	
	public static string REQUEST_STATE = "alchemy_req_state";
	public static string REQUEST_ALCHEMY = "alchemy_req_alc";
	public static string REQUEST_AWARD = "alchemy_req_award";
	
	public static string AWARD_CHANGE = "alchemy_award";
	
	
	public int State
	{
		set
		{
			state = value;
			
			// This fires on every assignment, even when the value is unchanged.
			DispatchEvent( new CustomEvent( STATE_CHANGE ) );
		}
		get
		{
			return state;
		}
	}
	
	public TemplateManager templateManager
	{
		set
		{
			this._templateManager = value;
		}
	}
	
	public List<ItemInfo> AwardListCache
	{
		set
		{
			this.awardListCache = value;
			DispatchEvent( new CustomEvent( AWARD_CHANGE ) );
		}
		
		get
		{
			return this.awardListCache;
		}
	}
	
	public int Id
	{
	  	get
		{
			return (int)EnumModel.Id.alchemy;
		}

	}
	public long AwardTime
	{
		set;
		get;
	}
	

	public void OpenView()
	{
		// The open-view event goes out before the state request, so listeners see the view open
		// first.
		DispatchEvent( new CustomEvent( "eventOpenView" ) );
		RequestState();
	}
	
	public void RequestAlchemy( int AlchemyLevel )
	{
		DispatchEvent( new CustomEvent( REQUEST_ALCHEMY, AlchemyLevel ) );
	}
	
	public void RequestState()
	{
		DispatchEvent( new CustomEvent( REQUEST_STATE ) );
	}
	
	public void RequestAward()
	{
		DispatchEvent( new CustomEvent( REQUEST_AWARD ) );
	}
	
	public AlchemyTemplate GetSetting( int level )
	{
		// The template key is level + 1 as a string, so level 0 reads template "1".
		level++;
		AlchemyTemplate t = this._templateManager.GetTemplate<AlchemyTemplate>( level + "" );
		return t;
	}
}
