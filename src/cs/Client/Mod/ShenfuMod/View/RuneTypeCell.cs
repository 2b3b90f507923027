/*
 * Shows one expandable category row of rune items. UpdateData stores the panel and list but defers
 * building until Awake has run and the rune model is injected. InjectOtherModels re-runs it once
 * the user model, needed for team level, arrives. UpdateCellList reuses cells by rune id: it
 * creates missing ones from the panel's template object, updates existing ones and destroys those
 * whose id left the list. It also sets the row's red dot and enables scroll clipping for six or
 * more items.
 */
using System.Collections.Generic;
using Interface;
using UnityEngine;
using System;

public class RuneTypeCell : PopContainer
{
    public RunePanel panel;

    UIGrid gridSub;
    UIScrollView scrollView;
    GameObject tweenGo;

    public UISprite title;

    List<RuneItemInfo> infoList;
    /// <summary>
    /// Keyed by rune id; owns the cell objects it creates and destroys them on removal or Dispose.
    /// </summary>
    private Dictionary<int, RuneItemCell> cellDict = new Dictionary<int, RuneItemCell>();

    UISprite redPointRune;

    RuneModel model;

    UserModel userModel;

    bool initFlag = false;
    bool updateFlag = false;

    void Awake()
    {
        gridSub = this.Find<UIGrid>("gridSub");
        tweenGo = Find("Tween");
        scrollView = this.Find<UIScrollView>("scrollView");
        title = this.Find<UISprite>("SlicedSprite (Row Outline)");

        redPointRune = this.Find<UISprite>("redPointRune");

        initFlag = true;
        this.InitEventListener();
    }

    private void InitEventListener()
    {
        UIEventListener.Get(title.gameObject).onClick = this.OnClickTitle;
    }

    public override int ModelId
    {
        get
        {
            return (int)EnumModel.Id.rune;
        }
    }

    public override void InjectModel(Interface.Base.IModel modelI)
    {
        this.model = modelI as RuneModel;
    }

    public override int[] OtherModelId
    {
        get
        {
            return new int[] { (int)EnumModel.Id.user };
        }
    }

    public override void InjectOtherModels(List<Interface.Base.IModel> modelsI)
    {
        this.userModel = modelsI[0] as UserModel;

        // Retries with the stored list now that the user model is available.
        this.UpdateData(this.panel, this.infoList);
    }

    //===================处理2018-19新需求，点击某分类，播放tween=====================================
    private void OnClickTitle(GameObject go)
    {
        this.panel.OnClickTypeCellWithGuide(this);
    }

    //拥有可镶嵌符文项
    public void UpdateData(RunePanel dispatcher, List<RuneItemInfo> infoList)
    {
        this.panel = dispatcher;
        this.infoList = infoList;

        // Before Awake or model injection, only a pending flag is set.
        if (!this.initFlag || this.model == null)
        {
            this.updateFlag = true;
        }
        else
        {
            this.DoUpdateData();
        }
    }

    public void DoUpdateData()
    {
        this.updateFlag = false;
        this.UpdateCellList();
    }

    public void ClearDict()
    {
        foreach (var pair in this.cellDict)
        {
            RuneItemCell cell = pair.Value;
            cell.DestroyEffect();
            GameUITools.Destroy(cell.gameObject);
        }
        this.cellDict.Clear();
    }

