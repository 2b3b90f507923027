/*
 * Holds guide data and turns most guide requests into events for listeners, with no view work of
 * its own. View requests go out as EVENT_OPEN_GUIDE_VIEW with a ViewInfo whose viewType string
 * picks the view. Template lookups read guideTemplateDict, which must be assigned before any
 * lookup, and per-panel results are cached. The static canBeGuided flag gates CheckGuide, and a
 * separate camera shows guide content on layer 27 above the main view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Battle;
using Interface.Base;


public class GuideModel : EventDispatcher ,IModel
{
	public static string EVENT_OPEN_GUIDE_VIEW = "EVENT_OPEN_GUIDE_VIEW";
	public static string EVENT_GUIDE_STEP_COMPLETE = "EVENT_GUIDE_STEP_COMPLETE";
	public static string EVENT_CHECK_CLOSE_GUIDE = "EVENT_CHECK_CLOSE_GUIDE";
	public static string EVENT_CHECK_GUIDE_PANEL_STATE = "EVENT_CHECK_GUIDE_PANEL_STATE";	
	public static string EVENT_SET_GUIDE_COMPLETE = "EVENT_SET_GUIDE_COMPLETE";	
	public static string EVENT_QUERY_GROUP_STATE = "EVENT_QUERY_GROUP_STATE";	
	public static string EVENT_CLOSE_COMPLETE_GUIDE = "EVENT_CLOSE_COMPLETE_GUIDE";	
	public static string EVENT_SHOW_NPC_GUIDE = "EVENT_SHOW_NPC_GUIDE";	
	public static string EVENT_SHOW_MONSTER_GUIDE = "EVENT_SHOW_MONSTER_GUIDE";
	public static string EVENT_TEST_CLEAR_GUIDE = "EVENT_TEST_CLEAR_GUIDE";
	public static string EVENT_SHOWING_GUIDE = "EVENT_SHOWING_GUIDE";
	public static string EVENT_TOP_GUIDE = "EVENT_TOP_GUIDE";
	public static string EVENT_CLOSE_UI = "EVENT_CLOSE_UI";
    public static string EVENT_CLICK_ANYWHERE_GROUP_COMPLETE = "EVENT_CLICK_ANYWHERE_GROUP_COMPLETE";
    public static string EVENT_LOCK_MAIN_VIEW = "EVENT_LOCK_MAIN_VIEW";
	public static string EVENT_SHOW_AUTO_FIND_PATH = "EVENT_SHOW_AUTO_FIND_PATH";
	public static string EVENT_CLOSE_MASK = "EVENT_CLOSE_MASK";
	public static string EVENT_SHOW_GUIDE_VIEW = "EVENT_SHOW_GUIDE_VIEW";

	/// <summary>
	/// Static, so it is shared by every instance. While it is false, CheckGuide and the calls that
	/// route through it do nothing.
	/// </summary>
	public static bool canBeGuided = true;
	public bool showFirstHero;
	public GuideTemplate guidingTemplate;
	/// <summary>
	/// Keys are template ids as decimal strings, and the lookup methods cast the values to
	/// GuideTemplate.
	/// </summary>
	public Dictionary<string,object> guideTemplateDict;
	public Dictionary<string,object> guideHeroTemplateDict;
	public bool enemyFirstCasting;
	/// <summary>
	/// Filled on demand by GetTemplateListByPanel and never cleared, so later changes to
	/// guideTemplateDict don't reach panels already looked up.
	/// </summary>
	private Dictionary<string,  List<GuideTemplate>> panelTemplateDict = new Dictionary<string, List<GuideTemplate>> ();
	public Camera guideSceneCamera;

	public int Id
	{
		get{return (int)EnumModel.Id.guide;}
	}

	/// <summary>
	/// Needs Camera.main to exist. The new camera is parented to it at zero offset, so it follows
	/// the main view. Nothing clear keeps the frame already drawn, depth 10 renders it after
	/// lower-depth cameras, and the culling mask draws only layer 27.
	/// </summary>
	public void CreateGuideSceneCamera()
	{
		GameObject cameraGo = new GameObject();
		guideSceneCamera = cameraGo.AddComponent<Camera>();
		guideSceneCamera.gameObject.name = "guideSceneCamera";
		guideSceneCamera.transform.parent = Camera.main.transform;
		guideSceneCamera.transform.localPosition = new Vector3(0,0,0);
		guideSceneCamera.clearFlags=CameraClearFlags.Nothing;
		guideSceneCamera.cullingMask = (1<<27);
		guideSceneCamera.depth=10;
		GameObject.Destroy (guideSceneCamera.GetComponent<AudioListener>());

	}

	/// <summary>
	/// Does nothing if CreateGuideSceneCamera has not run yet.
	/// </summary>
	public void EnableGuideSceneCamera(bool enabled)
	{
		EnableCamera (guideSceneCamera,enabled);
	}

	private void EnableCamera(Camera camera,bool enabled)
	{
		if(camera!=null)
		{
			camera.gameObject.SetActive (enabled);
		}
	}
		
	/// <summary>
	/// currGuideId is recorded before the style switch, even for a style with no case. Style 0
	/// opens a tip and style 1 a level-up view, both after a mask-close request. Style 2 keeps the
	/// mask and sends the NPC event, while style 3 closes the mask first and sends the monster
	/// event.
	/// </summary>
	public void ShowGuide(GuideTemplate template)
	{
		if (template == null) 
		{
			return;
		}
		DebugUtil.Log("showing guide id = "+template.template_id);
		Singleton<GuideManager>.inst.currGuideId = template.template_id;
		switch(template.style)
		{
		case 0:
			CheckCloseMask ();
			ShowGuideTip (template.template_id);
			break;
		case 1:
			CheckCloseMask ();
			ShowGuideLevelUp (template.template_id);
			break;			
		case 2:
			if (template.show_npc > 0) 
			{
				// This changes the passed template object itself, so anyone who holds the same
				// object later sees show_mask as 0.
				template.show_mask = 0;
				ShowGuideTip (template.template_id);
			}
			DispatchEvent (new CustomEvent (EVENT_SHOW_NPC_GUIDE, template));
			break;
		case 3:
			CheckCloseMask ();
			if (template.show_npc > 0) 
			{
				template.show_mask = 0;
				ShowGuideTip (template.template_id);
			}
			DispatchEvent (new CustomEvent (EVENT_SHOW_MONSTER_GUIDE, template));
			break;
		}
	}

	public void ClearCurrGuide()
	{
		guidingTemplate = null;
	}

	public void UpdateCurrGuide(GuideTemplate guideTemplate)
	{
		guidingTemplate = guideTemplate;
	}

	public void ShowSpecifyGuideTip(int guideId,GameObject specifyTarget)
	{
		ViewInfo vInfo = new ViewInfo();
		vInfo.viewType = "specifyGuideDesc";
		// Listeners read this array by position: the guide id first, then the target object.
		vInfo.data = new object[]{guideId,specifyTarget};
		DispatchEvent(new CustomEvent(EVENT_OPEN_GUIDE_VIEW, vInfo));
	}

	private void ShowGuideTip(int guideId)
	{
		ViewInfo vInfo = new ViewInfo();
		vInfo.viewType = "guideDesc";
		vInfo.data = (guideId);
		DispatchEvent (new CustomEvent (EVENT_OPEN_GUIDE_VIEW, vInfo));
	}

	private void ShowGuideLevelUp(int id)
	{
		ViewInfo vInfo = new ViewInfo();
		vInfo.viewType = "guideLevelUp";
		vInfo.data = id;
		DispatchEvent(new CustomEvent(EVENT_OPEN_GUIDE_VIEW, vInfo));
	}

	public void ShowGuideMaskPanel(NpcTemplate npcTemplate,List<GameObject> targetList)
	{
		ViewInfo vInfo = new ViewInfo();
		vInfo.viewType = "guideMaskPanel";
		object[] data = new object[]{npcTemplate,targetList};
		vInfo.data = data;
		DispatchEvent(new CustomEvent(EVENT_OPEN_GUIDE_VIEW, vInfo));
	}
		
	/// <summary>
	/// Uses the same viewType as the other overload, but its array has three slots: an empty NPC
	/// slot, a one-item target list, then the callback, which may be null.
	/// </summary>
	public void ShowGuideMaskPanel(GameObject go,Action callBack = null)
	{		
		ViewInfo vInfo = new ViewInfo();
		vInfo.viewType = "guideMaskPanel";
		object[] data = new object[]{null,new List<GameObject>{go},callBack};
		vInfo.data = data;
		DispatchEvent(new CustomEvent(EVENT_OPEN_GUIDE_VIEW, vInfo));
	}

	public void CloseCompleteGuide(int guideId)
	{
		DispatchEvent(new CustomEvent(EVENT_CLOSE_COMPLETE_GUIDE, guideId));
	}

	public void CheckGuide()
	{
		if(!canBeGuided)
		{
			return;
		}
		DispatchEvent (new CustomEvent (EVENT_CHECK_GUIDE_PANEL_STATE, "MainView"));
		DispatchEvent(new CustomEvent(EVENT_CHECK_GUIDE_PANEL_STATE, "NPC"));
	}

	public void DelayCheckGuide()
	{
		// Defers CheckGuide by 0.2 through the shared timer, so canBeGuided is read when the task
		// runs, not now.
		TimerUtils.ins.AddTask (0.2f, CheckGuide, 1);
	}

	public void CheckAlertGuide()
	{
		DispatchEvent (new CustomEvent (EVENT_CHECK_GUIDE_PANEL_STATE, "AlertContainer"));
	}

	/// <summary>
	/// The clear event goes out before the re-check, so listeners reset first. The re-check still
	/// stops if canBeGuided is false.
	/// </summary>
	public void ClearGuide()
	{
		DispatchEvent (new CustomEvent (EVENT_TEST_CLEAR_GUIDE, null));
		CheckGuide ();
	}
	public void UpdateCanBeGuide ()
	{
		canBeGuided = true;
		CheckGuide ();
	}

	/// <summary>
	/// The int id becomes a string key, so 1001 looks up "1001". A missing id returns null, and a
	/// value that is not a GuideTemplate throws on the cast.
	/// </summary>
	public GuideTemplate GetGuideTemplate(int templateId)
	{
		string id = templateId.ToString ();
		return guideTemplateDict.ContainsKey (id) ? (GuideTemplate)guideTemplateDict[id] : null;
	}
	public GuideHeroTemplate GetGuideHeroTemplate(int model)
	{
		string id = model.ToString ();
		return guideHeroTemplateDict.ContainsKey (id) ? (GuideHeroTemplate)guideHeroTemplateDict [id] : null;
	}

	/// <summary>
	/// Uses the same filter as GetTemplateListByPanel but without the cache. The ids come out in
	/// the dictionary's enumeration order.
	/// </summary>
	public List<int> GetTemplateIdListByPanel(string panelName)
	{
		List<int> list = new List<int> ();
		foreach(var item in guideTemplateDict)
		{			
			GuideTemplate tmp = (GuideTemplate)item.Value;
			if (tmp != null)
			{
				if (tmp.panel_name == panelName)
				{
					list.Add (tmp.template_id);
				}
			}
		}
		return list;
	}

	public void SetGuideComplete(int guideId)
	{
		DispatchEvent (new CustomEvent (EVENT_SET_GUIDE_COMPLETE, guideId));
	}

	public void CheckTopGuide()
	{
		DispatchEvent (new CustomEvent (EVENT_TOP_GUIDE, null));
	}

	public void CloseUi()
	{
		DispatchEvent (new CustomEvent (EVENT_CLOSE_UI, null));
	}
	/// <summary>
	/// A panel with no matches still gets an empty list cached. Each later call returns that same
	/// list object, so anything a caller adds or removes changes the cache.
	/// </summary>
	public List<GuideTemplate> GetTemplateListByPanel(string panel)
	{
		if (!panelTemplateDict.ContainsKey (panel)) 
		{
			List<GuideTemplate> resultTemplateList = new List<GuideTemplate>();
			foreach(var item in guideTemplateDict)
			{			
				GuideTemplate tmp = (GuideTemplate)item.Value;
				if (tmp != null)
				{
					if (tmp.panel_name == panel)
					{
						resultTemplateList.Add (tmp);
					}
				}
			}
			panelTemplateDict[panel] = resultTemplateList;
		}		
		return panelTemplateDict [panel];
	}

	public void CheckGuideOnClose ()
	{
		DispatchEvent (new CustomEvent (EVENT_CHECK_CLOSE_GUIDE, null));
	}

    public void LockMainView(bool lockState)
    {
		DispatchEvent (new CustomEvent (EVENT_LOCK_MAIN_VIEW, lockState));
    }

	public void ShowAutoFindPath (bool state)
	{
		DispatchEvent (new CustomEvent (EVENT_SHOW_AUTO_FIND_PATH, state));
	}

	public void CheckCloseMask ()
	{
		DispatchEvent (new CustomEvent (EVENT_CLOSE_MASK, null));
	}

	public void ShowGuideView (bool show)
	{
		DispatchEvent (new CustomEvent (EVENT_SHOW_GUIDE_VIEW, show));
	}

	public void QueryGroupState()
	{
		DispatchEvent (new CustomEvent (EVENT_QUERY_GROUP_STATE, null));
	}
}
