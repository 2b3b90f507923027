/*
 * Shows the alchemy rewards through the inherited award list and sends the claim request when
 * btn_get is clicked. On AWARD_CHANGE, and on every show, it copies the model's cached items into
 * parallel id and amount arrays for ShowAwards.
 */
using Interface.Base;
using UnityEngine;

public class AlchemyAward : AwardListView
{
    private AlchemyModel model;

    public override void Start()
    {
        base.Start();
        UIEventListener.Get(Find("btn_get")).onClick = OnClickGet;
    }

    private void OnClickGet(GameObject go)
    {
        model.RequestAward();
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.alchemy; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as AlchemyModel;
        model.AddEventListener(AlchemyModel.AWARD_CHANGE, OnAwardChange);
    }

    private void OnAwardChange(IEvent obj = null)
    {
        // Changes arriving while hidden are dropped; ToShow refreshes from the cache, so the next
        // open still shows them.
        if (!isShowing || model == null)
            return;
        var list = model.AwardListCache;
        int[] items = new int[list.Count];
        int[] nums = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            items[i] = (int)list[i].id;
            nums[i] = list[i].num;
        }
        ShowAwards(items, nums);
    }

    protected override void ToShow()
    {
        isShowCoverPanel = true;
        base.ToShow();
        OnAwardChange();
    }

    public override void Dispose()
    {
        model.RemoveEventListener(AlchemyModel.AWARD_CHANGE, OnAwardChange);
        base.Dispose();
    }
}
