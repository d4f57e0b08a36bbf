using System.Text;

namespace CYSANIX.DataAssistant.Filters
{
    public static class StringIsNum
    {
        // Оставляет в строке только цифры (и минус в начале, если negative), не длиннее maxLength;
        // cursor сдвигается на число удалённых перед ним символов
        public static string FilterInt(string text, ref int cursor, int maxLength, bool negative)
        {
            var result = new StringBuilder();
            var position = cursor;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] >= '0' && text[i] <= '9' || negative && text[i] == '-' && result.Length == 0)
                    result.Append(text[i]);
                else if (i < position)
                    cursor--;
            }

            if (result.Length > maxLength)
                result.Length = maxLength;

            if (cursor > result.Length)
                cursor = result.Length;

            return result.ToString();
        }
    }
}
