/*
 * Owns the single active camera controller and the table of preset configurations. Each Setup or
 * Do method replaces or reconfigures the controller, often queuing an action chain. The per-tick
 * Update drives whichever controller is current and then adds the shared offset. Methods that read
 * controller need one to be set up first.
 */
using System;
using UnityEngine;

/// <summary>
/// A preset camera placement; type records the CameraConfigType index it came from.
/// </summary>
[System.Serializable]
public class CameraConfig
{
	public float distance;
	public Vector3 rotation;
    public int type;
}

public class CameraHelper : Battle.Singleton<CameraHelper>,  Interface.Base.IRenderTick, Interface.Base.ITick {
	
	CameraBaseController controller;

	public Transform cameraTrans;
	
	public CameraConfigType configType;

	public Vector3 offset = Vector3.zero;
	
	public CameraAction skillOneAction;
	public Transform skillOneTrans;
	public CameraAction skillOneActionEx;
	
	/// <summary>
	/// Indexed by (int)CameraConfigType. InitSettings fills four of the five slots, and
	/// ConfigController logs a warning for a slot left null.
	/// </summary>
	public CameraConfig[] configs = new CameraConfig[5];
	
	
	public float offsetDis = 3f;
	public float offsetSpd = 25f;
	public float offsetRvtSpd = 3f;
	
	
	public float skillOneDis = 6f;
	public float skillOneSpd = 7f;
	
	public float lastDeadSpeed = 20;
	public float lastDeadDelay = 1f;
	public float lastDeadDis = 1f;
	
	public float startPosDistance = 20;
	
	public int beginBattleType = 1;
	
	public Vector3 rotateVector = new Vector3(0, 30, 0);
	public float rotateSpeed = 12f;
	public float rotateSpeedRevert = 3f;
	public float rotateSpeedAngle = 100f;
	public float rotateOffsetMax = 10f;
	public float rotateOffsetMin = 5f;
	
	public float beginBattleSpd = 25;
	
	public float beginBattleDelay = 0.6f;
	public float beginBattleRevertSpd = 20f;
	public float rotateLimit;
	
	public float beginBattleFarDis = 10f;
	public float beginBattleFarSpeed = 1000f;
	
	public float winDis = 6;
	
	
	public bool beginBattleIsFarCamera;

	private Transform skillTrans;

	public CameraHelper() {

		InitSettings();

        // A main camera must exist when the singleton is created.
        cameraTrans = Camera.main.transform;
	}

	void InitSettings()
	{
		configs[(int)CameraConfigType.Castle] = new CameraConfig{ distance = 11.5f, rotation = new Vector3(45, 0, 0), type = (int)CameraConfigType.Castle };
		configs[(int)CameraConfigType.Instance] = new CameraConfig{distance = 10f, rotation = new Vector3(45, 0, 0), type = (int)CameraConfigType.Instance };
		configs[(int)CameraConfigType.Battle] = new CameraConfig{distance = 10f, rotation = new Vector3(40, 0, 0), type = (int)CameraConfigType.Battle };
		configs[(int)CameraConfigType.BattleWin] = new CameraConfig{distance = 10f, rotation = new Vector3(20, 0, 0), type = (int)CameraConfigType.BattleWin };
	}

	public void Config(Transform camera)
	{
		cameraTrans = camera;
	}

	public void ZoomIn()
	{
		// Steps 0.5 while above 2, so it can end below 2, e.g. 2.2 becomes 1.7; ZoomOut can
		// likewise reach up to 10.5.
		if(Distance > 2) { Distance -= 0.5f; } 
	}

	public void ZoomOut()
	{
		if(Distance < 10) { Distance += 0.5f;}
	}

	public void ResetDistance()
	{
		Distance = configs[(int)configType].distance;
	}

	public void ResetCamera()
	{
		DebugUtil.Log(" ResetCamera ");
		controller.StopAction();
		controller.Config(configs[(int)configType]);
		offset = Vector3.zero;
	}

	public void SetupCastle(Transform target)
	{
		controller = new CameraTargetController(cameraTrans, target);
        
		ConfigController(CameraConfigType.Castle);
		// Rotation is set before ResetPosition because that method places the camera along the
		// camera's current rotation.
		ResetRotation(configs[(int)configType].rotation);
		ResetPosition(target.position);
	}

	public void SetupMove(Transform target, Vector3? position = null)
	{
		if(position == null)
		{
			// The default start is startPosDistance units along -x from the target.
			position = target.transform.position + new Vector3(-Battle.Singleton<CameraHelper>.inst.startPosDistance, 0, 0);
		}
		controller = new CameraTargetController(cameraTrans, target);
		ConfigController(CameraConfigType.Instance);
		ResetRotation(configs[(int)configType].rotation);
		ResetPosition(position.Value);
    }

