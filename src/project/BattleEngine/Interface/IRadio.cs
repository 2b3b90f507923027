/*
 * Playback contract: Play, Pause, Stop, a speed, three state flags, and Update(count, deltaTime).
 */
namespace Battle
{
    public interface IRadio
    {
        void Update(int count, float deltaTime);
        void Play();
        void Pause();
        void Stop();
        float speed { get; set; }
        bool playing { get; }
        bool pausing { get; }
        bool stoping { get; }
    }
}
