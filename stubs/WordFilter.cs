// 替身: 敏感字过滤库 (WordFilter), 用自己的一小张词表, 每个字换成一个屏蔽字符。
public static class WordFilter
{
    private static readonly string[] words = { "赌博", "毒品", "色情", "诈骗", "fuck", "shit" };

    public static void filter(string input, out string output, int level, bool skipSpace, bool ignoreCase, string mask)
    {
        output = input;
        foreach (string word in words)
        {
            output = System.Text.RegularExpressions.Regex.Replace(output, System.Text.RegularExpressions.Regex.Escape(word), m => new string(mask[0], m.Length), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }
    }
}