    void UpdateCellList()
    {
		bool hasActive = this.tweenGo.activeInHierarchy;
		// The tween root is forced active during the rebuild and restored to its prior state at
		// the end.
		this.tweenGo.SetActive(true);

		UIPanel panel = this.scrollView.gameObject.GetComponent<UIPanel>();

        int curCount = this.infoList.Count;
		List<int> idList = new List<int> ();
        bool redPoint = false;      //含有可穿戴符文

        if (curCount > 0)
        {
            for (int i = 0; i < curCount; i++)
            {
                RuneItemInfo info = this.infoList[i];
				idList.Add (info.runeId);
                // The red dot stays on once any rune in the list can be socketed at the player's
                // team level.
                bool canBeSocked = this.model.canBeSocked(info.runeId, (int)this.userModel.myUserInfo.teamLevel);
                if (canBeSocked)
                {
                    redPoint = canBeSocked;
                }
                
                // A duplicate rune id in the list updates the same cell twice rather than creating
                // a second one.
                if (!this.cellDict.ContainsKey(info.runeId))//新建
                {
                    RuneItemCell runeCell = GameUITools.AddNewChild<RuneItemCell>(this.gridSub.gameObject, this.panel.runeItemCellGo);
                    UIDragScrollView dragScroll = runeCell.gameObject.GetComponent<UIDragScrollView>();
                    dragScroll.scrollView = this.scrollView;
                    runeCell.UpdateData(info);
                    this.cellDict[info.runeId] = runeCell;
                    
                    UIEventListener.Get(runeCell.gameObject).onClick = this.OnClickItem;
                }
                else
                {
                    //已有cell，即仅更新
                    RuneItemCell runeCell = this.cellDict[info.runeId];
                    runeCell.UpdateData(info);
                }
            }
        }

		// Runs after the loop so ids present in this list keep their cells.
		RemoveEmpty (idList);
        this.gridSub.Reposition();
        
        // Six or more items use soft clipping; fewer items use no clipping.
        if(curCount >= 6)
        {
            panel.clipping = UIDrawCall.Clipping.SoftClip;       //解除上下拖的保护、避免超过边界时的滑动，会造成抖动
        }
        else
        {
            panel.clipping = UIDrawCall.Clipping.None;     //解除上下拖的保护、避免超过边界时的滑动，会造成抖动
        }
		
		this.tweenGo.SetActive(hasActive);
        this.redPointRune.gameObject.SetActive(redPoint);
    }

    /// <summary>
    /// Keys are collected first because removing entries while enumerating the dictionary would
    /// throw.
    /// </summary>
    private void RemoveEmpty(List<int> newIdList)
    {
        List<int> removeCell = new List<int>();
        foreach (int key in this.cellDict.Keys)
        {
			if (newIdList.IndexOf(key) < 0)
            {
                removeCell.Add(key);
            }
        }

        foreach (int runeId in removeCell)
        {
            RuneItemCell cell = this.cellDict[runeId];
            cell.DestroyEffect();
            GameUITools.Destroy(cell.gameObject);
            this.cellDict.Remove(runeId);
        }
    }

    private void OnClickItem(GameObject go)
    {
        RuneItemCell cell = go.GetComponent<RuneItemCell>();

        if (this.panel != null)
        {
            this.panel.OnClickCell(cell.info);
        }
    }
    //===============关闭当前tween播放======================       关闭其余cell的tween
    public void CloseTween()
    {
        // Plays the title's tween with forward set to false, only while the tween root is active.
        if( this.tweenGo != null && tweenGo.activeInHierarchy)
        {
            UIPlayTween playTween = title.gameObject.GetComponent<UIPlayTween>();
            playTween.Play(false);
        }
    }

    public void OpenTween()
    {
    }

    public void OpenTweenAuto()
    {
        if(this.title != null && title.gameObject.activeInHierarchy)
        {
            UIPlayTween playTween = title.gameObject.GetComponent<UIPlayTween>();
            playTween.Play(false);
        }
    }

	public override void Dispose ()
	{
        if(this.cellDict != null)
        {
            this.ClearDict();
        }
		
		base.Dispose ();
	}

    public GameObject GetAvailableItemCell()
    {
        foreach (var pair in this.cellDict)
        {
            RuneItemCell cell = pair.Value;
            // Returns the first cell whose red dot is showing, in dictionary enumeration order, or
            // null.
            if(cell.redPointRune != null && cell.redPointRune.gameObject.activeInHierarchy)
            {
                return cell.gameObject;
            }
        }

        return null;
    }
}
