/*
 * Wraps one instance's id and template together with its progress values; each setter dispatches
 * its own update event so listeners can refresh.
 */
using Interface.Base;

public class InstanceInfo : EventDispatcher {
	public const string EVALUATE_UPDATE = "evaluateUpdate";
	public const string CHALLENGE_TIMES_UPDATE = "challengeTimesUpdate";
	public const string RESET_TIMES_UPDATE = "resetTimesUpdate";
	public const string STATE_UPDATE = "stateUpdate";

	private int _instanceId;
	private InstanceTemplate _instanceTemplate;

	private int _evaluate; //评价
	private int _challengeTimes; //挑战次数
	private bool _isPassed; //通关 目前显示只有在已经通关下显示
	private int _resetTimes; //重置次数

	public InstanceInfo(int id, InstanceTemplate template) {
		_instanceId = id;
		_instanceTemplate = template;
	}
	public int instanceId {
		get { return _instanceId; }
	}

	public InstanceTemplate instanceTemplate {
		get { return _instanceTemplate; }
	}

	/// <summary>
	/// Like the challengeTimes and isPassed setters, this dispatches only when the value actually
	/// changes, so assigning the current value raises no event.
	/// </summary>
	public int evaluate {
		get { return _evaluate; }
		set {
			if(_evaluate!=value) {
				_evaluate = value;
				DispatchEvent(new CustomEvent(EVALUATE_UPDATE, null));
			}
		}
	}

	public int challengeTimes {
		get { return _challengeTimes; }
		set { 
			if(_challengeTimes!=value) {
				_challengeTimes = value;
				DispatchEvent(new CustomEvent(CHALLENGE_TIMES_UPDATE, null));
			}
		}
	}

	public bool isPassed {
		get { return _isPassed; }
		set { 
			if(_isPassed!=value) {
				_isPassed = value;
				DispatchEvent(new CustomEvent(STATE_UPDATE, null));
			}
		}
	}
 
	/// <summary>
	/// Unlike the other setters, this dispatches RESET_TIMES_UPDATE on every assignment, even when
	/// the value is unchanged.
	/// </summary>
	public int resetTimes {
		get { return _resetTimes;}
		set {
			_resetTimes = value;
			DispatchEvent(new CustomEvent(RESET_TIMES_UPDATE, null));
		}
	}
}