	public void SetTarget(Vector3 targetPos)
	{
		if(controller != null) {
			// The goal uses the camera's current rotation and distance; the camera is then frozen
			// there, facing the old controller's target rotation.
			var config = GetConfigPosition(targetPos);
            SetFixed(config, controller.rotation);
		}
    }

	public void SetFixed(Vector3 position, Vector3 rotation)
	{
		cameraTrans.position = position;
        cameraTrans.rotation = Quaternion.Euler(rotation);
		controller = new CameraFixedController(cameraTrans);

	}

	public void ResetPosition(Vector3 position)
	{
		if(controller != null)
		{
			Vector3 cameraPos = position + cameraTrans.rotation * new Vector3 (0, 0, -controller.distance);
			controller.transform.position = cameraPos;
		}
		else
		{
			Vector3 cameraPos = position + cameraTrans.rotation * new Vector3 (0, 0, -10);
			cameraTrans.position =cameraPos;
		}
	}

	public float Distance
	{
		get {
			return controller.distance;
		} 
		set {
			controller.distance = value;
		}
	}

	public void ResetRotation(Vector3 rotation)
	{
		cameraTrans.rotation = Quaternion.Euler(rotation);
	}

	public void Update(int count, float deltaTime)
	{
        if (controller == null) { return; }
		
		controller.Update(count, deltaTime);
		// The offset is added after the controller has moved, on every tick.
		controller.transform.position += this.offset;
		
	}

	public void DoLastDeadAction(Transform deadTrans)
	{
	}

	public void DoBeginBattleAction(BaseHeroInfo[] playerList, BaseHeroInfo[] enemyList, Vector3 center)
	{
        var enemyInfo = enemyList[0];
        var enemyObj = GameObject.Find(enemyInfo.id.ToString());
        var enemyTrans = enemyObj.transform;
        var playerInfo = playerList[0];
        var playerObj = GameObject.Find(playerInfo.id.ToString());
        var playerTrans = playerObj.transform;
        var angle = GetRotateAngle(playerTrans, enemyTrans);

        // The previous distance and rotation carry over to the new controller, which follows the
        // first enemy.
        var lastConfig = controller.GetConfig();

		controller = new CameraTargetController(cameraTrans, enemyTrans);
		controller.distanceSpeed = 7;
        ConfigController((CameraConfigType)lastConfig.type, lastConfig);

        // For 0.5 s the delay action lets the enemy-following controller keep moving; the call
        // then swaps in the battle controller.
        CameraAction actionEx = new CameraActionDelayTime(0.5f);
        // The lambda assigns the helper's controller field, so the controller running this chain
        // is dropped once the call runs.
        actionEx.nextAction = new CameraActionCall(()=>{
            controller = new CameraBattleController(cameraTrans, playerList, enemyList, center);
            ConfigController(CameraConfigType.Battle);
            // Added after ConfigController, which would otherwise overwrite it with the Battle
            // preset; e.g. an angle of (0, 270, 0) turns (40, 0, 0) into (40, 270, 0).
            controller.rotation += angle;
        });
        
        controller.PlayAction(actionEx);
        
	}
	
	public void DoEndBattle(Transform target)
	{
		this.offset = Vector3.zero;
		controller = new CameraTargetController(cameraTrans, target);
		ConfigController(CameraConfigType.Instance);
	}

	public void ConfigController(CameraConfigType configType,CameraConfig config = null)
	{
        // Does nothing without a controller. An explicit config is applied as given, and
        // configType is recorded in both cases.
        if (controller == null) { return; }
		if(config == null) { 
			config = configs[(int)configType];
			if (config == null)
			{
				DebugUtil.LogWarning("configType null: " + configType);
				return;
			}
		}
		this.configType = configType;
		controller.Config(config);
	}


	public void DoWinAction(Transform target, System.Action SendWinResult)
	{
		this.offset = Vector3.zero;
		controller = new CameraTargetController(cameraTrans, target);
		controller.distanceSpeed = 8;
		ConfigController(CameraConfigType.BattleWin);
		float angleRotateY = target.rotation.eulerAngles.y;
        // Yaw 180 + target yaw puts the camera in front of the target, looking back at it.
        controller.rotation = new Vector3(configs[(int)configType].rotation.x, 180 + angleRotateY, 0);

		// The chain sets distance 4 on its first update, waits 2 s while the follow closes in,
		// then reports the result.
		CameraAction actionCall = new CameraActionCall(()=>
		{ 
			controller.distance = 4;
		});

		CameraAction actionWait = new CameraActionDelayTime(2);
        CameraAction actionCall2 = new CameraActionCall(() =>
        {
            SendWinResult();
        });

        actionCall.AddActionToLast(actionWait);
		actionCall.AddActionToLast(actionCall2);
		controller.PlayAction(actionCall);

	}

