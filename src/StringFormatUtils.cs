/*
 * Caches zero-padded digit strings so a repeated number returns its stored string. Number00 keeps
 * two digits, Number0 one; Init00 fills 0 to 99 unless 99 exists.
 */
using System.Collections.Generic;

public class StringFormatUtils
{
    static Dictionary<int, string> dictNumbers0 = new Dictionary<int, string>();
    static Dictionary<int, string> dictNumbers00 = new Dictionary<int, string>();

    static string _format0 = "{0:D1}";
    static string _format00 = "{0:D2}";

    public static void Init00()
    {
        if (!dictNumbers00.ContainsKey(99))
        {
            for (int i = 0; i < 100; i++)
            {
                dictNumbers00[i] = string.Format(_format00, i);
            }
        }
    }

    public static string Number00(int number)
    {
        // Example: 1234 becomes 34, giving "34"; C# remainder keeps the sign, so -5 stays -5 and
        // gives "-05".
        number %= 100;
        if (!dictNumbers00.ContainsKey(number))
        {
            //这里我们选择开销比较大的string.Format一次，生成一次后cache起来，
            //使用string.Format可以忽略由于溢出带来的扩展问题
            dictNumbers00[number] = string.Format(_format00, number);
        }
        return dictNumbers00[number];
    }


    public static string Number0(int number)
    {
        number %= 10;

        if (!dictNumbers0.ContainsKey(number))
        {
            dictNumbers0[number] = string.Format(_format0, number);
        }
        return dictNumbers0[number];
    }
}
