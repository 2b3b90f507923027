/*
 * Looks up its child PlayerInfoPanel and PlayerComparePanel by name in Awake and exposes them as
 * fields.
 */
using UnityEngine;

public class CastleView : PopContainer
{
    public PlayerInfoPanel playerInfoPanel;
    public PlayerComparePanel playerComparePanel;

    void Awake () {
        playerInfoPanel = Find<PlayerInfoPanel>("PlayerInfoPanel");
        playerComparePanel = Find<PlayerComparePanel>("PlayerComparePanel");
    }
}
