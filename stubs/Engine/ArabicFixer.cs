// Replacement for the ArabicSupport library: ArabicFixer.Fix gives each Arabic or Persian letter its
// presentation form by its neighbours and orders each line for left-to-right drawing. Own code,
// from the Unicode tables (Arabic Presentation Forms-A and -B).
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        const char Lam = '\u0644', Tatweel = '\u0640';

        // letter -> its isolated form; the final, initial and medial forms follow it in that order.
        static readonly Dictionary<char, char> isolated = new Dictionary<char, char>();
        // letter -> how many forms it has: 1 joins no neighbour, 2 only the one before, 4 both.
        static readonly Dictionary<char, int> count = new Dictionary<char, int>();
        // alef after lam -> the isolated lam-alef ligature; the final form follows it.
        static readonly Dictionary<char, char> lamAlef = new Dictionary<char, char>
        {
            { '\u0622', '\uFEF5' }, { '\u0623', '\uFEF7' }, { '\u0625', '\uFEF9' }, { '\u0627', '\uFEFB' }
        };

        static ArabicFixer()
        {
            // U+0621..U+063A, then U+0641..U+064A, take consecutive forms from U+FE80.
            char form = '\uFE80';
            Add('\u0621', "12222424244444222244444444", ref form);
            Add('\u0641', "4444444224", ref form);
            // The Persian letters in Presentation Forms-A.
            char[,] persian = { { '\u067E', '\uFB56' }, { '\u0686', '\uFB7A' }, { '\u0698', '\uFB8A' },
                { '\u06A9', '\uFB8E' }, { '\u06AF', '\uFB92' }, { '\u06CC', '\uFBFC' } };
            for (int i = 0; i < persian.GetLength(0); i++)
            {
                isolated[persian[i, 0]] = persian[i, 1];
                count[persian[i, 0]] = persian[i, 0] == '\u0698' ? 2 : 4;
            }
        }

        static void Add(char first, string counts, ref char form)
        {
            for (int i = 0; i < counts.Length; i++)
            {
                isolated[(char)(first + i)] = form;
                count[(char)(first + i)] = counts[i] - '0';
                form += (char)(counts[i] - '0');
            }
        }

        public static string Fix(string text, bool showTashkeel, bool useHinduNumbers)
        {
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
                lines[i] = Reverse(Shape(lines[i], showTashkeel, useHinduNumbers));
            return string.Join("\n", lines);
        }

        static bool IsHaraka(char c) { return (c >= '\u064B' && c <= '\u0652') || c == '\u0670'; }

        static bool JoinsBefore(char c) { return c == Tatweel || (count.ContainsKey(c) && count[c] >= 2); }

        static bool JoinsAfter(char c) { return c == Tatweel || (count.ContainsKey(c) && count[c] == 4); }

        static string Shape(string line, bool showTashkeel, bool useHinduNumbers)
        {
            List<char> chars = new List<char>();
            foreach (char c in line)
            {
                if (IsHaraka(c) && !showTashkeel) continue;
                chars.Add(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + '\u0660') : c);
            }
            StringBuilder shaped = new StringBuilder();
            for (int i = 0; i < chars.Count; i++)
            {
                char c = chars[i];
                if (!isolated.ContainsKey(c))
                {
                    shaped.Append(c);
                    continue;
                }
                int before = Neighbour(chars, i, -1), after = Neighbour(chars, i, 1);
                bool joinBefore = count[c] >= 2 && before >= 0 && JoinsAfter(chars[before]);
                if (c == Lam && after >= 0 && lamAlef.ContainsKey(chars[after]))
                {
                    shaped.Append((char)(lamAlef[chars[after]] + (joinBefore ? 1 : 0)));
                    i = after;
                    continue;
                }
                bool joinAfter = count[c] == 4 && after >= 0 && JoinsBefore(chars[after]);
                shaped.Append((char)(isolated[c] + (joinBefore && joinAfter ? 3 : joinAfter ? 2 : joinBefore ? 1 : 0)));
            }
            return shaped.ToString();
        }

        // The next letter that way, over any harakat; -1 where there is none.
        static int Neighbour(List<char> chars, int i, int step)
        {
            for (i += step; i >= 0 && i < chars.Count; i += step)
                if (!IsHaraka(chars[i])) return i;
            return -1;
        }

        static bool KeepsOrder(char c) { return char.IsDigit(c) || (char.IsLetter(c) && c < '\u0590'); }

        // Right to left into left to right: the line reversed, runs of Latin letters and digits kept
        // in their own order, brackets mirrored.
        static string Reverse(string line)
        {
            const string brackets = "()[]{}<>";
            StringBuilder reversed = new StringBuilder();
            for (int i = line.Length - 1; i >= 0; i--)
            {
                if (KeepsOrder(line[i]))
                {
                    int start = i;
                    while (start > 0 && KeepsOrder(line[start - 1])) start--;
                    reversed.Append(line, start, i - start + 1);
                    i = start;
                }
                else
                {
                    int b = brackets.IndexOf(line[i]);
                    reversed.Append(b < 0 ? line[i] : brackets[b ^ 1]);
                }
            }
            return reversed.ToString();
        }
    }
}
