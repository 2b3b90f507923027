/*
 * Draws one instance node on a chapter map. An instance whose template has challenge_times of -1
 * appears as a plat or flag marker, and any other instance appears as a house sprite.
 * Show(InstanceTemplate) draws a node that has no InstanceInfo: the house is tinted black and no
 * click handler is bound. Show(InstanceInfo) binds clicks to the injected InstanceModel and
 * subscribes to the info's evaluateUpdate and stateUpdate events. Dispose removes those
 * subscriptions. Child lookups happen lazily in Init, because Start is overridden empty.
 */
using UnityEngine;
using Interface.Base;

public class BlockItem : BaseView {

    private UISprite house;
    private GameObject plat;
    private GameObject flag;
    private GameObject star;

    private InstanceInfo instanceInfo;
    private InstanceModel model;

    private bool isInit;

    public BlockItem() {
    }

    /// <summary>
    /// Runs once and is called by both Show overloads, so the children exist before any of them is
    /// touched. The base Start runs here instead of from Unity's Start.
    /// </summary>
    private void Init() {
        if (isInit) {
            return;
        }
        base.Start();
        house = GameUITools.FindChild<UISprite>(this.gameObject, "house");
        star = GameUITools.FindChild(house.gameObject, "star");
        plat = GameUITools.FindChild(this.gameObject, "plat");
        flag = GameUITools.FindChild(this.gameObject, "flag");
        isInit = true;
    }

    public void Show(InstanceTemplate it) {
        Init();
        // The GameObject is named after the instance id, so an id of 1203 gives the name "1203".
        name = it.instance_id + string.Empty;
        if (it.challenge_times == -1) {
            house.gameObject.SetActive(false);
            flag.SetActive(false);
            plat.SetActive(true);
        } else {
            flag.SetActive(false);
            plat.SetActive(false);
            house.gameObject.SetActive(true);
            house.spriteName = it.icon + string.Empty;
            // A black tint with no click handler marks an instance for which the model holds no
            // InstanceInfo.
            house.color = Color.black;
            house.MakePixelPerfect();
        }
    }

    public void Show(InstanceInfo info) {
        Init();

        instanceInfo = info;
        if (info.instanceTemplate.challenge_times == -1) {
            house.gameObject.SetActive(false);
            // A -1 instance that is not yet passed gets a clickable flag. A passed one shows the
            // plat and takes no clicks.
            if (info.isPassed) {
                flag.SetActive(false);
                plat.SetActive(true);
            } else {
                flag.SetActive(true);
                flag.GetComponent<UIButtonColor>().enabled = true;
                plat.SetActive(false);
                UIEventListener.Get(flag).onClick = OnClick;
            }
        } else {
            flag.SetActive(false);
            plat.SetActive(false);
            house.gameObject.SetActive(true);
            house.GetComponent<UIButtonColor>().enabled = true;
            house.spriteName = info.instanceTemplate.icon + string.Empty;
            house.color = Color.white;
            house.MakePixelPerfect();
            UIEventListener.Get(house.gameObject).onClick = OnClick;
            // Stars appear only on a passed house. Later rating changes reach ShowStar through
            // evaluateUpdate.
            if (info.isPassed) {
                ShowStar();
            }
        }

        // Dispose removes these two listeners, and it needs the instanceInfo stored above to do
        // so.
        instanceInfo.AddEventListener("evaluateUpdate", ShowStar);
        instanceInfo.AddEventListener("stateUpdate", OnStateUpdate);
    }

    /// <summary>
    /// Needs the model from InjectModel and instanceInfo from Show(InstanceInfo). The target
    /// argument is ignored.
    /// </summary>
    public void OnClick(GameObject target = null) {
        model.OpenInstanceView(instanceInfo.instanceId);
    }

    /// <summary>
    /// Turns on star0..star2 under the house's first child while evaluate is greater than the
    /// index. With evaluate 2, star0 and star1 show and star2 is hidden.
    /// </summary>
    private void ShowStar(Interface.Base.IEvent e = null) {
        star.SetActive(true);
        for (int i = 0; i < 3; i++) {
            GameObject go = GameUITools.FindChild(house.transform.GetChild(0).gameObject, "star" + i);
            go.SetActive(instanceInfo.evaluate > i ? true : false);
        }
    }

    /// <summary>
    /// Resets visibility only; the sprite and tint are not set here. A -1 instance always switches
    /// to the plat, even when it showed a flag before.
    /// </summary>
    private void OnStateUpdate(IEvent e) {
        if (instanceInfo.instanceTemplate.challenge_times == -1) {
            house.gameObject.SetActive(false);
            flag.SetActive(false);
            plat.SetActive(true);
        } else {
            flag.SetActive(false);
            plat.SetActive(false);
            house.gameObject.SetActive(true);
            UIEventListener.Get(house.gameObject).onClick = OnClick;
        }
    }

    public override int ModelId {
        get {
            return (int)EnumModel.Id.instance;
        }
    }

    /// <summary>
    /// The cast uses as, so a model of another type leaves model null.
    /// </summary>
    public override void InjectModel(Interface.Base.IModel modelI) {
        model = modelI as InstanceModel;
    }

    public override void Start() { }

    public override void Dispose() {
        base.Dispose();
        if (instanceInfo != null) {
            instanceInfo.RemoveEventListener("evaluateUpdate", ShowStar);
            instanceInfo.RemoveEventListener("stateUpdate", OnStateUpdate);
        }
    }
}
