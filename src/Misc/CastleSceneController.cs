/*
 * Runs the main castle scene. It spawns the local player, other online players and NPCs built from
 * templates, moves them, and passes walk events between the avatars and the server through
 * CastleModel. Models are injected first; InjectManager then preloads NPC models and registers
 * event listeners. The scene-ready event builds the castle objects, registers the per-frame tick
 * and spawns players, and ClearScene returns everything to the resource manager. Update drives the
 * walk controllers, the guide arrows that lead the player to a target NPC, and a periodic fall
 * check. Most handlers do nothing unless isMainCastleReady holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Battle;
using UnityEngine;
using Interface.Base;
using Utils;
using pb;

/// <summary>
/// Receives its CastleModel, the models listed in OtherModelId and the manager, and ticks once it
/// is added to the tick manager. InjectManager calls Init, which uses the castle model and the
/// other models, so it has to run after both other injections.
/// </summary>
public class CastleSceneController : IController, IModelInjection, IManagerInjection, ITick
{
    /// <summary>
    /// Seconds between fall checks in Update. With the default of 1, CheckMainPlayerPosValid runs
    /// about once per second, plus once when the main player spawns.
    /// </summary>
    public float CHECK_POS_INTERVAL = 1f;

    //超出这个高度则认为掉落，读取出生位置
    private const float DROP_Y = -40f;

    /// <summary>
    /// Character model used when a head id has no entry in headModelDict. It is also written into
    /// every other player's Player.modelId when their model loads.
    /// </summary>
    private const int PLAYER_MODEL_ID = 31016;
    private const int NPC_NOTIFY_EFFECT_ID = 11027;

    /// <summary>
    /// Distance scale for the guide arrows. Arrows hide once the player is within five times this
    /// value of the guide NPC, which is 0.5 with the default.
    /// </summary>
    public static float disToGuideNpc = 0.1f;

    /// <summary>
    /// Effect ids for the resource manager. RecycleArrow and RecycleEffect return each object under
    /// the same id it was loaded with.
    /// </summary>
    private const int ARROW_WALKABLE = 16006;
    private const int ARROW_UNWALKABLE = 16007;
    private const int ARROW_GUIDE = 11035;
    private const int RING_GREEN = 11032;
    private const int RING_RED = 11019;

    private static float guideArrowY = 0.01f;

    /// <summary>
    /// Time.time of the last fall check. It starts at 0, so the first check runs as soon as
    /// Time.time passes CHECK_POS_INTERVAL.
    /// </summary>
    float lastCheckPosTime = 0;

    /// <summary>
    /// Spacing of guide arrows along the line to the NPC. There are ARROW_COUNT copies, so at most
    /// 10 arrows covering about 23 units can show, and arrowAppearInterval seconds pass between
    /// arrows appearing.
    /// </summary>
    public static float arrowLen = 2.3f;
    private static int ARROW_COUNT = 10;
    public static float arrowAppearInterval = 0.4f;


    private readonly Vector3[] followOffset = new Vector3[]{
        new Vector3(0f,0f,0f),
        new Vector3(1f,0f,-1.5f),
        new Vector3(-1f,0f,-1.5f),
        new Vector3(-1.5f,0f,-3.0f),
        new Vector3(1.5f,0f,-3.0f)
    };

    private SceneModel sceneModel;
    private PirateBattleModel pirateBattleModel;
    private JoysModel joyModel;
    private TeamModel teamModel;
    private BattleModel battleModel;
    private BattleArmyModel battleArmyModel;
    private HeroModel heroModel;
    private InstanceModel instanceModel;
    private MainViewModel mainViewModel;
    private GuideModel guideModel;
    private CastleModel model;
    private UserModel userModel;
    private GuardModel guardModel;
    private MyUserInfo myUserInfo;

    private Manager manager;

    /// <summary>
    /// Main player's avatar, assigned when its model finishes loading. It is null before that and
    /// after OnTeamHeadUpdate recycles it.
    /// </summary>
    private GameObject character;
    private Animator animator;

    private List<Transform> spawnPoint;
    /// <summary>
    /// The two start markers bound the rectangle GetStartPosition picks from; startPoint1 also
    /// supplies the height and the fallback rotation.
    /// </summary>
    private Transform startPoint1;
    private Transform startPoint2;
    /// <summary>
    /// The scene's "&lt;sceneId&gt;_config" object, hidden while the castle runs and shown again
    /// just before ClearScene destroys it.
    /// </summary>
    private GameObject config;

    /// <summary>
    /// NPC objects keyed by template id: notify effect clones here, models in npcDict and title
    /// billboards in npcTitleDict. UpdateNpcVisible and AdjustNpcPosition expect an id to appear in
    /// all three.
    /// </summary>
    private Dictionary<int, GameObject> npcNotifyGoDict = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> npcDict = new Dictionary<int, GameObject>();
    private Dictionary<int, GameObject> npcTitleDict = new Dictionary<int, GameObject>();
    /// <summary>
    /// The ARROW_COUNT guide arrow clones. It stays null until the guide arrow effect loads, which
    /// is why HideArrowToNpc checks its size first.
    /// </summary>
    private List<GameObject> guideGoList;
    private List<Transform> npcPoint;
    /// <summary>
    /// NPC templates keyed by template id as a string; GetNpcTemplate converts int ids to string
    /// keys.
    /// </summary>
    private Dictionary<string, object> npcTemplateDict;

    /// <summary>
    /// Hero icon id mapped to character model id, filled by InitHeadModelDict and read by
    /// GetModelId.
    /// </summary>
    private Dictionary<int, int> headModelDict = new Dictionary<int, int>();

    /// <summary>
    /// Walk controller on the main avatar. Update, OnClickFloor and OnStopWalk do nothing while it
    /// is null or disabled.
    /// </summary>
    private SceneWalkController walkController;

    /// <summary>
    /// User id of the main player once SpawnMainPlayer has seen one. A nonzero value makes
    /// CheckSpawnMainPlayer only refresh the name instead of spawning again; ClearSceneData resets
    /// it to 0.
    /// </summary>
    private long mainPlayerId;

    /// <summary>
    /// Walk controllers of other players keyed by user id, added only when a model finishes
    /// loading. The main player is never stored here.
    /// </summary>
    private Dictionary<long, PlayerWalkController> playerControllerDict = new Dictionary<long, PlayerWalkController>();
    private List<Player> playerList = new List<Player>(){};
    /// <summary>
    /// User ids whose models have been requested, including ones still loading. This list, not
    /// playerControllerDict, decides duplicates and the spawn cap in SpawnPlayer.
    /// </summary>
    private List<long> playerIdList = new List<long>();

    /// <summary>
    /// Shared notify effect, loaded once; each NPC gets its own clone of it.
    /// </summary>
    private GameObject npcNotifyEffect;
    private GameObject arrowWalkableGo;
    private GameObject arrowUnWalkableGo;
    private GameObject arrowGuideGo;
    private GameObject ringRedGo;
    private GameObject ringGreenGo;
    /// <summary>
    /// Template id of the NPC the guide leads to. Zero or less means no guide, which
    /// CheckShowGuideArrow and CheckShowNpcGuide test.
    /// </summary>
    public int guideNpcId = 0;
    public GuideTemplate guideTemplate = null;
    /// <summary>
    /// Number of guide arrows currently allowed to show; -1 means CheckArrowIndex starts a new
    /// sequence on its next call.
    /// </summary>
    private int arrowCurrIndex = -1;
    private float lastArrowTime;


    /// <summary>
    /// Matches chat text that begins with "-gm" followed by a space; OnGmRequest then splits the
    /// text on spaces.
    /// </summary>
    private Regex regex = new Regex(@"^\-gm(\x20).*$");


    public void InjectModel(IModel modelI)
    {
        // The as cast leaves model null if a different model type is passed in.
        model = modelI as CastleModel;
    }

    /// <summary>
    /// Opens the info panel for another player whose avatar was clicked. Other players are named
    /// "player_&lt;userId&gt;", so "player_42" yields user id 42. The main avatar is named by its
    /// bare id, has no underscore, and is ignored. Every click first cancels auto path finding and
    /// the guide target.
    /// </summary>
    private void OnClickPlayer(IEvent obj)
    {
        RaycastHit hit = (RaycastHit)obj.eventData;
        string name = hit.collider.gameObject.name;
        CheckCloseAutoFindPath();

        if (name != null && name.IndexOf('_') >= 0)
        {
            string[] nl = name.Split('_');
            string id = nl[1];
            long userId = System.Convert.ToInt64(id);
            
            // Only players whose model has loaded are in playerControllerDict, and the panel opens
            // only if the Player carries user data.
            if (playerControllerDict.ContainsKey(userId)){
                PlayerWalkController playerWalkController = playerControllerDict[userId];
                if (playerWalkController.player.user != null){
                    model.OpenPlayerInfoPanel(playerWalkController.player);
                }
            }
        }
    }

    /// <summary>
    /// Handles a floor tap. Event data is an object array holding the RaycastHit and a flag that
    /// both sets the walk's sending flag and shows the destination marker. Nothing happens while
    /// the main walk controller is missing or disabled.
    /// </summary>
    private void OnClickFloor(IEvent obj)
    {
        object[] data = (object[])obj.eventData;
        RaycastHit hit = (RaycastHit)data[0];
        bool showArrow = (bool)data[1];
        if (walkController && walkController.enabled)
        {
            // A manual walk releases any guide lock on the main view and its mask, and cancels
            // auto path finding to an NPC.
            if(guideModel != null){
                guideModel.LockMainView(false);
                guideModel.CheckCloseMask();
            }

            CheckCloseAutoFindPath();
            walkController.sendingFlag = showArrow;
            walkController.WalkTo(hit.point, 0.3f, null, null, true, true);
            // If the nearest walkable point has the same x and z as the tapped point, the tap
            // landed on walkable ground and the walkable marker is shown; otherwise the unwalkable
            // marker is shown. Height is ignored in this comparison.
            Vector3 walkablePosition = SceneStepManager.inst.GetClosestWalkablePoint(hit.point);
            if(showArrow){
                // RecycleArrow returns the walk markers to the pool after each play and nulls the
                // fields, so they are requested again here when missing.
                if(arrowWalkableGo == null)
                    SpawnWalkArrow();
                if (walkablePosition.x == hit.point.x && walkablePosition.z == hit.point.z)
                    ShowArrow(arrowWalkableGo, hit.point);
                else
                    ShowArrow(arrowUnWalkableGo, hit.point);
            }
        }
    }

    /// <summary>
    /// Per-frame guide arrow update, called from Update. With no guide target it hides the arrows.
    /// Otherwise, once the target NPC's notify clone exists, it places the green ring on the NPC
    /// and hides the arrows if the NPC's option is not visible. It then turns the notify state on
    /// and shows arrows until the player is within disToGuideNpc * 5.
    /// </summary>
    private void CheckShowGuideArrow(){
        if (guideNpcId <= 0){
            if (arrowGuideGo != null && arrowGuideGo.activeInHierarchy)
            {
                HideArrowToNpc();
            }
            return;
        }


        if (npcNotifyGoDict == null || !npcNotifyGoDict.ContainsKey(guideNpcId)){
                return;
        }
        GameObject npcGo = npcNotifyGoDict.ContainsKey(guideNpcId) ? npcDict[guideNpcId] : null;
        Vector3 arrowDir = npcGo.transform.position - character.transform.position;

        float dis = DistHelper.Distance(npcGo.transform.position, character.transform.position);
        GameObject ringGo = ringGreenGo;
        // The ring copies the NPC's position and scale, so it fits NPCs of any size.
        ringGo.transform.position = npcGo.transform.position;
        ringGo.transform.localScale = npcGo.transform.localScale;
        ringGo.SetActive(true);


        NpcTemplate npcTemplate = GetNpcTemplate(guideNpcId);
        // When the option is hidden, the arrows are hidden but the ring set above stays active.
        if(npcTemplate != null && !model.GetNpcVisible(npcTemplate.option_id)){
            HideArrowToNpc();
            return;
        }
        // Sets the option's notify state to true in the model when it is off, so the guide NPC
        // shows its notify effect.
        bool notifyState = model.GetNpcNotifyState(npcTemplate.option_id);
        if (!notifyState){
            model.UpdateNpcNotifyState(npcTemplate.option_id, true);
        }

        // Example with the default 0.1: at 0.6 units away the arrows still show; at 0.5 or closer
        // they are hidden.
        if (dis > disToGuideNpc * 5){
            ShowArrowToNpc(npcGo);
        }
        else{
            HideArrowToNpc();
        }
    }

    /// <summary>
    /// Advances the arrow reveal sequence. A new sequence starts at index 0, and the index grows by
    /// one per call once more than arrowAppearInterval seconds have passed. It resets to -1 when
    /// arrowLen * index exceeds the distance. With dis 7 and arrowLen 2.3 the index climbs 0, 1, 2,
    /// 3 and resets on reaching 4, since 9.2 &gt; 7, so arrows appear one by one and then start
    /// over.
    /// </summary>
    private void CheckArrowIndex(float dis){
        if (arrowCurrIndex == -1)
        {
            arrowCurrIndex = 0;
            lastArrowTime = Time.time;
        }
        float detaT = Time.time - lastArrowTime;
        if (detaT > arrowAppearInterval){
            arrowCurrIndex ++;
            lastArrowTime = Time.time;
        }
        if (dis < arrowLen * arrowCurrIndex){
            arrowCurrIndex = -1;
        }
    }

    /// <summary>
    /// Deactivates every guide arrow clone. It does nothing until the full set of ARROW_COUNT
    /// clones exists.
    /// </summary>
    private void HideArrowToNpc()
    {
        if (guideGoList != null && guideGoList.Count >= ARROW_COUNT)
        {
            for (int i = 0; i < ARROW_COUNT; i ++){
                GameObject go = guideGoList[i];
                if (go != null && go.activeInHierarchy){
                    go.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Lays guide arrows from the player toward the NPC. Arrow i shows only while i is below
    /// arrowCurrIndex and the NPC is farther away than arrowLen * i. Each arrow is placed i *
    /// arrowLen - 0.5 along the line and lifted 0.2, so arrow 0 sits half a unit behind the player
    /// and arrow 2 sits 4.1 units ahead.
    /// </summary>
    private void ShowArrowToNpc(GameObject npcGo)
    {
        Vector3 startPos = character.transform.position;
        Vector3 endPos = npcGo.transform.position;
        Vector3 arrowDir = endPos - startPos;
        Vector3 unitDir = arrowDir.normalized;
        float dis = arrowDir.magnitude;

        CheckArrowIndex(dis);

        for (int i = 0; i < ARROW_COUNT; i++)
        {
            GameObject go = guideGoList[i];

            if (i < arrowCurrIndex && dis > arrowLen * i)
            {
                if (!go.activeInHierarchy)
                {
                    go.SetActive(true);
                    // The effect is replayed only when the arrow turns active, so an arrow that
                    // stays visible keeps its running effect and is only moved.
                    EffectPlayInfo epi = go.GetComponent<EffectPlayInfo>();
                    epi.Play();
                }
                Vector3 pos = startPos + unitDir * (i * arrowLen - 0.5f);
                pos = new Vector3(pos.x, pos.y + 0.2f, pos.z);
                go.gameObject.transform.position = pos;
                //按照观察方向向量转换为四元数
                go.gameObject.transform.LookAt(npcGo.transform);
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows a walk marker at a point and restarts its effect from the beginning. When the effect
    /// finishes, playOverAction calls RecycleArrow, which returns both walk markers to the pool.
    /// </summary>
    private void ShowArrow(GameObject arrow, Vector3 position)
    {
        if(arrow != null){
            arrow.SetActive(true);
            EffectPlayInfo epi = arrow.GetComponent<EffectPlayInfo>();
            epi.playOverAction = RecycleArrow;
            epi.Stop();
            epi.Play();

            arrow.transform.position = position;
        }
    }

    private void ShowMaskNpc(NpcTemplate npcTemplate)
    {
        // Closes the current guide UI and asks the guide model for its mask panel around the NPC.
        // The list holds the model, notify and title objects in that order; the title entry is
        // null if no title was created.
        guideModel.CloseUi();
        int templateId = npcTemplate.template_id;
        GameObject npcNotifyGo = 
            npcNotifyGoDict.ContainsKey(templateId) ? npcNotifyGoDict[templateId] : null;
        GameObject npcGo =
            npcNotifyGoDict.ContainsKey(templateId) ? npcDict[templateId] : null;
        GameObject npcTitleGo = npcTitleDict.ContainsKey(templateId) ? npcTitleDict[templateId] : null;
        if(npcNotifyGo != null && npcGo != null){
            List<GameObject> npcGoList = new List<GameObject>();
            npcGoList.Add(npcGo);
            npcGoList.Add(npcNotifyGo);
            npcGoList.Add(npcTitleGo);
            guideModel.ShowGuideMaskPanel(npcTemplate, npcGoList);
        }
    }


    //判断挑战面板是否激活
    private bool IsChapterOpen()
    {
        // Returns false when there is no UI root, when it is inactive, or when its InstanceView
        // child is missing or inactive. Otherwise it returns true if either the BlockPanel or the
        // ChapterPanel under InstanceView is active.
        if (GameUITools.ui == null)
        {
            return false;
        }
        GameObject uiRoot = GameUITools.ui.gameObject;
        if (!uiRoot.activeInHierarchy)
        {
            return false;
        }
        Transform instanceTraans = uiRoot.transform.Find("InstanceView");
        if (instanceTraans == null || !instanceTraans.gameObject.activeInHierarchy)
        {
            return false;
        }
        Transform blockTrans = instanceTraans.gameObject.transform.Find("BlockPanel");
        Transform chapterPanelTrans = instanceTraans.gameObject.transform.Find("ChapterPanel");
        bool blockOpen = blockTrans != null && blockTrans.gameObject.activeInHierarchy;
        bool chapterOpen = chapterPanelTrans != null && chapterPanelTrans.gameObject.activeInHierarchy;
        return blockOpen || chapterOpen;
    }


    //判断改名界面是否激活
    private bool IsChangeNameOpen()
    {
        // Reads the state recorded under this panel name in PanelStateManager.
        return PanelStateManager.inst.GetPanelState("BattleArmyChangeName");
    }

    private void OnShowNpcMenu(IEvent obj)
    {
        // Event data is an NPC template id. An unknown id yields a null template, which
        // WalkToAndShowNpcMenu ignores.
        int id = (int)obj.eventData;
        NpcTemplate npcTemplate = GetNpcTemplate(id);
        WalkToAndShowNpcMenu(npcTemplate);
    }

    /// <summary>
    /// Turns off the guide's auto path indicator and forgets the guide NPC, hiding its arrows. It
    /// runs before every user-driven walk or click.
    /// </summary>
    private void CheckCloseAutoFindPath(){
        if(guideModel != null){
            guideModel.ShowAutoFindPath(false);
        }
        ClearGuideNpc();
    }

    /// <summary>
    /// Resets the guide target to none (id 0, no template) and lets the guide model re-check its
    /// state on close.
    /// </summary>
    private void ClearGuideNpc()
    {
        this.guideNpcId = 0;
        this.guideTemplate = null;
        HideArrowToNpc();
        if (guideModel != null){
            guideModel.CheckGuideOnClose();
        }
    }

    private void OnClickNpc(IEvent obj)
    {
        // Resolves the NPC from the clicked collider's name ("Npc_12" gives template 12) and walks
        // to it, opening its menu on arrival.
        CheckCloseAutoFindPath();
        RaycastHit hit = (RaycastHit)obj.eventData;
        string name = hit.collider.gameObject.name;
        Vector3 point = hit.point;
        int templateId = GetNpcTemplateId(name);
        NpcTemplate npcTemplate = GetNpcTemplate(templateId);
        GameObject npc = GameObject.Find("Npc_" + npcTemplate.template_id);
        WalkToAndShowNpcMenu(npcTemplate);
        
    }

    /// <summary>
    /// Walks the main player to the object named "Npc_&lt;template id&gt;" and opens its menu on
    /// arrival. The stop distance is both capsule radii plus 3, so with radii 0.5 and 1 the player
    /// stops 4.5 units from the NPC's center.
    /// </summary>
    private void WalkToAndShowNpcMenu(NpcTemplate npcTemplate){
        if (npcTemplate == null){
            return;
        }
        GameObject npc = GameObject.Find("Npc_" + npcTemplate.template_id);
        Vector3 selfPosition = npc.transform.position;

        SceneWalkCallBack Action = () =>
        {
            ShowNpcMenu(npc.name);
        };

        walkController.WalkTo(selfPosition,
            character.GetComponent<CapsuleCollider>().radius + npc.GetComponent<CapsuleCollider>().radius + 3,
             Action);
    }

    /// <summary>
    /// Walks to the NPC for an option id, unless the castle is not ready, the option is hidden, or
    /// the NPC object is missing or inactive. forceWalk locks the main view during the walk;
    /// otherwise the auto path indicator shows. On arrival, showMenu unlocks the view and opens the
    /// NPC menu. Without showMenu, showMask shows the guide mask, or else the view is only
    /// unlocked. callBack runs last in both cases.
    /// </summary>
    private void WalkToNpc(int npcOptionId, bool showMenu = false, bool showMask = false, bool forceWalk = true, EventDelegate.Callback callBack = null){
        if (!isMainCastleReady){
            return;
        }

        if (!model.GetNpcVisible(npcOptionId)){
            return;
        }

        // The option id maps to the first matching template in dictionary order, and to that
        // template's model in npcDict.
        NpcTemplate npcTemplate = GetNpcTemplateByOptionId(npcOptionId);
        GameObject npcGo = GetNpcGoByOptionId(npcOptionId);
        if (npcGo == null || !npcGo.activeInHierarchy){
            return;
        }
        if (walkController != null && npcGo != null && npcGo.activeInHierarchy)
        {

            SceneWalkCallBack AutoWalkAction = () =>
            {
                guideModel.LockMainView(false);
                ShowNpcMenu(npcGo.name);
                if (callBack != null){
                    callBack();
                }
                
            };

            SceneWalkCallBack WalkAction = () =>
            {
                if (showMask){
                    ShowMaskNpc(npcTemplate);
                }
                else{
                    guideModel.LockMainView(false);
                }
                if (callBack != null)
                    callBack();
            };

            
            if(forceWalk){
                guideModel.LockMainView(true);
            }
            else{
                guideModel.ShowAutoFindPath(true);
            }

            SceneWalkCallBack action = showMenu ? AutoWalkAction : WalkAction;
            
        walkController.WalkTo(npcGo.transform.position,
                      character.GetComponent<CapsuleCollider>().radius + npcGo.GetComponent<CapsuleCollider>().radius + 3, 
                      action);
        }
    }

    private void ReceivePlayerLeave(IEvent obj){
        long playerId = (long)obj.eventData;
        PlayerWalkController controller = GetPlayerWalkController(playerId);
        // Recycles a departed player's avatar if it has loaded, then drops the id from
        // playerIdList so the player can be spawned again later.
        if (controller && !IsMainPlayer(controller.player.userId))
        {
            RecyclePlayer(controller);
        }
        int position = playerIdList.IndexOf(playerId);
        if (position >= 0)
        {
            playerIdList.RemoveAt(position);
        }
    }


    private void ReceiveTerminalChange(IEvent obj)
    {
        // Server notice of a new destination for another player. The current spot is taken from
        // the avatar itself, the target position and rotation are decoded from the message, and
        // the avatar walks there. Notices about the main player are ignored.
        sc_17003 terminalChangeInfo = (sc_17003)obj.eventData;
        PlayerWalkController controller = GetPlayerWalkController(terminalChangeInfo.user_id);

        if (controller && !IsMainPlayer(controller.player.userId))
        {
            controller.player.currentPosition = controller.gameObject.transform.position;
            controller.player.terminalPosition = CastleConst.PositionToVector(terminalChangeInfo.terminal);
            controller.player.terminalRotation = CastleConst.PositionToRotation(terminalChangeInfo.terminal);
            controller.WalkToTerminal();
        }
    }

    /// <summary>
    /// Server notice of another player's current position. The stored position is always updated,
    /// but the avatar walks to its terminal again only when the report is at least maxDis (100)
    /// units from where the avatar stands.
    /// </summary>
    private void ReceiveCurrentChange(IEvent obj){
        sc_17005 currentChange = (sc_17005)obj.eventData;

        PlayerWalkController controller = GetPlayerWalkController(currentChange.user_id);

        int maxDis = 100;
        if (controller && !IsMainPlayer(controller.player.userId))
        {
            controller.player.currentPosition = CastleConst.PositionToVector(currentChange.current);
            if (DistHelper.Distance(controller.player.currentPosition,
                                    controller.gameObject.transform.position) >= maxDis)
            {
                controller.WalkToTerminal();
            }
        }
    }

    private PlayerWalkController GetPlayerWalkController(long userId)
    {
        // Returns null when the user has no loaded avatar; callers test the result with Unity's
        // object-to-bool conversion.
        PlayerWalkController controller;
        if (playerControllerDict.ContainsKey(userId))
        {
            controller = playerControllerDict[userId];
            return controller;
        }
        return null;
    }

    private void OnSceneWalkTo(IEvent obj)
    {
        // Event data is the destination. Both messages carry the player's facing at the moment the
        // walk starts.
        if (isMainCastleReady)
        {
            Vector3 position = (Vector3)obj.eventData;
            Vector3 currentPosition = character.transform.position;
            Quaternion rotation = character.transform.rotation;

            //先发当前位置
            model.SendCurrentPosition(currentPosition, rotation);
            //再发终点
            model.SendTerminalMove(position, rotation);
        }
    }

    /// <summary>
    /// On stop, the current position is sent as both the current point and the terminal, so the
    /// reported walk ends where the player stands.
    /// </summary>
    private void OnSceneWalkStop(IEvent obj)
    {
        if (isMainCastleReady)
        {
            Vector3 currentPosition = character.transform.position;
            Quaternion rotation = character.transform.rotation;
            model.SendCurrentPosition(currentPosition, rotation);
            model.SendTerminalMove(currentPosition, rotation);
        }
    }

    private void OnSceneWalkStep(IEvent obj)
    {
        // Each step reports only the current position and facing; the terminal sent at the start
        // of the walk is left as it is.
        if (isMainCastleReady)
        {
            Quaternion rotation = character.transform.rotation;
            Vector3 currentPosition = character.transform.position;
            model.SendCurrentPosition(currentPosition, rotation);
        }
    }

    private void InitPlayerList(IEvent obj)
    {
        // Stores the server's player list. If the castle is already ready the players are spawned
        // now; otherwise OnSceneReady spawns them later.
        playerList = obj.eventData as List<Player>;
        if (isMainCastleReady)
        {
            SpawnPlayerList();
        }
    }

    private Player GetMainPlayer(List<Player> playerList)
    {
        // Returns the entry whose user id equals the logged-in user's id, or null when the list
        // has none.
        foreach (Player player in playerList)
        {
            if (IsMainPlayer(player.userId))
            {
                return player;
            }
        }
        return null;
    }

    private void OpenMainCastle(IEvent obj = null)
    {
        // Clears the current scene and instance state, then sets the scene id that isMainCastle
        // checks for.
        ClearScene();
        instanceModel.ClearSceneInstance();
        sceneModel.sceneId = 45001;
    }

    public void InjectOtherModels(List<IModel> modelsI)
    {
        // Models arrive in the order of OtherModelId, so each index here must match its position
        // in that array. myUserInfo is read right away, so the user model at index 8 must be
        // present.
        joyModel = modelsI[0] as JoysModel;
        teamModel = modelsI[1] as TeamModel;
        battleModel = modelsI[2] as BattleModel;
        heroModel = modelsI[3] as HeroModel;
        sceneModel = modelsI[4] as SceneModel;
        pirateBattleModel = modelsI[5] as PirateBattleModel;
        mainViewModel = modelsI[6] as MainViewModel;
        instanceModel = modelsI[7] as InstanceModel;
        userModel = modelsI[8] as UserModel;
        battleArmyModel = modelsI[9] as BattleArmyModel;
        guideModel = modelsI[10] as GuideModel;
        guardModel = modelsI[11] as GuardModel;
        myUserInfo = userModel.myUserInfo;
    }

    public int ModelId
    {
        get { return (int)EnumModel.Id.castle; }
    }

    public int[] OtherModelId
    {
        get
        {
            // Twelve model ids; InjectOtherModels reads them back by position in this order.
            return new int[] {(int)EnumModel.Id.joys,
                               (int)EnumModel.Id.team,
                               (int)EnumModel.Id.battle,
                               (int)EnumModel.Id.hero,
                               (int)EnumModel.Id.scene,
                               (int)EnumModel.Id.pirateBattle,
                               (int)EnumModel.Id.mainview,
                               (int)EnumModel.Id.instance,
                               (int)EnumModel.Id.user,
                               (int)EnumModel.Id.battleArmy,
                               (int)EnumModel.Id.guide,
                               (int)EnumModel.Id.guard
                              };
        }
    }

    public void Dispose()
    {
    }

    public void InjectManager(IManager managerI)
    {
        // Shares the template manager with the scene model and caches NPC templates. It then
        // preloads NPC models before any scene is ready, registers listeners and builds the
        // head-to-model map.
        manager = managerI as Manager;
        sceneModel.templateManager = manager.templateManager;
        npcTemplateDict = manager.templateManager.GetTemplateMap<NpcTemplate>();

        SpawnNpc(false);
        Init();
        InitHeadModelDict();
    }

    private void InitHeadModelDict()
    {
        // Maps each hero template's icon id to its model id; if two heroes share an icon, the one
        // enumerated later wins.
        headModelDict.Clear();
        Dictionary<string, object> heroTemplateMap = heroModel.GetHeroTemplateMap();

        foreach (var entry in heroTemplateMap)
        {
            HeroTemplate t = (HeroTemplate)entry.Value;
            headModelDict[t.icon] = t.model;
        }

    }

    private int GetModelId(int headId)
    {
        // A head id found among hero icons gives that hero's model; any other head id gives
        // PLAYER_MODEL_ID.
        if (headModelDict.ContainsKey(headId))
        {
            return headModelDict[headId];
        }
        return PLAYER_MODEL_ID;
    }

    private void Init()
    {
        AddGlobleListeners();
    }

    void InitCastleObject()
    {
        // Builds the castle objects once the scene is ready. It closes the joys view, makes sure
        // templates are cached and reads the scene's marker objects. It then places NPCs at their
        // points, loads the arrow effects and asks the guide to re-check its panel state.
        joyModel.isOpen = false;
        CreateNpcInfo();
        CreatConfigInfo();
        SpawnNpc(true);
        SpawnArrow();
        CheckNpcGuide();
    }

    //NPC 完成后检查并飘引导 
    private void CheckNpcGuide()
    {
        guideModel.DispatchEvent(new CustomEvent(GuideModel.EVENT_CHECK_GUIDE_PANEL_STATE, "NPC"));
    }

    /// <summary>
    /// Collects scene markers by tag: spawn points, the in_1 and in_2 transport points that bound
    /// the start area, and the NPC points. It also disables every WallCollider object and hides the
    /// config object.
    /// </summary>
    private void CreatConfigInfo()
    {
        spawnPoint = new List<Transform>();
        // Index 0 holds null, so after sorting by numeric name a point named 1 sits at index 1
        // when the names run 1, 2, 3.
        spawnPoint.Add(null);

        foreach (GameObject sp in GameObject.FindGameObjectsWithTag("SpawnPoint"))
        {
            spawnPoint.Add(sp.transform);
        }
        foreach (GameObject beforeEnter in GameObject.FindGameObjectsWithTag("WallCollider"))
        {
            beforeEnter.SetActive(false);
        }
        spawnPoint.Sort((Transform a, Transform b) => {
            //获取名字中的数字如1、2。如果为空则以 long.MinValue代替
            long value1 = a != null ? Int32.Parse(a.name) : long.MinValue;
            // The sort key is the point's name parsed as an int, and null sorts first as
            // long.MinValue. A non-numeric name makes Int32.Parse throw.
            long value2 = b != null ? Int32.Parse(b.name) : long.MinValue;
            //最终排序结果
            var result = value1 > value2 ? 1 : value1 == value2 ? 0 : -1;
            return result;
        });

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Transport").Where(delegate(GameObject go)
        {
            return go.name == "in_1";
        }))
        {
            // Takes the first Transport object named in_1. If none exists, startPoint1 keeps its
            // previous value and the warning below may be logged.
            startPoint1 = go.transform;
            break;
        }

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Transport").Where(delegate(GameObject go)
        {
            return go.name == "in_2";
        }))
        {
            startPoint2 = go.transform;
            break;
        }

        npcPoint = new List<Transform>();


        foreach (GameObject gp in GameObject.FindGameObjectsWithTag("NpcPoint"))
        {
            npcPoint.Add(gp.transform);
        }

        config = GameObject.Find(sceneModel.sceneId + "_config");
        config.SetActive(false);

        if (startPoint1 == null || startPoint2 == null)
        {
            DebugUtil.Log("Warning: no startPoint, check map config");
        }
    }

    private void CreateNpcInfo()
    {
        if (npcTemplateDict == null){
            npcTemplateDict = manager.templateManager.GetTemplateMap<NpcTemplate>();
        }
    }

    private NpcTemplate GetNpcTemplate(int templateId)
    {
        string key = templateId.ToString();
        // Unknown template ids return null.
        return npcTemplateDict.ContainsKey(key) ? (NpcTemplate)npcTemplateDict[key] : null;
    }

    private NpcTemplate GetNpcTemplateByOptionId(int optionId)
    {
        if (npcTemplateDict != null){
            foreach (string key in npcTemplateDict.Keys)
            {
                NpcTemplate npcTemplate = (NpcTemplate)npcTemplateDict[key];
                if (npcTemplate.option_id == optionId)
                {
                    return npcTemplate;
                }
            }
        }
        
        return null;
    }

    private GameObject GetNpcGoByOptionId(int optionId)
    {
        // Returns null when no template has this option id or when its model is not yet stored in
        // npcDict.
        NpcTemplate npcTemplate = GetNpcTemplateByOptionId(optionId);
        if(npcTemplate != null){
            GameObject npcGo = npcDict.ContainsKey(npcTemplate.template_id) ? npcDict[npcTemplate.template_id] : null;
            return npcGo;
        }
        return null;
    }

    private void CheckSpawnMainPlayer()
    {
        // Once a main player id is recorded, this only resyncs the displayed nickname with
        // model.mainPlayer. Otherwise it spawns the main player, preferring model.mainPlayer over
        // the matching entry in playerList.
        if (mainPlayerId != 0)
        {
            if (character != null && model.mainPlayer != null)
            {
                PlayerNameController nameController = character.GetComponent<PlayerNameController>();
                SceneWalkController walkController = character.GetComponent<SceneWalkController>();

                if(walkController != null && nameController != null && walkController.player != null
                    && walkController.player.user.nick_name != model.mainPlayer.user.nick_name){
                    walkController.player.user.nick_name = model.mainPlayer.user.nick_name;
                    nameController.UpdateData(1, model.mainPlayer.user.nick_name, string.Empty);
                }
            }

            return;
        }
        Player mainPlayer = model.mainPlayer == null ? GetMainPlayer(playerList) : model.mainPlayer;
        SpawnMainPlayer(mainPlayer);
    }

    /// <summary>
    /// Spawns the local avatar. The player id is recorded even when spawning is then skipped
    /// because the manager is missing or the castle is not ready. Any existing avatar goes back to
    /// the pool, the camera is aimed at the expected spawn point, and the model for the player's
    /// head id is requested. The load callback places, names and wires up the avatar.
    /// </summary>
    private void SpawnMainPlayer(Player mainPlayer)
    {
        if (mainPlayer != null)
        {
            mainPlayerId = mainPlayer.userId;
        }
        if (mainPlayer == null ||
            manager == null ||
            !isMainCastleReady)
        {

            return;
        }

        RecycleMainPlayer(character);

        long userId = myUserInfo.id;
        
        Vector3 playerPosition = GetSpawnPos(mainPlayer);

        Func<int, GameObjectLoadHandler> LoadRoleComplete = delegate(int idx)
        {
            return delegate(GameObject go)
            {
                // The spawn position is recomputed when the model loads, from model.mainPlayer
                // when it is set, so a position that arrives during loading is used.
                playerPosition = GetSpawnPos(model.mainPlayer == null ? mainPlayer : model.mainPlayer);
                go.name = userId.ToString();
                go.SetActive(true);
                go.layer = 25;
                go.transform.position = playerPosition;
                go.transform.rotation = startPoint1.rotation;
                // Only the yaw of the stored rotation is kept, and it replaces the startPoint1
                // rotation set just above.
                Vector3 rotation = mainPlayer != null ? new Vector3(0f, mainPlayer.currentRotation.y, 0f) : startPoint1.rotation.eulerAngles;
                
                go.transform.rotation = Quaternion.Euler(rotation);
                CheckMainPlayerPosValid();

                AttachShadow(go, 11031);
                // An existing SceneWalkController on the model is reused. It is bound to this
                // player, with the castle model as its dispatcher.
                walkController = go.GetComponent<SceneWalkController>();
                if (walkController == null)
                {
                    walkController = go.AddComponent<SceneWalkController>();
                }
                walkController.player = mainPlayer;

                IgnorePlayerCollision(go);

                walkController.dispatcher = model;

                character = go;

                animator = character.GetComponent<Animator>();

                PlayerNameController nameController = character.GetComponent<PlayerNameController>();
                if (nameController == null)
                {
                    nameController = character.AddComponent<PlayerNameController>();
                }
                nameController.UpdateData(1, mainPlayer.user.nick_name, string.Empty);

                CameraHelper.inst.SetupCastle(character.transform);
                model.mainPlayerGo = character;
                // With the avatar in place, a pending guide target can start its walk.
                CheckShowNpcGuide();
            };
        };
        // The camera is placed before the model finishes loading, using the first estimate of the
        // spawn position.
        CameraHelper.inst.SetTarget(playerPosition);
        CameraHelper.inst.ResetRotation(CameraHelper.inst.configs[1].rotation);
        CameraHelper.inst.ResetPosition(playerPosition);
        int modelId = GetModelId(mainPlayer.user.head_id);
        manager.resourceManager.GetCharactor(modelId, LoadRoleComplete(0));
    }

    private Vector3 GetSpawnPos(Player player)
    {
        // Uses the player's last known position snapped to the nearest walkable point. A zero
        // position counts as unknown and falls back to a random point between the two start
        // markers.
        Vector3 point = GetStartPosition();
        if (player != null && player.currentPosition != Vector3.zero)
        {
            return SceneStepManager.inst.GetClosestWalkablePoint(player.currentPosition);
        }
        else
        {
            return point;
        }
    }

    private void AttachShadow(GameObject gameObject, int effectId)
    {
        // Replaces every container effect on the object with a single projected shadow effect;
        // RemoveShadow clears them without adding one.
        CharacterContainer cc = gameObject.GetComponent<CharacterContainer>();
        cc.DelAll();
        EffectItem shadow = new EffectItem();
        shadow.effectId = effectId;
        shadow.projection = true;
        cc.Add(shadow);
    }

    private void RemoveShadow(GameObject gameObject)
    {
        CharacterContainer cc = gameObject.GetComponent<CharacterContainer>();
        cc.DelAll();
    }

    public bool IsMainPlayer(long userId)
    {
        // Compares with the logged-in user's id from myUserInfo.
        return userId == myUserInfo.id;
    }

    private void SpawnPlayerList()
    {
        // Spawns or refreshes the main player first, then every entry in playerList; SpawnPlayer
        // skips the main player itself.
        CheckSpawnMainPlayer();
        foreach (Player player in playerList)
        {
            SpawnPlayer(player);
        }
    }

    private void SpawnPlayer(Player player)
    {
        // Spawns or refreshes another player. A known id whose head id changed is recycled and
        // respawned at its current spot with the new model. A known id whose name changed only
        // gets its label updated, and any other known id is left alone.
        if (IsMainPlayer(player.userId))
        {
            return;
        }
        int position = playerIdList.IndexOf(player.userId);
        if (position >= 0)
        {
            //比较是否换头像
            PlayerWalkController controller = GetPlayerWalkController(player.userId);
            if (controller != null && controller.player != null && controller.player.user.head_id != player.user.head_id)
            {
                //换头像，要重新加载
                player.currentPosition = controller.gameObject.transform.position;
                playerIdList.RemoveAt(position);
                RecyclePlayer(controller);
            }
            else
            {
                //比较是否换了名字
                if (controller != null && controller.player != null && controller.player.user.nick_name != player.user.nick_name)
                {
                    PlayerNameController nameController = controller.gameObject.GetComponent<PlayerNameController>();
                    if (nameController != null)
                    {
                        controller.player.user.nick_name = player.user.nick_name;
                        nameController.UpdateData(2, player.user.nick_name, String.Empty);
                    }
                    return;
                }
                return;
            }
        }
        // Caps other players: new ids are refused once more than 10 are listed, so at most 11
        // other avatars are requested.
        if (playerIdList.Count > 10)
        {
            return;
        }
        // The id is recorded before the load finishes. A repeated player list during loading then
        // finds the id with no controller and returns without a second request.
        playerIdList.Add(player.userId);
        Func<int, GameObjectLoadHandler> LoadRoleComplete = delegate(int idx)
        {
            return delegate(GameObject go)
            {
                go.layer = 25;
                go.name = "player_" + player.userId;
                go.SetActive(true);
                Vector3 playerPosition = GetSpawnPos(player);
                Vector3 rotation = player != null ? new Vector3(0f, player.currentRotation.y, 0f) : character.transform.eulerAngles;
                go.transform.position = playerPosition;
                go.transform.rotation = Quaternion.Euler(rotation);

                AttachShadow(go, 11031);

                // New avatars ignore collisions with the main player, every loaded player and
                // every NPC, so avatars pass through each other.
                IgnoreMainPlayerCollision(go);
                IgnorePlayerCollision(go);
                IgnoreNpcCollision(go);
                PlayerWalkController controller = go.GetComponent<PlayerWalkController>();
                if (controller == null)
                {
                    controller = go.AddComponent<PlayerWalkController>();
                }

                PlayerNameController nameController = go.GetComponent<PlayerNameController>();
                if (nameController == null)
                {
                    nameController = go.AddComponent<PlayerNameController>();
                }
                nameController.UpdateData(2, player.user.nick_name, string.Empty);

                player.modelId = PLAYER_MODEL_ID;
                controller.player = player;
                //saved player controller is not equal to main player controller
                playerControllerDict[controller.player.userId] = controller;

                // A walk in progress is resumed only when the current and terminal positions are
                // both known (nonzero) and differ.
                if (player.currentPosition != Vector3.zero && player.terminalPosition != Vector3.zero
                    && !player.currentPosition.Equals(player.terminalPosition))
                {
                    controller.WalkToTerminal();
                }

                // New avatars follow the current player visibility setting in the model.
                UpdateSinglePlayerVisible(go, model.playerVisible);
            };
        };
        int modelId = GetModelId(player.user.head_id);
        manager.resourceManager.GetCharactor(modelId, LoadRoleComplete(0));
    }

    private Vector3 GetStartPosition()
    {
        // Picks a uniform random point in the rectangle spanned by the two start markers, at
        // startPoint1's height. Example: x markers at 2 and 4 give Range(200, 400); a result of
        // 315 makes x equal 3.15.
        Vector3 pos1 = startPoint1.transform.position;
        Vector3 pos2 = startPoint2.transform.position;
        int scale = 100;
        float x = UnityEngine.Random.Range((pos1.x) * scale, (pos2.x) * scale);
        float z = UnityEngine.Random.Range(pos1.z * scale, pos2.z * scale);
        return new Vector3(x / scale, pos1.y, z / scale);
    }

    private void IgnoreMainPlayerCollision(GameObject go)
    {
        IgnorePlayCollision(go, character);
    }

    private void IgnorePlayerCollision(GameObject go)
    {
        // Pairs the object with every loaded avatar of another player.
        foreach (KeyValuePair<long, PlayerWalkController> entry in playerControllerDict)
        {
            IgnorePlayCollision(go, entry.Value.gameObject);
        }
    }

    private void IgnoreNpcCollision(GameObject go)
    {
        foreach (GameObject npcGo in npcDict.Values)
        {
            IgnorePlayCollision(go, npcGo);
        }
    }

    private void IgnoreDragonCollision(GameObject go){
        // Same as IgnoreNpcCollision, but limited to NPCs whose template id IsDragon accepts.
        foreach (KeyValuePair<int, GameObject> entry in npcDict)
        {
            if (IsDragon(entry.Key))
            {
                IgnorePlayCollision(go, entry.Value.gameObject); 
            }   
        }
    }


    //101-105是龙球，该龙球站在水面上的凸出的水泥上
    private bool IsDragon(int npcId){
        return npcId >= 101 && npcId <= 105; 
    }

    private void IgnorePlayCollision(GameObject go, GameObject otherGo)
    {
        // Disables physics contact between two capsule colliders. Nothing happens when the objects
        // are the same, either is missing or inactive, or either lacks an enabled CapsuleCollider.
        if (go != otherGo &&
            go != null &&
            otherGo != null &&
            go.activeInHierarchy &&
           otherGo.activeInHierarchy
            )
        {
            CapsuleCollider a = go.GetComponent<CapsuleCollider>();
            CapsuleCollider b = otherGo.GetComponent<CapsuleCollider>();
            if (a != null && b != null && a.enabled && b.enabled)
            {
                Physics.IgnoreCollision(a, b);
            }
        }
        
    }

    private void LoadNpcComplete(GameObject go, GameObject effectGo, int npcId){
        // Finishes one NPC: its model, then the title and notify clones, all keyed by the same
        // template id.
        NpcTemplate npcTemplate = GetNpcTemplate(npcId);
        CreateNpc(go, effectGo, npcId, npcTemplate);
        CreateNpcTitle(go, effectGo, npcId, npcTemplate);
        CreateNpcNotifyEffect(go, effectGo, npcId, npcTemplate);      
    }

    /// <summary>
    /// Activates the NPC and names it "Npc_&lt;id&gt;", which GetNpcTemplateId and
    /// WalkToAndShowNpcMenu rely on. It stops physics from rotating the NPC or moving it sideways,
    /// adds a shadow, removes collisions with players and NPCs, and registers it. If the NPC is the
    /// current guide target, the guide walk starts now that the NPC exists.
    /// </summary>
    private void CreateNpc(GameObject go, GameObject effectGo, int npcId, NpcTemplate template){
        go.SetActive(true);

        NGUITools.SetLayer(go, 23);

        NpcTemplate npcTemplate = GetNpcTemplate(npcId);
        go.name = "Npc_" + npcId;

        // The model must carry a Rigidbody for the constraints below.
        Rigidbody rigidBody = go.GetComponent<Rigidbody>();
        
        //锁定旋转及x z轴位置
        rigidBody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        if (IsDragon(npcId)){
            //锁住y轴
            rigidBody.constraints |= RigidbodyConstraints.FreezePositionY;
        }
        AttachShadow(go, 11031);

        //传送npc不能碰到任何人
        IgnorePlayerCollision(go);
        IgnoreNpcCollision(go);

        SetNotifyGoActive(go, true);

        npcDict[npcId] = go;

        // Templates whose option_id is 8 also get an NpcActionController, added only if missing.
        if (template.option_id == 8)
        {
            NpcActionController npcActionController = NGUITools.AddMissingComponent<NpcActionController>(go);
        }

        if (npcId == guideNpcId)
        {
            CheckShowNpcGuide();
        }
    }

    private void CreateNpcTitle(GameObject go, GameObject effectGo, int npcId, NpcTemplate template)
    {
        // Clones the scene object "quad_<title_id>" as a billboard named "NpcTitle_<id>"; if no
        // such object exists, no title is created.
        GameObject gameObject;
        GameObject npcTitleAsset = GameObject.Find("quad_" + template.title_id);

        if (npcTitleAsset == null){
            return;
        }
            gameObject = (GameObject)GameObject.Instantiate(npcTitleAsset);
            gameObject.name = "NpcTitle_" + npcId;
            gameObject.layer = 23;
        gameObject.AddComponent<BillBoardActor>();
        npcTitleDict[npcId] = gameObject;
    }

    private void CreateNpcNotifyEffect(GameObject go, GameObject effectGo, int npcId, NpcTemplate template)
    {
        // Activates the shared notify effect and stores a clone named "NpcNotify_<id>"; the
        // original stays in npcNotifyEffect so it can be returned later.
        effectGo.SetActive(true);
        GameObject gameObject = (GameObject)GameObject.Instantiate(effectGo);
        gameObject.name = "NpcNotify_" + npcId;
        npcNotifyGoDict[npcId] = gameObject;
    }

    /// <summary>
    /// Copies the NPC point's transform onto the NPC, then stacks the title and notify above it.
    /// Title height is the collider's bounds height plus its center y, minus 0.3. Bounds 2 and
    /// center 1 put the title 2.7 above the NPC, and the notify 0.4 higher still. The indexers
    /// throw if any of the three dictionaries lacks the id.
    /// </summary>
    private void AdjustNpcPosition(int npcId, Transform pointTransform)
    {
        GameObject npc = npcDict[npcId];
        npc.transform.position = pointTransform.position;
        npc.transform.localRotation = pointTransform.localRotation;
        npc.transform.localScale = pointTransform.localScale;

        //ajust title position
        GameObject npcTitle = npcTitleDict[npcId];
        CapsuleCollider cc = npc.GetComponent<CapsuleCollider>();
        float titteHight = cc.bounds.size.y + cc.center.y - 0.3f;
        npcTitle.transform.position =
            new Vector3(npc.transform.position.x, npc.transform.position.y + titteHight, npc.transform.position.z);

        //ajust notify position
        GameObject npcNotify = npcNotifyGoDict[npcId];
        npcNotify.transform.position = new Vector3(npcTitle.transform.position.x,
            npcTitle.transform.position.y + 0.9f - 0.5f, npcTitle.transform.position.z);


        // Applies the model's visibility and notify state now that all parts are in place.
        UpdateNpcVisible(npcId);
    }

    /// <summary>
    /// Called with the loaded notify effect. Before the scene is ready (sceneLoaded false) it only
    /// preloads each template's model into npcDict. Once ready, it walks the scene's NPC points,
    /// whose names are template ids, finishes preloaded models directly, loads the rest, and
    /// positions each one at its point.
    /// </summary>
    private void LoadNpcNotifyEffectComplete(GameObject effectGo, bool sceneLoaded)
    {
        Func<int, Transform, GameObjectLoadHandler> LoadNpcComplete = delegate(int npcId, Transform pointTransform)
        {
            return delegate(GameObject go)
            {
                this.LoadNpcComplete(go, effectGo, npcId);
                AdjustNpcPosition(npcId, pointTransform);
            };
        };

        Func<int, GameObjectLoadHandler> DicOnNpcLoadComplete = delegate(int npcId)
        {
            return delegate(GameObject go)
            {
                // Preloaded models are only stored here; CreateNpc names and activates them later.
                npcDict[npcId] = go;
            };
        };

        //场景加载完之前只有少数完成了
        if (sceneLoaded)
        {

            foreach (Transform pointTransform in npcPoint)
            {
                // NPC point names must parse as integers; points whose id has no template are
                // skipped.
                int npcId = int.Parse(pointTransform.name);
                NpcTemplate npcTemplate = GetNpcTemplate(npcId);

                if (npcTemplate != null)
                {
                    //有些可能已经加载完成了
                    if (npcDict.ContainsKey(npcId)){
                        // A model preloaded before the scene was ready is set up and positioned
                        // without a second load.
                        this.LoadNpcComplete(npcDict[npcId], effectGo, npcId);
                        AdjustNpcPosition(npcId, pointTransform);
                    }
                    else{
                        manager.resourceManager.GetCharactor(npcTemplate.model, LoadNpcComplete(npcId, pointTransform));
                    }
                }
            }
        }
        else
        {
            foreach (KeyValuePair<string, object> item in npcTemplateDict)
            {
                NpcTemplate npcTemplate = (NpcTemplate)item.Value;
                int npcId = npcTemplate.template_id;
                if (!npcDict.ContainsKey(npcId)){
                    manager.resourceManager.GetCharactor(npcTemplate.model, DicOnNpcLoadComplete(npcId));
                }
                
            }
        }
    }

    private void SpawnNpc(bool sceneLoaded = true)
    {
        // Loads the shared notify effect once and reuses it afterwards. The callback captures
        // sceneLoaded, which picks the phase in LoadNpcNotifyEffectComplete.
        Func<GameObjectLoadHandler> LoadEffectListenr = delegate()
        {
            return delegate(GameObject go)
            {
                
                npcNotifyEffect = go;
                LoadNpcNotifyEffectComplete(go, sceneLoaded);
            };
        };
        if (npcNotifyEffect == null)
        {
            manager.resourceManager.GetEffect(NPC_NOTIFY_EFFECT_ID, LoadEffectListenr());
        }
        else
        {
            LoadNpcNotifyEffectComplete(npcNotifyEffect, sceneLoaded);
        }
    }

    /// <summary>
    /// Loads the guide arrow effect and the red and green rings, keeping the loaded originals
    /// hidden. It then loads the walk markers.
    /// </summary>
    private void SpawnArrow(){
        Func<GameObjectLoadHandler> LoadGuideArrowListener = delegate()
        {
            return delegate(GameObject go)
            {
                arrowGuideGo = go;
                // The original is activated, with its first Animator enabled, before cloning, so
                // the ARROW_COUNT clones start active. guideGoList exists only after this load,
                // and ShowArrowToNpc indexes it without checking.
                SetNotifyGoActive(arrowGuideGo, true);
                guideGoList = new List<GameObject>();
                for (int i = 0; i < ARROW_COUNT; i++)
                {
                    GameObject newGo = (GameObject)GameObject.Instantiate(arrowGuideGo);
                    guideGoList.Add(newGo);
                }
                arrowGuideGo.SetActive(false);
            };
        };

        Func<GameObjectLoadHandler> LoadRingRedListener = delegate()
        {
            return delegate(GameObject go)
            {
                ringRedGo = go;
                ringRedGo.SetActive(false);
            };
        };

        Func<GameObjectLoadHandler> LoadRingGreenListener = delegate()
        {
            return delegate(GameObject go)
            {
                ringGreenGo = go;
                ringGreenGo.SetActive(false);
            };
        };

        manager.resourceManager.GetEffect(ARROW_GUIDE, LoadGuideArrowListener());
        manager.resourceManager.GetEffect(RING_RED, LoadRingRedListener());
        manager.resourceManager.GetEffect(RING_GREEN, LoadRingGreenListener());

        SpawnWalkArrow();
    }

    private void SpawnWalkArrow(){
        // Loads both walk markers hidden; ShowArrow activates them when the floor is tapped.
        Func<GameObjectLoadHandler> LoadArrowWalkableListener = delegate()
        {
            return delegate(GameObject go)
            {
                arrowWalkableGo = go;
                arrowWalkableGo.SetActive(false);
            };
        };

        Func<GameObjectLoadHandler> LoadArrowUnWalkableListener = delegate()
        {
            return delegate(GameObject go)
            {
                arrowUnWalkableGo = go;
                arrowUnWalkableGo.SetActive(false);
            };
        };

        manager.resourceManager.GetEffect(ARROW_WALKABLE, LoadArrowWalkableListener());
        manager.resourceManager.GetEffect(ARROW_UNWALKABLE, LoadArrowUnWalkableListener());
    }

    /// <summary>
    /// Per-frame tick, added in OnSceneReady. With the castle ready it updates the main walk
    /// controller and the guide arrows, then every other player's controller. It runs the fall
    /// check once CHECK_POS_INTERVAL has passed.
    /// </summary>
    public void Update(int count, float deltaTime)
    {
        if (!isMainCastleReady)
            return;

        if (walkController && walkController.enabled)
        {
            walkController.SceneUpdate(count, deltaTime);
            CheckShowGuideArrow();
        }
        foreach (var entry in playerControllerDict)
        {
            PlayerWalkController playerController = entry.Value;
            playerController.SceneUpdate(count, deltaTime);
        }

        //大于检查间隔
        if (Time.time - lastCheckPosTime > CHECK_POS_INTERVAL)
        {
            lastCheckPosTime = Time.time;
            CheckMainPlayerPosValid();
        }
    }

    /// <summary>
    /// Proxy for the collision detector's NPC flag. It reads false, and ignores writes, when there
    /// is no walk controller or detector.
    /// </summary>
    private bool collisionNpc
    {
        get
        {
            return walkController != null && walkController.collisionDetecter != null && walkController.collisionDetecter.collisionWithNpc;
        }
        set
        {
            if (walkController && walkController.collisionDetecter)
            {
                walkController.collisionDetecter.collisionWithNpc = value;
            }
        }
    }

    /// <summary>
    /// Opens the menu for the NPC named "Npc_&lt;id&gt;". It closes the running guide if one is set
    /// and clears the guide target and arrows. It then reports the player as stopped and clears the
    /// NPC's notify state. The NPC's feature opens only when SceneTimeManager reports the time as
    /// valid.
    /// </summary>
    void ShowNpcMenu(string npcName)
    {
        int templateId = GetNpcTemplateId(npcName);
        if (templateId >= 0)
        {
            NpcTemplate npcTemplate = GetNpcTemplate(templateId);
            if (guideNpcId > 0 && guideTemplate != null)
            {
                guideModel.CloseCompleteGuide(guideTemplate.template_id);
            }
            ClearGuideNpc();
            OnSceneWalkStop(null);
            model.UpdateNpcNotifyState(npcTemplate.option_id, false);
            guideModel.CheckGuideOnClose();
            if (SceneTimeManager.inst.IsTimeValid()){
                mainViewModel.OpenMainFeature(npcTemplate.option_id);
            }
        }
    }

    private int GetNpcTemplateId(string npcName)
    {
        // Returns the part after the first underscore when it is 1 to 3 characters long. "Npc_12"
        // gives 12, while "player_12345" and names without an underscore give -1. A short
        // non-numeric part makes Int32.Parse throw.
        if (npcName != null)
        {
            string[] nl = npcName.Split('_');
            if (nl != null && nl.Length > 1 && nl[1].Length > 0 && nl[1].Length < 4)
            {
                int position = Int32.Parse(nl[1]);
                return position;
            }
        }

        return -1;
    }

    private void AddGlobleListeners()
    {
        // Registers scene, UI, guide and user events, plus castle model events that carry walks,
        // clicks and server updates.
        instanceModel.AddEventListener("eventClearSceneCastle", OnClearSceneCastle);
        sceneModel.AddEventListener("eventSceneReadyChange", OnSceneReady);
        sceneModel.AddEventListener("eventSceneIdChange", OnSceneIdChange);
        mainViewModel.AddEventListener("eventRequestGm", OnGmRequest);
        model.AddEventListener("EVENT_NPC_NOTIFY_STATE_CHANGE", OnNpcNotifyStateChange);
        model.AddEventListener("EVENT_NPC_VISIBLE_CHANGE", OnNpcVisibleChange);
        model.AddEventListener("EVENT_UPDATE_PLAYER_VISIBLE", OnUpdatePlayerVisible);
        myUserInfo.AddEventListener("teamHeadUpdate", OnTeamHeadUpdate);
        myUserInfo.AddEventListener("teamNameUpdate", OnTeamNameUpdate);
        guideModel.AddEventListener(GuideModel.EVENT_SHOW_NPC_GUIDE, OnShowNpcGuide);
        guideModel.AddEventListener(GuideModel.EVENT_CHECK_CLOSE_GUIDE, OnCheckCloseGuide);

        model.AddEventListener("EVENT_OPEN_MAIN_CASTLE", OpenMainCastle);
        model.AddEventListener("EVENT_INIT_PLAYER_LIST", InitPlayerList);
        model.AddEventListener("EVENT_SCENE_WALK_STOP", OnSceneWalkStop);
        model.AddEventListener("EVENT_SCENE_WALK_TO", OnSceneWalkTo);
        model.AddEventListener("EVENT_SCENE_WALK_STEP", OnSceneWalkStep);
        model.AddEventListener("EVENT_WALK_TO_NPC", OnWalkToNpc);
        model.AddEventListener("EVENT_WALK_TO_OPEN_NPC", OnWalkToOpenNpc);
        model.AddEventListener("EVENT_GUIDE_TO_NPC", OnGuideToNpc);
        model.AddEventListener("EVENT_TERMINAL_CHANGE", ReceiveTerminalChange);
        model.AddEventListener("EVENT_PLAYER_LEAVE", ReceivePlayerLeave);
        model.AddEventListener("EVENT_CURRENT_CHANGE", ReceiveCurrentChange);
        model.AddEventListener("EVENT_CLICK_NPC", OnClickNpc);
        model.AddEventListener("EVENT_SHOW_NPC_MENU", OnShowNpcMenu);

        model.AddEventListener("EVENT_CLICK_FLOOR", OnClickFloor);
        model.AddEventListener("EVENT_CLICK_PLAYER", OnClickPlayer);
        model.AddEventListener("EVENT_CHECK_SHOW_MASK", OnCheckShowMask);
        model.AddEventListener("EVENT_STOP_WALK", OnStopWalk);

    }

    private void RemoveGlobleListeners()
    {
        // Mirrors AddGlobleListeners; each handler must be removed from the same model under the
        // same event name it was added with.
        instanceModel.RemoveEventListener("eventClearSceneCastle", OnClearSceneCastle);
        sceneModel.RemoveEventListener("eventSceneReadyChange", OnSceneReady);
        sceneModel.RemoveEventListener("eventSceneIdChange", OnSceneIdChange);
        mainViewModel.RemoveEventListener("eventRequestGm", OnGmRequest);
        model.RemoveEventListener("EVENT_NPC_NOTIFY_STATE_CHANGE", OnNpcNotifyStateChange);
        model.RemoveEventListener("EVENT_NPC_VISIBLE_CHANGE", OnNpcVisibleChange);
        model.RemoveEventListener("EVENT_UPDATE_PLAYER_VISIBLE", OnUpdatePlayerVisible);
        myUserInfo.RemoveEventListener("teamHeadUpdate", OnTeamHeadUpdate);
        myUserInfo.RemoveEventListener("teamNameUpdate", OnTeamNameUpdate);
        guideModel.RemoveEventListener(GuideModel.EVENT_SHOW_NPC_GUIDE, OnShowNpcGuide);
        guideModel.RemoveEventListener(GuideModel.EVENT_CHECK_CLOSE_GUIDE, OnCheckCloseGuide);

        model.RemoveEventListener("EVENT_OPEN_MAIN_CASTLE", OpenMainCastle);
        model.RemoveEventListener("EVENT_INIT_PLAYER_LIST", InitPlayerList);
        model.RemoveEventListener("EVENT_SCENE_WALK_STOP", OnSceneWalkStop);
        model.RemoveEventListener("EVENT_SCENE_WALK_TO", OnSceneWalkTo);
        model.RemoveEventListener("EVENT_SCENE_WALK_STEP", OnSceneWalkStep);
        model.RemoveEventListener("EVENT_TERMINAL_CHANGE", ReceiveTerminalChange);
        model.RemoveEventListener("EVENT_PLAYER_LEAVE", ReceivePlayerLeave);
        model.RemoveEventListener("EVENT_CURRENT_CHANGE", ReceiveCurrentChange);
        model.RemoveEventListener("EVENT_CLICK_NPC", OnClickNpc);
        model.RemoveEventListener("EVENT_SHOW_NPC_MENU", OnShowNpcMenu);

        model.RemoveEventListener("EVENT_CLICK_FLOOR", OnClickFloor);
        model.RemoveEventListener("EVENT_CLICK_PLAYER", OnClickPlayer);
        model.RemoveEventListener("EVENT_WALK_TO_NPC", OnWalkToNpc);
        model.RemoveEventListener("EVENT_WALK_TO_OPEN_NPC", OnWalkToOpenNpc);
        model.RemoveEventListener("EVENT_GUIDE_TO_NPC", OnGuideToNpc);
        model.RemoveEventListener("EVENT_CHECK_SHOW_MASK", OnCheckShowMask);
        model.RemoveEventListener("EVENT_STOP_WALK", OnStopWalk);

    }

    private void OnStopWalk(IEvent obj)
    {
        // Stops the main player's walk and cancels auto path finding and the guide target.
        if (walkController != null && walkController.enabled)
        {
            walkController.StopAgent(true);
            CheckCloseAutoFindPath();
        }
    }

    private void OnCheckShowMask(IEvent obj)
    {
        CheckShowNpcGuide();
    }

    private void OnWalkToNpc(IEvent obj)
    {
        int npcOptionId = (int)obj.eventData;
        WalkToNpc(npcOptionId);
    }

    private void OnWalkToOpenNpc(IEvent obj){
        // Event data is an object array: option id, two flags and a callback, in that order. The
        // walk always runs with showMask and forceWalk false, so the auto path indicator shows
        // instead of a view lock, and data[2] decides whether the menu opens on arrival.
        object[] data = (object[])obj.eventData;
        int npcOptionId = (int)data[0];
        bool showMask = (bool)data[1];
        bool forceWalk = (bool)data[2];
        EventDelegate.Callback callBack = (EventDelegate.Callback)data[3];
        WalkToNpc(npcOptionId, forceWalk, false, false, callBack);

    }

    private void OnGuideToNpc(IEvent obj)
    {
        // Only sets the guide target. Arrows start on the next Update, but no walk begins here.
        int npcOptionId = (int)obj.eventData;
        NpcTemplate npcTemplate = GetNpcTemplateByOptionId(npcOptionId);
        if (npcTemplate != null)
        {
            guideNpcId = npcTemplate.template_id;
        }
    }

    private void OnCheckCloseGuide(IEvent obj)
    {
    }

    private void OnShowNpcGuide(IEvent obj)
    {
        // The guide template's target_name must be a numeric NPC template id. It becomes the guide
        // target, and the walk with mask starts if that NPC's template is known.
        guideTemplate = (GuideTemplate)obj.eventData;
        guideNpcId = Int32.Parse(guideTemplate.target_name);
        CheckShowNpcGuide();
    }

    /// <summary>
    /// Starts a locked walk to the guide NPC that ends by showing the guide mask. It is skipped
    /// when no guide target is set or its template is unknown.
    /// </summary>
    private void CheckShowNpcGuide()
    {
        if (guideNpcId <= 0)
            return;
        NpcTemplate npcTemplate = GetNpcTemplate(guideNpcId);
        if (npcTemplate != null)
            WalkToNpc(npcTemplate.option_id, false, true);
        
    }

    private void OnUpdatePlayerVisible(IEvent obj)
    {
        // Applies the model's player visibility to every active avatar of another player.
        if (!isMainCastleReady){
            return;
        }
        foreach (var entry in playerControllerDict)
        {
            PlayerWalkController playerController = entry.Value;
            if (playerController != null && playerController.gameObject.activeInHierarchy)
            {
                UpdateSinglePlayerVisible(playerController.gameObject, model.playerVisible);
            }
        }
    }

    /// <summary>
    /// Toggles every child of the avatar except the one named NameUIPanel, so names stay shown
    /// while bodies are hidden.
    /// </summary>
    void UpdateSinglePlayerVisible(GameObject go, bool visible)
    {
        int childCount = go.transform.childCount;
        if (childCount > 0){
            for (int i = childCount - 1; i >= 0; i --){
                Transform g = go.transform.GetChild(i);
                if(g.gameObject.name != "NameUIPanel"){
                    g.gameObject.SetActive(visible);
                }
            }
        }
    }

    /// <summary>
    /// Shows the team name in the main player's label after it changes.
    /// </summary>
    void OnTeamNameUpdate(IEvent obj)
    {
        if (!isMainCastleReady){
            return;
        }
        if (character == null){
            return;
        }
        PlayerNameController nameController = character.GetComponent<PlayerNameController>();
        if (nameController != null){
            nameController.UpdateData(1, myUserInfo.teamName, string.Empty);
        }
        
    }

    /// <summary>
    /// Fall check: when the avatar's local y drops below DROP_Y, it is moved to a random start
    /// position. Example: y -41 triggers a reset; y -40 does not.
    /// </summary>
    void CheckMainPlayerPosValid(){
        if (!isMainCastleReady){
            return;
        }
        if (character == null || !character.gameObject.activeInHierarchy)
            return;
        Vector3 currentPos = character.transform.localPosition;

        if (currentPos.y < DROP_Y){
            currentPos = GetStartPosition();
            character.transform.localPosition = currentPos;
        }
    }

    void OnTeamHeadUpdate(IEvent obj)
    {
        if (!isMainCastleReady){
            return;
        }
        // A new head id needs a different model, so the avatar is recycled and respawned at its
        // current position with the updated head id.
        if (walkController != null && walkController.player != null && walkController.player.user.head_id != myUserInfo.headId)
        {
            RecycleMainPlayer(character);
            character = null;
            walkController.player.user.head_id = myUserInfo.headId;
            walkController.player.currentPosition = walkController.gameObject.transform.position;
            SpawnMainPlayer(walkController.player);
        }
    }

    void OnNpcVisibleChange(IEvent obj)
    {
        if (!isMainCastleReady)
        {
            return;
        }
        if (npcPoint == null || npcPoint.Count == 0)
        {
            return;
        }
        // Event data is an option id. Every NPC point whose template has that option is refreshed,
        // since several NPCs can share one option.
        int optionId = (int)obj.eventData;

        foreach (Transform pointTransform in npcPoint)
        {
            int templateId = Int32.Parse(pointTransform.name);
            NpcTemplate npcTemplate = GetNpcTemplate(templateId);
            if (npcTemplate != null && npcTemplate.option_id == optionId)
            {
                UpdateNpcVisible(templateId);
            }
        }
    }

    /// <summary>
    /// Needs the template and the model, title and notify objects. The model and title follow the
    /// option's visibility, the notify shows only when visible and notified, and the shadow is
    /// added or removed to match.
    /// </summary>
    void UpdateNpcVisible(int templateId)
    {
        GameObject npcNotifyGo =
            npcNotifyGoDict.ContainsKey(templateId) ? npcNotifyGoDict[templateId] : null;
        GameObject npcGo =
            npcNotifyGoDict.ContainsKey(templateId) ? npcDict[templateId] : null;
        GameObject npcTitleGo =
            npcTitleDict.ContainsKey(templateId) ? npcTitleDict[templateId] : null;
        NpcTemplate npcTemplate = GetNpcTemplate(templateId);
        if (npcTemplate != null && npcNotifyGo != null &&
            npcGo != null && npcTitleGo != null)
        {
            bool visible = model.GetNpcVisible(npcTemplate.option_id);
            bool notifyState = model.GetNpcNotifyState(npcTemplate.option_id);

            npcGo.SetActive(visible);
            npcTitleGo.SetActive(visible);
            SetNotifyGoActive(npcNotifyGo, visible && notifyState);
            if(visible){
                AttachShadow(npcGo, 11031);
            }
            else{
                RemoveShadow(npcGo);
            }
        }
    }

    void OnNpcNotifyStateChange(IEvent obj)
    {
        if (!isMainCastleReady)
        {
            return;
        }
        if (npcPoint == null || npcPoint.Count == 0)
        {
            return;
        }
        // Event data is an option id; every NPC point whose template has that option is refreshed.
        int optionId = (int)obj.eventData;

        foreach (Transform pointTransform in npcPoint)
        {
            int templateId = Int32.Parse(pointTransform.name);
            NpcTemplate npcTemplate = GetNpcTemplate(templateId);
            if (npcTemplate != null && npcTemplate.option_id == optionId)
            {
                UpdateNpcNotifyState(templateId);
            }
        }
    }

    /// <summary>
    /// Shows or hides the notify object to match the option's notify state, without checking the
    /// option's visibility.
    /// </summary>
    void UpdateNpcNotifyState(int templateId)
    {
        GameObject npcNotifyGo =
            npcNotifyGoDict.ContainsKey(templateId) ? npcNotifyGoDict[templateId] : null;
        NpcTemplate npcTemplate = GetNpcTemplate(templateId);
        if (npcTemplate != null && npcNotifyGo != null)
        {
            bool notifyState = model.GetNpcNotifyState(npcTemplate.option_id);
            SetNotifyGoActive(npcNotifyGo, notifyState);
        }
    }

    void SetNotifyGoActive(GameObject notifyGo, bool notifyState){
        if (notifyGo != null){
            SetAnimatorActive(notifyGo, notifyState);
            notifyGo.SetActive(notifyState);
        }
    }

    /// <summary>
    /// Sets the first Animator under the object, including inactive children; objects without one
    /// are only toggled by the caller.
    /// </summary>
    void SetAnimatorActive(GameObject go, bool active){
        Animator[] animators = go.GetComponentsInChildren <Animator>(true);
        if (animators != null && animators.Length > 0){
            animators[0].enabled = active;
        }
    }

    /// <summary>
    /// Handles the GM chat command "-gm 30 &lt;n&gt;", which sets CastleConst.walkSpeed to n / 100
    /// with n capped at 40. Example: "-gm 30 25" sets 0.25, "-gm 30 90" sets 0.4, and 0 or less
    /// only shows a message. Other commands are ignored, and a non-numeric n makes Int64.Parse
    /// throw.
    /// </summary>
    void OnGmRequest(IEvent e){
        string msg = (string)e.eventData;
        if (regex.IsMatch(msg))
        {
            string[] tokens = Regex.Split(msg, @"\x20");
            string comm = tokens[1];
            if (comm == "30" && tokens.Length >= 3){
                string num = tokens[2];
                long speed = Int64.Parse(num);
                if (speed <= 0){
                    GameUITools.ShowMsg("速度不能为负");
                    return;
                }

                if (speed > 40)
                {
                    speed = 40;
                }
                CastleConst.walkSpeed = speed / 100f;
                GameUITools.ShowMsg("当前速度 " + speed + " 默认速度是16");
            }
        }
    }

    void OnClearSceneCastle(IEvent obj)
    {
        ClearScene();
    }

    void AddInstanceListeners()
    {
        // Adds the per-frame tick; RemoveInstanceListeners takes it out again.
        manager.tickManager.AddTick(this);
    }

    void RemoveInstanceListeners()
    {
        manager.tickManager.RemoveTick(this);
    }

    private void OnSceneIdChange(IEvent obj)
    {
        // Entering the castle asks the server for the map's players and guard NPCs, and preloads
        // NPC models before the scene finishes loading.
        if (isMainCastle)
        {
            QueryMapUserList();
            guardModel.QueryGuardNpc();
            SpawnNpc(false);
        }
    }

    private void OnSceneReady(IEvent obj)
    {
        // Runs when the castle scene reports ready and the manager exists. It opens the main view,
        // re-registers the tick, builds castle objects, spawns players and clears the camera
        // offset.
        if (sceneModel.sceneReady && isMainCastle && manager != null)
        {
            mainViewModel.isOpen = true;
            RemoveInstanceListeners();
            AddInstanceListeners();
            InitCastleObject();
            SpawnPlayerList();
            CameraHelper.inst.offset = Vector3.zero;
        }
    }

    void QueryMapUserList()
    {
        model.QueryMapUserList();
    }

    private bool isMainCastle
    {
        get { return sceneModel.sceneId == 45001; }
    }

    private bool isMainCastleReady
    {
        get { return sceneModel.sceneId == 45001 && sceneModel != null && sceneModel.sceneReady; }
    }

    /// <summary>
    /// Tears the castle down. It stops the tick; returns the main player, NPCs and other players to
    /// the pool; shows then destroys the config object; and clears teams. It then resets scene data
    /// and the walk controller and returns effects. Recycling runs before ClearSceneData because it
    /// reads the dictionaries and the walk controller that method clears.
    /// </summary>
    void ClearScene()
    {
        RemoveInstanceListeners();
        RecycleMainPlayer(character);
        RecycleNpcCharacter(npcDict);

        RecyclePlayerList();
        if (config != null){
            config.SetActive(true);
        }
        teamModel.ClearAllTeam();
        DestroyHelper.Destroy(config);

        ClearSceneData();
        ClearDetecter();

        RecycleEffect();
    }

    //只回收自己的
    void RecycleArrow(){
        // Each marker is returned under its own effect id and its field is nulled, so OnClickFloor
        // loads fresh ones next time.
        if (arrowUnWalkableGo != null){
            manager.resourceManager.ReturnEffect(ARROW_UNWALKABLE, arrowUnWalkableGo);
            arrowUnWalkableGo.SetActive(false);
            arrowUnWalkableGo = null;
        }

        if (arrowWalkableGo != null)
        {
            manager.resourceManager.ReturnEffect(ARROW_WALKABLE, arrowWalkableGo);
            arrowWalkableGo.SetActive(false);
            arrowWalkableGo = null;
        }
    }

    /// <summary>
    /// Returns the walk markers, the guide arrow original, the rings and the shared notify effect,
    /// then hides the guide arrow clones and empties the list.
    /// </summary>
    void RecycleEffect(){
        RecycleArrow();
        if (arrowGuideGo != null){
            manager.resourceManager.ReturnEffect(ARROW_GUIDE, arrowGuideGo);
            arrowGuideGo.SetActive(false);
            arrowGuideGo = null;
        }
        if (ringRedGo != null){
            manager.resourceManager.ReturnEffect(RING_RED, ringRedGo);
            ringRedGo.SetActive(false);
        }

        if (ringGreenGo != null){
            manager.resourceManager.ReturnEffect(RING_GREEN, ringGreenGo);
            ringGreenGo.SetActive(false);
        }
        if (npcNotifyEffect != null){
            manager.resourceManager.ReturnEffect(NPC_NOTIFY_EFFECT_ID, npcNotifyEffect);
            npcNotifyEffect.SetActive(false);
        }

        if (guideGoList != null && guideGoList.Count > 0)
        {
            HideArrowToNpc();
            guideGoList.Clear();
        }
    }

    /// <summary>
    /// Empties every NPC and player collection and disposes the main walk controller. It forgets
    /// the main player id so the next spawn runs again, and clears the guide target.
    /// </summary>
    void ClearSceneData()
    {
        if (npcNotifyGoDict != null){
            npcNotifyGoDict.Clear();
        }
        if (npcDict != null){
            npcDict.Clear();
        }
        if (npcNotifyGoDict != null){
            npcNotifyGoDict.Clear();
        }
        if (playerControllerDict != null){
            playerControllerDict.Clear();
        }
        if (playerList != null){
            playerList.Clear();
        }
        if (walkController != null){
            walkController.dispose();
            walkController = null;
        }
        mainPlayerId = 0;
        playerIdList.Clear();
        npcNotifyGoDict = new Dictionary<int, GameObject>();
        npcDict = new Dictionary<int, GameObject>();
        npcTitleDict = new Dictionary<int, GameObject>();


        ClearGuideNpc();
    }

    void ClearDetecter()
    {
        if (walkController != null)
        {
            walkController.dispose();
            walkController = null;
        }

    }

    void RecyclePlayerList()
    {

        // Entries are kept during the loop because removing from playerControllerDict while
        // enumerating it would throw; the dictionary is replaced afterwards.
        foreach (var entry in playerControllerDict)
        {
            RecyclePlayer(entry.Value, false);

        }
        playerControllerDict = new Dictionary<long, PlayerWalkController>();
    }

    /// <summary>
    /// Returns an avatar to the pool under the model id derived from its head id. First it resets
    /// the layer, clears the name label and destroys the PlayerWalkController; removeData also
    /// drops the entry from playerControllerDict.
    /// </summary>
    void RecyclePlayer(PlayerWalkController controller, bool removeData = true)
    {
        GameObject go = controller.gameObject;
        go.layer = 0;
        if (removeData && playerControllerDict.ContainsKey(controller.player.userId)){
            playerControllerDict.Remove(controller.player.userId);
        }

        ClearNameController(go);
        int modelId = GetModelId(controller.player.user.head_id);

        DestroyHelper.Destroy(controller);
        manager.resourceManager.ReturnCharactor(modelId, go);
    }

    void ClearNameController(GameObject go)
    {
        if (go == null)
            return;
        PlayerNameController nameController = go.GetComponent<PlayerNameController>();
        if (nameController != null)
        {
            nameController.Clear();
        }
    }

    /// <summary>
    /// Returns the main avatar only when the walk controller and its player are known, since the
    /// model id comes from that player's head id; the name label is cleared either way.
    /// </summary>
    void RecycleMainPlayer(GameObject go)
    {
        if (go == null)
            return;
        ClearNameController(go);
        if (walkController != null && walkController.player != null)
        {
            int modelId = GetModelId(walkController.player.user.head_id);
            manager.resourceManager.ReturnCharactor(modelId, go);
        }
    }

    void RecycleNpcCharacter(Dictionary<int, GameObject> dict)
    {
        if (dict != null && dict.Values.Count > 0)
        {
            foreach (GameObject go in dict.Values)
            {
                RecycleNpcCharacter(go);
            }
        }
    }

    /// <summary>
    /// Reads the template id from the "Npc_&lt;id&gt;" name and returns the object under that
    /// template's model id. Names that yield no id are only reset to layer 0.
    /// </summary>
    void RecycleNpcCharacter(GameObject go)
    {
        go.layer = 0;
        int templateId = GetNpcTemplateId(go.name);
        if (templateId >= 0)
        {
            NpcTemplate npcTemplate = GetNpcTemplate(templateId);
            manager.resourceManager.ReturnCharactor(npcTemplate.model, go);
        }
    }
}
