/*
 * Shows floating combat text for one member. Setup subscribes to the member's drop-gold, be-hit
 * and killing events and to its buff info's add-buff event. Each handler maps the event to a type
 * key, which BattleHUDCollection turns into a displayed value. PreLoadSetup must run first, since
 * it creates the hud component that Setup configures. UnInstall, also run by Dispose, removes the
 * same listeners, clears shown values and cancels a pending gold display.
 */
using UnityEngine;
using Interface.Base;
using System.Collections.Generic;
using Battle;

public class DamageHUD : UIContainer
{
    private BattleModel model;
    private MemberInfo memberInfo;
    public BattleHUDCollection hud;
    public UIFollowMember follow;
    /// <summary>
    /// These keys are looked up in the holder dictionary given to Setup; a key without a holder
    /// only logs a warning.
    /// </summary>
    public const string DAMAGE = "Damage";
    public const string SKILL_DAMAGE = "SkillDamage";
    public const string CRITICAL = "Critical";
    public const string BE_DAMAGE = "BeDamage";
    public const string BE_SKILL_DAMAGE = "BeSkillDamage";
    public const string BE_CRITICAL = "BeCritical";
    public const string HEAL = "Heal"; //治疗值
    public const string LOST_MANA = "LostMana"; //损伤怒气
    public const string MISS = "Miss";
    public const string DODGE = "Dodge";
    public const string SKILL = "Skill";
    public const string KILL = "Kill"; //击杀
    public const string BUFF = "Buff";
    public const string DBUFF = "Dbuff";
    public const string DOT = "Dot";
    public const string DORY_GOLD = "DropGold";
    public const string IMMUNE_PHY = "Immune_Phy";
    public const string IMMUNE_MAGIC = "Immune_Magic";

    public override int ModelId { get { return (int)EnumModel.Id.battle; } }

    void Awake()
    {
    }

    public override void InjectModel(IModel modelI)
    {
        this.model = modelI as BattleModel;

    }


    public override void Dispose()
    {
        UnInstall();
        base.Dispose();
    }

    public void PreLoadSetup(Dictionary<string, HUDHolder> dictionary)
    {
        hud = gameObject.AddComponent<BattleHUDCollection>();
        hud.PreLoadSetup(dictionary);
    }
    public void Setup(MemberInfo memberInfo, Dictionary<string, HUDHolder> dictionary)
    {
        hud.Setup(dictionary);
        this.memberInfo = memberInfo;
        memberInfo.AddEventListener(MemberInfoEvent.DROP_GOLD, OnDropGold);
        memberInfo.AddEventListener(MemberInfoEvent.BE_HIT, OnBeHit);
        memberInfo.AddEventListener(MemberInfoEvent.KILLING, OnKilling);
        memberInfo.buffInfo.AddEventListener(MemberBuffEvent.ADD_BUFF, OnAddBuff);
    }
    public void UnInstall()
    {
        if (memberInfo != null)
        {
            memberInfo.buffInfo.RemoveEventListener(MemberBuffEvent.ADD_BUFF, OnAddBuff);
            memberInfo.RemoveEventListener(MemberInfoEvent.KILLING, OnKilling);
            memberInfo.RemoveEventListener(MemberInfoEvent.BE_HIT, OnBeHit);
            memberInfo.RemoveEventListener(MemberInfoEvent.DROP_GOLD, OnDropGold);
            memberInfo = null;
        }
        if (hud != null)
        {
            hud.Clear();
        }
        if (dropGoldDelay != 0)
        {
            TimerUtils.ins.DelTask(dropGoldDelay);
            dropGoldDelay = 0;
        }
    }

    private void OnKilling(IEvent obj)
    {
        // Kill text appears only for members on the LEFT_OWNER side.
        if (memberInfo.side == BattleTeamIndex.LEFT_OWNER)//左边队伍
        {
            hud.Add(KILL, 300.ToString());
        }

    }
    private void OnAddBuff(IEvent obj)
    {

    }

