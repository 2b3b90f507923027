/*
 * Manages one ring of sockets: five carve slots and one elite slot found by child path. Awake
 * links each slot to this group and routes clicks to OnClickSlot. A filled slot asks the model to
 * unsock it. An empty slot is checked for an available rune type and an open level, then either
 * confirms socketing owned stock or offers the shop. UpdateSlotIndex numbers and fills the slots;
 * angle and effect updates fan out to all six.
 */
using UnityEngine;
using System.Collections.Generic;
using Interface.Base;

public class RuneSlotGroup : PopContainer
{
    public RunePanel panel;
    public RuneModel dispatcher;

    RuneSlot eliteSlot;
    List<RuneSlot> carveSlotList;

    public int groupIndex;

    void Awake()
    {
        eliteSlot = this.Find<RuneSlot>("elite/RuneEliteSlot");
        // List order sets each carve slot's number in UpdateSlotIndex.
        carveSlotList = this.Find<RuneSlot>(new string[]{"carve1/RuneCarveSlot", "carve2/RuneCarveSlot", "carve3/RuneCarveSlot", "carve4/RuneCarveSlot", "carve5/RuneCarveSlot"});

        this.InitEventListener();
    }

    private void InitEventListener()
    {
        for (int i = 0; i < this.carveSlotList.Count; i++)
        {
            RuneSlot slot = carveSlotList[i];
            slot.runeSlotGroup = this;
            // Assigning onClick replaces any earlier click handler on the slot.
            UIEventListener.Get(slot.gameObject).onClick = this.OnClickSlot;
        }

        this.eliteSlot.runeSlotGroup = this;
        UIEventListener.Get(eliteSlot.gameObject).onClick = this.OnClickSlot;
    }

    private void OnClickSlot(GameObject go)
    {
        RuneSlot slot = go.GetComponent<RuneSlot>();
        if (slot.template != null) //已经镶嵌，尝试取消
        {
            // Payload is rune id, slot index and 1.
            dispatcher.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_UN_SOCK_ASK", new int[] { slot.template.rune_id, slot.slotIndex, 1 }));
        }
        else                        //镶嵌空槽位
        {
            RuneTemplate template = dispatcher.GetRuneTemplateBySlot(slot.slotIndex);
            //槽位没有符文可以填
            if (template == null)
            {
                GameUITools.ShowMsg("暂无可镶嵌该槽位的符文类型");
                return;
            }
            else if (!panel.IsSlotActive(slot.slotIndex))
            {
                GameUITools.ShowMsg("战队等级达到" + template.open_lv + "级开启！");
                return;
            }
            else
            {
                RuneItemInfo info = dispatcher.GetRuneInfo(template.rune_id);
                // Owned stock: the confirm plays the sock effect first, then dispatches the sock
                // event with the item info.
                if (info != null && info.count > 0)
                {
                    AlertContainer.AlertDelegate onYes = () =>
                        {
                            slot.ShowSockEffect();

                            dispatcher.DispatchEvent(new CustomEvent("EVENT_ON_CLICK_TO_SOCK", info));
                        };
                    string tips = "是否镶嵌" + info.template.name + "？";

                    AlertContainer.ShowAlert(tips, onYes, null, true);
                }
                else
                {
                    AlertContainer.AlertDelegate onYes = () =>
                    {
                        panel.OnClickBtnShop(null);
                    };
                    string tips = "未拥有此符文，前往符文商店？";

                    AlertContainer.ShowAlert(tips, onYes, null, true);
                }
            }
        }
    }

    //给每个光圈分配各选项
    /// <summary>
    /// 将每个光圈的5个符文选项，分配每个符文的类型，分配各个光圈对应的索引
    /// </summary>
    public void UpdateSlotIndex(Dictionary<int, RuneTemplate> slotDict)
    {
        for (int i = 0; i < this.carveSlotList.Count; i++)
        {
            RuneSlot slot = this.carveSlotList[i];
            // With a 1-based groupIndex, group 1 gives slots 1–5, group 2 gives 6–10 and group 3
            // gives 11–15. The elite slots become 16, 17 and 18.
            slot.slotIndex = (groupIndex - 1) * 5 + i + 1;
            //0,1,2,3,4(5)
            slot.UpdateData(slotDict, this.panel);
        }

        this.eliteSlot.slotIndex = 15 + this.groupIndex;
        this.eliteSlot.UpdateData(slotDict, this.panel);

        // Angles are refreshed after indices are assigned and data is filled.
        this.UpdateSlotAngle();
    }

    public void UpdateSlotAngle()
    {
        Vector3 localRotation = this.gameObject.transform.localRotation.eulerAngles;
        // The group's own local rotation is combined with the ring's world Z angle in each slot.
        float rotation = this.panel.rotateController.gameObject.transform.eulerAngles.z;

        for (int i = 0; i < this.carveSlotList.Count; i++)
        {
            RuneSlot slot = this.carveSlotList[i];
            slot.UpdateSlotAngle(localRotation, rotation);
        }

        this.eliteSlot.UpdateSlotAngle(localRotation, rotation);
    }

    //在本组查找对应索引的
    public RuneSlot GetSlotByIndex(int slotIndex)
    {
        // Linear search over this group only; returns null if no slot has the index.
        for (int i = 0; i < this.carveSlotList.Count; i++)
        {
            RuneSlot slot = this.carveSlotList[i];
            if (slot.slotIndex == slotIndex)
            {
                return slot;
            }
        }

        if (this.eliteSlot.slotIndex == slotIndex)
        {
            return this.eliteSlot;
        }

        return null;
    }

    //==========2018-19 新需求，播放镶嵌特效时，确保其他已播放的特效都消失
    public void UnActiveAllSockEffect(RuneSlot exceptSlot)
    {
        for (int i = 0; i < this.carveSlotList.Count; i++)
        {
            RuneSlot slot = this.carveSlotList[i];
            slot.UnActiveAllSockEffect(exceptSlot);
        }

        this.eliteSlot.UnActiveAllSockEffect(exceptSlot);
    }
}
