/*
 * A battle member's AI data: handler tables keyed by AI condition or event condition, each with a
 * solid variant, plus a float sensitivity.
 */
using System.Collections.Generic;

namespace Battle
{
    public interface IMemberAIInfo
    {
        Dictionary<AICondition, AIHandler> common { get; }
        Dictionary<AICondition, AIHandler> common_solid { get; }
        Dictionary<EventCondition, EventAIHandler> events { get; }
        Dictionary<EventCondition, EventAIHandler> events_solid { get; }
        float sensitivity { get; }
    }
}
