/*
 * A UI Text whose text getter returns the stored string rebuilt as laid out. The cached text
 * generator wraps it at the current rect size, each wrapped line gets LineEnding appended unless
 * it already ends in a line break, and the joined result goes through RtlFix. The setter and
 * BaseText use the stored string unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using RTL.Utils;

namespace RTL.Components
{
    [AddComponentMenu("UI/Hybrid RtlText")]
    public class HybridRtlText : Text
    {
        //for line endings
        protected char LineEnding = '\n';

        public string BaseText
        {
            get
            {
                return base.text;
            }
        }

        public override string text
        {
            get
            {
                var fullText = base.text;

                cachedTextGenerator.Populate(fullText, GetGenerationSettings(rectTransform.rect.size));

                // Returns null if the generator's lines are not a List<UILineInfo>.
                var lines = cachedTextGenerator.lines as List<UILineInfo>;

                if (lines == null)
                    return null;

                var joinedText = string.Empty;

                for (var i = 0; i < lines.Count; ++i)
                {
                    if (i < lines.Count - 1)
                    {
                        //finding line text binds
                        var startCharIndex = lines[i].startCharIdx;
                        // Example: for lines starting at 0 and 12, the first line takes characters
                        // 0–11, then '\n' is added unless character 11 is '\n' or '\r'.
                        var length = lines[i + 1].startCharIdx - lines[i].startCharIdx;

                        //adding to overall text
                        joinedText += fullText.Substring(startCharIndex, length);

                        //add line ending if needed
                        if (joinedText.Length > 0 && joinedText[joinedText.Length - 1] != '\n' && joinedText[joinedText.Length - 1] != '\r')
                            joinedText += LineEnding;
                    }
                    else
                    {
                        //for the last line, the text is the rest of the text after the start character
                        joinedText += fullText.Substring(lines[i].startCharIdx);
                    }
                }
                return joinedText.RtlFix();
            }

            set { base.text = value; }
        }
    }
}
