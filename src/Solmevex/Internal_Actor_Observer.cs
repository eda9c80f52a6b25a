/*
 * Declares callbacks an observer implements to hear when an Internal_Actor starts, changes
 * activation or completion, and begins or ends an animation.
 */
using UnityEngine;

namespace Solmevex {
    public interface Internal_Actor_Observer {
        void OnActorStart(Internal_Actor actor);
        void OnActorActivationChange(Internal_Actor actor);
        void OnActorCompletionChange(Internal_Actor actor);
        void OnActorAnimationDidBegin(Internal_Actor actor);
        void OnActorAnimationDidFinish(Internal_Actor actor);
    }
}