	public void DoSkillAction(Transform trans, Action callBack = null)
	{
		this.offset = Vector3.zero;
		// Aims at the "Bip01" child when present, else at the transform itself. A keepTime of -1
		// means the action never ends by itself and stays until it is stopped or replaced.
		skillOneAction = new CameraActionTarget(trans.Find("Bip01") ?? trans, skillOneSpd, -1, callBack, skillOneDis);
		controller.PlayAction(skillOneAction);
		this.skillTrans = trans;
	}

	public void DoEndSkillAction(Transform trans)
	{
		// The distance is reset from configs slot 3 on every call, but the action is stopped only
		// for the transform last passed to DoSkillAction.
		controller.distance = configs[3].distance;
		this.offset = Vector3.zero;
		if(skillTrans == trans)
		{
			controller.StopAction();
		}
	}

	public void DoMoveTargetAction(Transform trans, float speed, float distance, float rotateX, float rotateY, float keepingTime, Action callBack = null)
	{
		
		float angleRotateY = trans.rotation.eulerAngles.y;
		
		// rotateY turns the camera around the target, starting from its front; e.g. target yaw 90
		// and rotateY 30 give yaw 300.
		controller.rotation = new Vector3(rotateX, 180 + angleRotateY + rotateY, 0);

		controller.distance = distance;

        CameraAction action = new CameraActionTarget(trans, speed, keepingTime, callBack);
		controller.PlayAction(action);

	}

	public void DoMoveTargetAction(Transform trans, float speed, float keepingTime, Action callBack = null)
	{
        CameraAction action = new CameraActionTarget(trans, speed, keepingTime, callBack);
		controller.PlayAction(action);
	}

	public void DoMovePositionAction(Vector3 targetPos, float speed, float keepingTime, Action callBack = null)
	{
        CameraAction action = new CameraActionMove(targetPos, speed, keepingTime, callBack);
		controller.PlayAction(action);
	}

	public void DoMovePositionAction(Vector3 targetPos, float speed, float distance, float keepingTime,float? rotateX = null, float? rotateY = null, Action callBack = null)
	{
		// Null components keep the current target rotation, and z is reset to 0.
		if(rotateX == null) { rotateX = controller.rotation.x; }

		if(rotateY == null) { rotateY = controller.rotation.y; }

		controller.rotation = new Vector3(rotateX.Value, rotateY.Value, 0);

		controller.distance = distance;

        CameraAction action = new CameraActionMove(targetPos, speed, keepingTime, callBack);
		controller.PlayAction(action);
	}

	public Vector3 GetConfigPosition(Vector3 targetPos)
	{
		return targetPos + cameraTrans.rotation * new Vector3 (0, 0, -controller.distance);
	}


    static Vector3 GetRotateAngle(Transform playerTrans, Transform enemyTrans)
    {
        // Rotation from +x to the player-to-enemy direction; e.g. an enemy straight along +z gives
        // euler angles (0, 270, 0).
        var q = Quaternion.FromToRotation(Vector3.right, enemyTrans.position - playerTrans.position);
        var angle = q.eulerAngles;
        return angle;
    }

	/// <summary>
	/// Links the actions in order and returns the first, or null when none are given; every action
	/// except the last has its nextAction overwritten.
	/// </summary>
	public CameraAction SeqActions(params CameraAction[] actions)
	{
        if(actions == null || actions.Length == 0) { return null; }
		var actionStrat = actions[0];
		var actionLast = actionStrat;
		for(int i = 1; i < actions.Length; i++)
		{
			actionLast.nextAction = actions[i];
			actionLast = actions[i];
		}
		return actionStrat;
	}

	public Vector3 GetRotatePositon(Vector3 vect)
	{
		// Uses the controller's target rotation, which differs from the camera's actual rotation
		// while the camera is still turning.
		return Quaternion.Euler(controller.rotation) * vect;
	}

	public void MoveAction(Vector3 moveForward)
	{
		// Shifts the follow point by moveForward * offsetDis and adds 1 to the lerp rate, until
		// StopMoveAction clears both.
		controller.ExOffset(1, moveForward * offsetDis);
	}

	public void StopMoveAction()
	{
		controller.ExOffset(0, Vector3.zero);
	}

}
