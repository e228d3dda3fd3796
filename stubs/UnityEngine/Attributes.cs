// Stand-in for Unity's script attributes.
using System;

namespace UnityEngine
{
    /// <summary>
    /// 非公開のフィールドもシリアライズする(Instantiate で写す)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    /// <summary>
    /// インスペクターに出さない(シリアライズには影響しない)
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// 付けたコンポーネントを AddComponent すると、先に要るコンポーネントを付ける
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }
}
