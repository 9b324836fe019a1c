// Stand-in for the ArabicSupport plug-in (ArabicFixer): joins Arabic letters into their Presentation Forms-B shapes and reverses each line for left-to-right display.
using System.Text;

namespace ArabicSupport {
	public class ArabicFixer {
		// Shapes of U+0621..U+063A then U+0641..U+064A, in the order of their forms from U+FE80:
		// 1 = isolated only (hamza), 2 = isolated, final (joins only to the letter before), 4 = isolated, final, initial, medial.
		const string forms = "12222424244444222244444444" + "4444444224";
		const string alefs = "\u0622\u0623\u0625\u0627";

		public static string Fix(string str, bool showTashkeel, bool useHinduNumbers) {
			if (string.IsNullOrEmpty(str)) {
				return str;
			}
			string[] lines = str.Split('\n');
			for (int l = 0; l < lines.Length; l++) {
				lines[l] = Reverse(Shape(lines[l], showTashkeel, useHinduNumbers));
			}
			return string.Join("\n", lines);
		}

		static int Index(char c) {
			if (c >= '\u0621' && c <= '\u063A') return c - 0x621;
			if (c >= '\u0641' && c <= '\u064A') return c - 0x641 + 26;
			return -1;
		}

		static bool Harakah(char c) { return c >= '\u064B' && c <= '\u0652'; }

		static bool JoinsNext(char c) { return c == '\u0640' || (Index(c) >= 0 && forms[Index(c)] == '4'); }

		static bool JoinsPrevious(char c) { return c == '\u0640' || Index(c) > 0; }

		static int First(int index) {
			int form = 0xFE80;
			for (int k = 0; k < index; k++) form += forms[k] - '0';
			return form;
		}

		static string Shape(string line, bool showTashkeel, bool useHinduNumbers) {
			StringBuilder src = new StringBuilder();
			foreach (char c in line) {
				if (Harakah(c) && !showTashkeel) continue;
				src.Append(useHinduNumbers && c >= '0' && c <= '9' ? (char)(c - '0' + 0x660) : c);
			}
			StringBuilder shaped = new StringBuilder();
			char previous = ' ';
			for (int i = 0; i < src.Length; i++) {
				char c = src[i];
				int index = Index(c);
				if (index < 0) {
					shaped.Append(c);
					if (!Harakah(c)) previous = c;
					continue;
				}
				int n = i + 1;
				while (n < src.Length && Harakah(src[n])) n++;
				char next = n < src.Length ? src[n] : ' ';
				bool before = JoinsNext(previous);
				if (c == '\u0644' && alefs.IndexOf(next) >= 0) {
					shaped.Append((char)(0xFEF5 + 2 * alefs.IndexOf(next) + (before ? 1 : 0)));
					shaped.Append(src.ToString(i + 1, n - i - 1));
					previous = next;
					i = n;
					continue;
				}
				int count = forms[index] - '0';
				bool after = count == 4 && JoinsPrevious(next);
				shaped.Append((char)(First(index) + (count == 1 ? 0 : before && after ? 3 : after ? 2 : before ? 1 : 0)));
				previous = c;
			}
			return shaped.ToString();
		}

		static bool Ltr(char c) { return c < '\u0590' ? char.IsLetterOrDigit(c) || c == '$' : c >= '\u0660' && c <= '\u0669'; }

		static bool Rtl(char c) { return (c >= '\u0590' && c <= '\u08FF' && !Ltr(c)) || (c >= '\uFB1D' && c <= '\uFEFC'); }

		static string Reverse(string line) {
			StringBuilder reversed = new StringBuilder();
			int i = line.Length - 1;
			while (i >= 0) {
				if (!Ltr(line[i])) {
					int k = i;
					while (k > 0 && Harakah(line[k])) k--;
					reversed.Append(line[k] == '(' ? ')' : line[k] == ')' ? '(' : line[k]).Append(line, k + 1, i - k);
					i = k - 1;
					continue;
				}
				int end = i;
				while (i >= 0 && !Rtl(line[i])) {
					int j = i;
					while (j >= 0 && !Ltr(line[j]) && !Rtl(line[j])) j--;
					if (j < 0 || !Ltr(line[j])) break;
					i = j - 1;
				}
				reversed.Append(line, i + 1, end - i);
			}
			return reversed.ToString();
		}
	}
}
