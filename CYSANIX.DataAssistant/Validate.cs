using System.Text.RegularExpressions;

namespace CYSANIX.DataAssistant.Validate
{
    public static class StringIsNum
    {
        // Строка - целое число из цифр; negative - допускается минус в начале
        public static bool Validate(string text, bool negative)
        {
            return text != null && Regex.IsMatch(text, negative ? "^-?[0-9]+$" : "^[0-9]+$");
        }

        // Строка - целое число в пределах [min, max]
        public static bool ValidateInterval(string text, int min, int max)
        {
            return Validate(text, min < 0) && int.TryParse(text, out int value) && value >= min && value <= max;
        }
    }
}
