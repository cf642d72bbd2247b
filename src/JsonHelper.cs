/*
 * Converts arrays to and from JSON with Unity's JsonUtility by wrapping each array in a
 * serializable object whose Items field holds it.
 */
using System;
using UnityEngine;

namespace Obravan.KeybindsGalore
{
    public static class JsonHelper
    {
        public static T[] FromJson<T>(string json)
        {
            // The input must be an object with an Items key, so {"Items":[1,2]} read as int gives
            // [1,2].
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.Items;
        }

        public static string ToJson<T>(T[] array)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(T[] array, bool prettyPrint)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.Items = array;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }

        [Serializable]
        private class Wrapper<T>
        {
            public T[] Items;
        }
    }
}
