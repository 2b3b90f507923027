/*
 * Operations a story script calls on its stage: look up, create and destroy actors, show a talk
 * line, register per-frame StoryUpdate callbacks, convert a message string, play effects at a
 * position or on an actor with an optional id, remove an effect by id, and hide or show items by
 * type and index.
 */
using UnityEngine;
public interface IStoryStage
{
    GameObject GetActorGameObject(StoryActorInfo actorInfo);
    void NextStep();
    void CreateNewActor(StoryActorInfo actorInfo, Vector3 vector3, float angle);
    void DestroyActor(StoryActorInfo actorInfo);

    void Talk(StoryActorInfo actorInfo, bool isLeft, string talkMsg,string talkName, float talkTime);

    void AddUpdate(StoryUpdate action);

    string RevertMsg(string msg);

    void PlayEffectP(int effectId, Vector3 effectPos, int time, int? id);
    void PlayEffectT(int effectId, StoryActorInfo actorInfo, Vector3 offset, int time, int? id);
    void DestroyEffect(int id);

    void Hide(int type, int index);
    void Show(int type, int index);
}
