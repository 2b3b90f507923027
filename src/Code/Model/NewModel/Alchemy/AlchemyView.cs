/*
 * Full-screen alchemy container that adds the choose, working and award panels to its child
 * objects and shows them by model state. The choose panel is always shown, and a non-zero State
 * also shows the panel at that index in views above it. State changes are applied only while this
 * container is showing.
 */
using Interface.Base;
using UnityEngine;

public class AlchemyView : PopContainer
{
    private AlchemyModel model;

    private PopContainer choose;
    private PopContainer working;
    private PopContainer award;
    private PopContainer[] views;

    void Awake()
    {
        InitUIs();
    }

    private void InitUIs()
    {
        GameObject obj1 = Find("AlchemyChoose");
        GameObject obj2 = Find("AlchemyWorking");
        GameObject obj3 = Find("AlchemyAward");

        choose = obj1.AddComponent<AlchemyChoose>();
        working = obj2.AddComponent<AlchemyWorking>();
        award = obj3.AddComponent<AlchemyAward>();
        // The array order is what lets model.State index it: 0 choose, 1 working, 2 award.
        views = new PopContainer[] { choose, working, award };

        ResetActive();
    }

    private void ResetActive()
    {
        foreach (var view in views)
        {
            view.Show(false);
        }
        views[0].Show(true);
        // Before a model is injected, only the choose panel is shown.
        if (model != null && model.State != 0)
        {
            views[model.State].Show(true);
        }
    }

    public override int ModelId
    {
        get { return (int)EnumModel.Id.alchemy; }
    }

    public override void InjectModel(IModel modelI)
    {
        model = modelI as AlchemyModel;
        model.AddEventListener(AlchemyModel.STATE_CHANGE, OnStateChange);
        ResetActive();
    }

    public override void Dispose()
    {
        model.RemoveEventListener(AlchemyModel.STATE_CHANGE, OnStateChange);
        base.Dispose();
    }

    private void OnStateChange(IEvent obj)
    {
        // A state change that arrives while hidden is not applied here.
        if (isShowing)
        {
            ResetActive();
        }
    }

    protected override bool fullScreen
    {
        get
        {
            return true;
        }
    }

    public void Show(bool isShowing)
    {
        base.Show(isShowing);
        // Hiding the container also hides each child panel, so they don't stay visible on their
        // own.
        if (!isShowing)
        {
            foreach (var view in views)
            {
                view.Show(false);
            }
        }
    }
}
