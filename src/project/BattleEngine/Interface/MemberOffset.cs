/*
 * Turns a stored relative vector rel into a world position or offset, with type choosing the frame
 * rel is expressed in.
 */
using UnityEngine;

namespace Battle
{
    public class MemberOffset
    {
        public int type;
        public Vector3 rel;

        public MemberOffset()
        {
            type = 0;
        }

        public MemberOffset(int type, Vector3 rel)
        {
            this.type = type;
            this.rel = rel;
        }

        /// <summary>
        /// This overload honours only type 4, adding rel unrotated; every other type returns locate
        /// unchanged.
        /// </summary>
        public Vector3 OffsetBy(Vector3 locate)
        {
            if (type == 4)
                return locate + rel;

            return locate;
        }

        public Vector3 OffsetBy(MemberInfo info)
        {
            return GetOffset(info) + info.position;
        }

        /// <summary>
        /// Type 1 rotates rel by the member's rotation, type 2 by a frame facing info.dir with the
        /// member's up, and type 0 gives zero; type 4 and any other value log an error and give
        /// zero.
        /// </summary>
        public Vector3 GetOffset(MemberInfo info)
        {
            switch (type)
            {
                case 1:
                    return Quaternion.LookRotation(info.rotation*Vector3.forward, info.rotation*Vector3.up)*rel;
                case 2:
                    return Quaternion.LookRotation(info.dir, info.rotation*Vector3.up)*rel;
                case 0:
                    return Vector3.zero;
                default:
                    DebugUtil.LogError("偏移类型不支持");
                    return Vector3.zero;
            }
        }

        /// <summary>
        /// rel is expressed in a frame looking from caster to target; for example rel (0,0,1) gives
        /// the point 1 unit past the target on that line.
        /// </summary>
        public Vector3 OffsetBy(MemberInfo caster, MemberInfo target)
        {
            return OffsetBy(target.position, target.position - caster.position, target.rotation*Vector3.up);
        }

        public Vector3 OffsetBy(Vector3 position, Vector3 dir, Vector3 up)
        {
            return position + Quaternion.LookRotation(dir, up)*rel;
        }
    }
}
