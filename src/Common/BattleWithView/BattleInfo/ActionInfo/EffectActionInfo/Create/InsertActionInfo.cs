/*
 * Action that hands out an inserted ActionPackage through GetInsertAction and, on each tick,
 * finishes itself once that package reports OVER.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
    public class InsertActionInfo : ActionInfo, IActionInfo, ITickActionInfo
    {
        [DynamicDepend(0)]
        protected MemberInfo _target;

        protected ActionPackage _actionPackage;


        public InsertActionInfo(List<ActionCallBackInfo> callBackInfos = null) : base(callBackInfos) { }
        public InsertActionInfo(ActionCallBackInfo callBackInfos) : base(callBackInfos) { }


        public virtual ActionPackage GetInsertAction() { return _actionPackage; }
        public virtual void TickDown(float deltaTime)
        {
            // deltaTime is not used, and with no package the action never finishes here.
            if (_actionPackage != null && _actionPackage.state == ActionPackageState.OVER)
                this.SetStateOver();
        }


        public MemberInfo target { get { return _target; } }
    }
}