    /// <summary>
    /// Timer task id of the pending gold display; 0 means none. Each drop overwrites it, so only
    /// the latest task is tracked.
    /// </summary>
    private int dropGoldDelay = 0; 
    private void OnDropGold(IEvent obj)
    {
        // The gold amount is read from the event data when the task runs. Example: eventData 25
        // shows "+25".
        dropGoldDelay = TimerUtils.ins.AddTask(1, delegate
        {
            int goldNum = (int)obj.eventData;
            hud.Add(DORY_GOLD, "+"+goldNum);
        }, 1);
    }

    private void OnBeHit(IEvent e)
    {
        if (hud == null) return;
        // Skips hits while the follower reports the member as not visible.
        if (follow && !follow.IsVisible) return;

        if (e.eventData is IHitInfo)
        {
            IHitInfo info = e.eventData as IHitInfo;
            SkillHitInfo skillInfo = info as SkillHitInfo;
            bool isSkillHit = false;
            if (skillInfo != null)
            {
                if (skillInfo.causeTargetDead)
                {
                    // KILLING is sent to the caster, so a DamageHUD set up for that caster runs
                    // OnKilling.
                    skillInfo.caster.DispatchEvent(new CustomEvent(MemberInfoEvent.KILLING, memberInfo));
                }
                isSkillHit = skillInfo.skillInfo.type != SkillType.ACTIVE;
            }

            // Checks run in this order: immune, then missed, then hit; only the first that applies
            // is shown.
            if (info.isImmune == true)
            {
                string key = info.hitType == PhyOrMagic.MAGIC ? DamageHUD.IMMUNE_MAGIC : DamageHUD.IMMUNE_PHY;
                hud.Add(key, string.Empty);
            }
            else if (!info.isHit)
            {
                // A missed magic hit shows MISS, and a missed physical hit shows DODGE.
                hud.Add(info.hitType == PhyOrMagic.MAGIC ? DamageHUD.MISS : DamageHUD.DODGE, string.Empty);
            }
            else
            {
                string type = DAMAGE;
                // LEFT_OWNER members use the Be* keys for damage taken, and others use the plain
                // keys. Effect types other than INJURED and TREAT keep DAMAGE.
                if (memberInfo.side == BattleTeamIndex.LEFT_OWNER)//左边队伍
                {
                    switch (info.skillEffectType)
                    {
                        case DamageType.INJURED:
                            if (info.isCritical)
                            {
                                type = BE_CRITICAL;
                            }
                            else
                            {
                                type = isSkillHit ? BE_SKILL_DAMAGE : BE_DAMAGE;
                            }
                            break;
                        case DamageType.TREAT:
                            type = HEAL;
                            break;

                    }
                }
                else
                {
                    switch (info.skillEffectType)
                    {
                        case DamageType.INJURED:
                            if (info.isCritical)
                            {
                                type = CRITICAL;
                            }
                            else
                            {
                                type = isSkillHit ? SKILL_DAMAGE : DAMAGE;
                            }
                            break;
                        case DamageType.TREAT:
                            type = HEAL;
                            break;

                    }
                }
                // Positive values get a plus sign. Example: 120 shows "+120", -35 shows "-35" and
                // 0 shows "0".
                hud.Add(type, info.hitValue > 0 ? "+" + info.hitValue : info.hitValue.ToString());
            }
        }
        else if (e.eventData is IFuryInfo)
        {
            IFuryInfo info = e.eventData as IFuryInfo;
            // Immune fury hits show nothing, misses show MISS, BuffFuryInfo hits are skipped, and
            // other hits show the lost amount.
            if (info.isImmune) return;
            if (!info.isHit)
            {
                hud.Add(DamageHUD.MISS, string.Empty);
            }
            else
            {
                if (info is BuffFuryInfo)
                    return;
                hud.Add(LOST_MANA, info.hitValue.ToString());
            }


        }

    }

}
