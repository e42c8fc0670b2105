/*
 * Checks whole strings against a fixed set of character-class patterns chosen by RegexType. Each
 * pattern is built once per instance into regexTree. IsRegular rejects null or empty text and
 * unknown types before calling IsMatch.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace NBase.NObject
{
    public class StringRegular
    {
        public enum RegexType
        {
            // [0 ~ 9]
            Number = 1,
            // [a ~ z]
            English,
            // [가 ~ 힣]
            KoreanComplete,
            // [ㄱ ~ ㅎ] + [ㅏ ~ ㅣ]
            KoreanNotComplete,
            // [一 ~ 龥]
            Chinese,
            // [_]
            DefaultSpecialString,
            // [Ex: !, @, #, $, %, ^, &, *, (, )]
            SpecialString,
            // [ ]
            Space,
            // [a ~ z] or [A ~ Z] or [0 ~ 9] or [가 ~ 힣]
            KoreanName,
            // [a ~ z] or [a ~ z] or [0 ~ 9] or [가 ~ 힣] or [一 ~ 龥]
            MIX,
            // [a ~ z] or [a ~ z] or [0 ~ 9]
            MIX_English_Number
                
        }
        private Dictionary<RegexType,System.Text.RegularExpressions.Regex > regexTree = 
            new Dictionary<RegexType,System.Text.RegularExpressions.Regex >();

        public StringRegular()
        {
            // The ^...$ patterns require every character to be in the class; $ also accepts one
            // trailing newline, so "123\n" passes Number.
            this.regexTree.Add(RegexType.Number, new System.Text.RegularExpressions.Regex("^[0-9]*$"));
            // Both cases are accepted here, as they are in the mixed patterns below.
            this.regexTree.Add(RegexType.English, new System.Text.RegularExpressions.Regex("^[a-zA-Z]*$"));
            this.regexTree.Add(RegexType.KoreanComplete, new System.Text.RegularExpressions.Regex("^[가-힣]*$"));
            this.regexTree.Add(RegexType.KoreanNotComplete, new System.Text.RegularExpressions.Regex("^[ㄱ-ㅣ]*$"));
            this.regexTree.Add(RegexType.Chinese, new System.Text.RegularExpressions.Regex("^[一-龥]*$"));

            // Matches text with no letter, decimal digit, connector punctuation such as _, or
            // modifier letter: "!@#" passes, "a!" fails.
            this.regexTree.Add(RegexType.SpecialString, new System.Text.RegularExpressions.Regex("^[^\\p{Ll}\\p{Lu}\\p{Lt}\\p{Lo}\\p{Nd}\\p{Pc}\\p{Lm}]*$"));
            this.regexTree.Add(RegexType.DefaultSpecialString, new System.Text.RegularExpressions.Regex("^[_]*$"));
            // Unanchored, so it is true for any text that contains a space anywhere.
            this.regexTree.Add(RegexType.Space, new System.Text.RegularExpressions.Regex(" "));

            // Ends in \z instead of $, so unlike the other patterns a trailing newline fails.
            this.regexTree.Add(RegexType.KoreanName, new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9가-힣]*\\z"));
            this.regexTree.Add(RegexType.MIX, new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9가-힣一-龥]*$"));
            this.regexTree.Add(RegexType.MIX_English_Number, new System.Text.RegularExpressions.Regex("^[a-zA-Z0-9]*$"));

        }

        public bool IsNameRegular(string name)
        {
            return this.IsRegular(RegexType.KoreanName, name);
        }
        public bool IsRegular(RegexType regexType, string text)
        {
            // Empty text is rejected here even though every * pattern would match it.
            if (string.IsNullOrEmpty(text) == true)
            {
                return false;
            }

            System.Text.RegularExpressions.Regex regex;
            // RegexType starts at 1, so default(RegexType) has no entry and returns false here.
            if (this.regexTree.TryGetValue(regexType, out regex) == false)
            {
                return false;
            }

            return regex.IsMatch(text);
        }


    
    }
}
