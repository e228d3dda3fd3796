// Stand-in for UnityEngine.ParticleSystem: it counts the particles it is told to emit and draws none.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// 模擬用: これまでに出した粒の数
        /// </summary>
        [field: System.NonSerialized]
        public int emitted { get; private set; }

        public void Emit(int count) => emitted += count;
    }
}
