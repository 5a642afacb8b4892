// Part of the engine stand-in: the frame's hooks that the physics and media parts fill in.
namespace UnityEngine
{
    internal static partial class EngineHooks
    {
        static partial void PhysicsStep(float dt);
        static partial void MouseMessages();
        static partial void ResetPhysics();

        internal static void Physics(float dt) { PhysicsStep(dt); MouseMessages(); }
        internal static void Reset() { ResetPhysics(); }
    }
}
