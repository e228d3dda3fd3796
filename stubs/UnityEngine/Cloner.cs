// Stand-in only: Instantiate's copying, done the way Unity's serializer copies a hierarchy or an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// 複製を作る。GameObject(やコンポーネント)なら階層ごと写し、シーンに置いてライフサイクルを始める
        /// </summary>
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)original).gameObject;
            EngineHost.Hold(true);
            GameObject root;
            try
            {
                root = CopyTree(source, map);
                foreach (var pair in map.Where(pair => pair.Key is Component).ToList()) CopyFields(pair.Key, pair.Value, map);
                root.name = source.name + "(Clone)";
                var t = root.transform;
                if (worldPositionStays)
                    (t.localPosition, t.localRotation, t.localScale) = (source.transform.position, source.transform.rotation, source.transform.lossyScale);
                t.SetParent(parent, worldPositionStays);
            }
            finally
            {
                EngineHost.Hold(false);
            }
            EngineHost.Refresh(root);
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
            map[source] = copy;
            foreach (var c in source.components)
                map[c] = c.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(c.GetType(), false);
            foreach (Transform child in source.transform) CopyTree(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        /// <summary>
        /// シリアライズされるフィールドを写す
        /// </summary>
        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var type = source.GetType(); type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(field)) field.SetValue(target, Copy(field.GetValue(source), field.FieldType, map));
        }

        /// <summary>
        /// Unity がシリアライズするフィールド: 公開か [SerializeField](エンジンの型は全部)で、readonly/[NonSerialized] でなく、型がシリアライズできる
        /// </summary>
        internal static bool IsSerialized(FieldInfo field) =>
            !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute)) && IsSerializable(field.FieldType)
            && (field.IsPublic || field.IsDefined(typeof(SerializeField)) || field.DeclaringType.Assembly == typeof(Object).Assembly);

        /// <summary>
        /// Unlike Unity's serializer, which skips nested containers, a list or array of lists or
        /// arrays passes here through the recursion on the element type and is deep-copied.
        /// </summary>
        private static bool IsSerializable(Type type) =>
            typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type) || IsPlain(type)
            || (ElementType(type) is Type element ? IsSerializable(element)
                : type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType
                  && !typeof(Delegate).IsAssignableFrom(type) && type.Namespace?.StartsWith("System") != true);

        /// <summary>
        /// 値のまま写せる型: 数値、列挙、文字列、Unity の構造体
        /// </summary>
        private static bool IsPlain(Type type) =>
            type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Assembly == typeof(Object).Assembly);

        private static Type ElementType(Type type) =>
            type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;

        /// <summary>
        /// 値を写す: Object の参照は複製の中を指していれば付け替え、配列・リスト・[Serializable] の型は深く写す
        /// </summary>
        private static object Copy(object value, Type type, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                // A null field stays null in the clone; Unity's serializer cannot hold null for a
                // [Serializable] class, list or array field, so a clone made by Unity gets an
                // empty instance or an empty list there instead.
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case UnityEventBase e:
                    return e.Clone(target => target is Object obj && map.TryGetValue(obj, out var m) ? m : target);
            }
            if (IsPlain(type)) return value;
            if (ElementType(type) is Type element)
            {
                var items = ((IList)value).Cast<object>().Select(item => Copy(item, element, map)).ToList();
                var list = type.IsArray ? Array.CreateInstance(element, items.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < items.Count; i++)
                    if (type.IsArray) list[i] = items[i];
                    else list.Add(items[i]);
                return list;
            }
            var copy = type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
