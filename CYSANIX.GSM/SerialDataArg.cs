using System;
using System.Text;

namespace CYSANIX.GSM
{
    /// <summary>
    /// Подробное описание транзакции по COM порте
    /// </summary>
    public class SerialDataArg
    {
        /// <summary>
        /// Тип транзации
        /// </summary>
        public DataThreadType Type { get; internal set; }

        /// <summary>
        /// Переданное значение ввиде массива байтов
        /// </summary>
        public byte[] Bytes { get; internal set; } = new byte[0];

        /// <summary>
        /// Переданное значение, преобразованное в строку ASCII
        /// </summary>
        public string Message { get; internal set; } = String.Empty;
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Ттп трназации</param>
        /// <param name="value">Массив байтов</param>
        internal SerialDataArg(DataThreadType type, byte[] value)
        {
            this.Type = type;
            // The array is stored by reference, not copied. Later changes to it show in Bytes,
            // while Message keeps the text decoded here.
            this.Bytes = value;
            // ASCII turns every byte above 0x7F into '?', so Message may not map back to Bytes.
            this.Message = Encoding.ASCII.GetString(value);
        }
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Ттп трназации</param>
        /// <param name="value">Строковое значение</param>
        internal SerialDataArg(DataThreadType type, string value)
        {
            this.Type = type;
            // Characters outside ASCII become '?' in Bytes, while Message keeps the original
            // string.
            this.Bytes = Encoding.ASCII.GetBytes(value);
            this.Message = value;
        }
    }
}
