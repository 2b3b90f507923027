/*
 * Places talk head models at one fixed position for every modelId; only the yaw differs between
 * the two sides.
 */
using UnityEngine;

public partial class TalkViewController {
    // 对话头像模型的位置和朝向：左边的朝右看，右边的朝左看
    private void GetModelPos(int modelId, bool isLeft, out Vector3 pos, out Vector3 rot) {
        pos = new Vector3(0f, -1f, 3f);
        rot = new Vector3(0f, isLeft ? 150f : 210f, 0f);
    }
}
