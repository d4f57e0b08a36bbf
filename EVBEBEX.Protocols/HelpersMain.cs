using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Runtime.CompilerServices;

namespace EVBEBEX.Protocols
{
    public static class HelpersMain
    {
        /// <summary>
        /// Удаляет незначащие 0 из строкового представления числа
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NullDelete(this string value)
        {
            // "007" gives "7", and "000" or "" gives "0". A null value throws
            // NullReferenceException.
            string result = value.TrimStart('0');
            if (string.IsNullOrWhiteSpace(result))
            {
                return "0"; // не должно обнуляться
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// Вводит незначащие нули в строковое представление числа
        /// </summary>
        /// <param name="value">Строковое представление числа</param>
        /// <param name="len">до какой длины вводить!!!</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NullAdd(string value, int len)
        {
            // Pads on the left to len, and keeps the leftmost len characters of longer input.
            // ("7",3) gives "007", ("12345",3) gives "123".
            string result = value.PadLeft(len, '0');
            if (result.Length <= len)
            {
                return result;
            }
            else
            {
                return result.Substring(0, len);
            }
        }

        /// <summary>
        /// Определяет, является ли последовательность шестнадцатеричным числом, и при истинности, конвертирует его в 8-ми разрядный строковый формат
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<bool, string> NumIsHex(this string value)
        {
            long result;
            // Parses hex and returns it as a decimal string: "1F" gives "31". More than 8 digits
            // keeps the first 8. A "0x" prefix fails and the input comes back unchanged.
            if (long.TryParse(value, NumberStyles.HexNumber, null, out result))
            {
                string rt = (result.ToString().Length <= 8) ? result.ToString() : result.ToString().Substring(0, 8);
                return Tuple.Create(true, rt);
            }
            else
            {
                return Tuple.Create(false, value);
            }
        }

        #region Функции конвертации байтов в Hex
        /// <summary>
        /// Конвертирует строку символов Hex в массив байт
        /// </summary>
        /// <param name="value">Строка Hex символов</param>
        /// <returns>Массив байт</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] HextToBytes(string value)
        {
            // Reads pairs of hex characters: "0A1F" gives {0x0A,0x1F}. Odd-length input throws on
            // the last pair.
            return Enumerable.Range(0, value.Length)
                            .Where(x => (x % 2 == 0))
                            .Select(y => Convert.ToByte(value.Substring(y, 2), 16))
                            .ToArray();
        }

        /// <summary>
        /// Конвертирует массив байт в строку символов Hex
        /// </summary>
        /// <param name="value">Массив байт</param>
        /// <returns>Строка Hex символов</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string BytesToHex(byte[] value)
        {
            // Uppercase with no separators: {0x0A,0xFF} gives "0AFF".
            return BitConverter.ToString(value).Replace("-", string.Empty);
        }
        #endregion

        #region Конвертация дес. хекс.
        /// <summary>
        /// Конвертация в 16-ричный
        /// </summary>
        /// <param name="value">Параметр должен быть представим в виде числа</param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IntToHex(string value)
        {
            try
            {
                // "255" gives "FF". Input that is not an int comes back unchanged.
                int intValue = int.Parse(value);
                return intValue.ToString("X");
            }
            catch
            {
                return value;
            }
        }

        /// <summary>
        /// Конвертация в 16-ричный
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string IntToHex(int value)
        {
            return value.ToString("X");
        }

        /// <summary>
        /// Конвертация из 16-ричного в десятичный
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int HexToInt(string value)
        {
            try
            {
                // Returns -1 on failure. "FFFFFFFF" also parses to -1.
                return int.Parse(value, NumberStyles.HexNumber);
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        // замена символов
        // если вместо E то "1"
        // если R то 3
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string AdemcoCodeReplace(string value)
        {
            // Only the first character is replaced: "E12" gives "112", "R05" gives "305". An empty
            // string throws.
            return (value.Substring(0, 1).Replace("E", "1").Replace("R", "3")) + (value.Substring(1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetSerialPorts()
        {
            List<string> output = new List<string>(SerialPort.GetPortNames());
            // Ordinal string sort, so "COM10" comes before "COM2".
            output.Sort();
            return output;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetFreeSerialPorts()
        {
            List<string> output = new List<string>();
            var serialPort = new SerialPort();

            foreach (var portName in GetSerialPorts())
            {
                try
                {
                    // PortName can only be changed while the port is closed, so each opened port
                    // must be closed before the next iteration.
                    serialPort.PortName = portName;
                    serialPort.Open();
                    // A port counts as free only if Open succeeds. Ports that throw are skipped.
                    output.Add(portName);
                    serialPort.Close();
                }
                catch
                {
                }
            }
            serialPort.Dispose();
            output.Sort();
            return output;
        }
    }
}
