/*
 * Caches enum-to-string and string-to-enum conversions for each enum type T. The caches fill
 * lazily on first use and are replaced with empty ones when a scene is hidden.
 */
using System;
using System.Collections.Generic;

namespace NBase.NObject
{
    /// <summary>
    /// 列挙型変換群
    /// </summary>
    public static class EnumParser<T>
    {
        /// <summary>
        /// Starting capacity is half the name count, rounded up. For example, 7 names give 4.
        /// </summary>
        static EnumParser()
        {
            var names = Enum.GetNames(typeof(T));
            enum2string = new Dictionary<int, string>((names.Length + 1) / 2);
            string2enum = new Dictionary<string, T>((names.Length + 1) / 2);

            // シーン遷移でキャッシュをクリア
            Fader.onSceneHidden += OnSceneHidden;
        }
        /// <summary>
        /// The new caches get capacity equal to the full name count, unlike the half size used at
        /// first.
        /// </summary>
        public static void OnSceneHidden()
        {
            var names = Enum.GetNames(typeof (T));
            enum2string = new Dictionary<int, string>(names.Length);
            string2enum = new Dictionary<string, T>(names.Length);

        }
        /// <summary>
        /// 列挙型の値を文字列に変換
        /// </summary>
        /// <param name="value">列挙型の値</param>
        /// <returns>変換した文字列</returns>
        public static string ToString(int value, T type)
        {
            // The cache is keyed by value, and the string comes from the type argument on the
            // first call. Later calls with the same value return that first string.
            string enumString;
            if (enum2string.TryGetValue(value, out enumString))
            {
                return enumString; // キャッシュに登録されてあったのでリターン
            }
            enumString = type.ToString(); // 文字列の生成
            enum2string.Add(value, enumString); // キャッシュに登録
            return enumString;
        }

        /// <summary>
        /// 文字列を列挙型の値に変換
        /// </summary>
        /// <param name="typeString">列挙型の文字列</param>
        /// <returns>変換した列挙型の値</returns>
        public static T FromString(string typeString)
        {
            T type;
            if (string2enum.TryGetValue(typeString, out type))
            {
                return type; // キャッシュに登録されてあったのでリターン
            }
            // Enum.Parse throws for an unknown name and is case-sensitive here. A failed parse
            // caches nothing.
            type = (T)Enum.Parse(typeof(T), typeString); // 列挙型の値に変換
            string2enum.Add(typeString, type); // キャッシュに登録
            return type;
        }

        private static Dictionary<int, string> enum2string; // 列挙型->文字列のキャッシュ
        private static Dictionary<string, T> string2enum; // 文字列->列挙型のキャッシュ
    }
}
