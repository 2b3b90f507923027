/*
 * An action with setters for init, acting and over states, exposing state, type, detail type and
 * play speed as integers or a float.
 */
namespace Battle
{
    public interface IActionInfo
    {
        void SetStateInit();
        void SetStateActing();
        void SetStateOver();
        int state { get; }
        int type { get; }
        int detailType { get; }
        float playSpeed { get; }
    }
}
