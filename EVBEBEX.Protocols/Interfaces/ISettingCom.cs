using System.IO.Ports;

namespace EVBEBEX.Protocols.Interfaces
{
    /// <summary>
    /// Serial-port transport. Only the line format can be set here, that is Handshake, Parity,
    /// DataBits, StopBits and DtrEnable. Port, speed, buffer sizes and timeouts are read-only
    /// through this interface.
    /// </summary>
    public interface ISettingCom
    {
        /// <summary>
        /// Статус выполнения операций с COM портом
        /// </summary>
        event ComStatusHandler ComStatus;

        /// <summary>
        /// Порт для обмена данными, например "COM1"
        /// </summary>
        string ComPort { get; }
        /// <summary>
        /// Cкорость обмена в бодах, это так же может быть 9600, 14400, 56000 или любое другое стандартное значение. 
        /// </summary>
        int ComSpeed { get; }
        /// <summary>
        /// Длина буфера (размер внутреннего входного буфера)       
        /// </summary>
        int BufferInput { get; }
        /// <summary>
        /// Длина буфера (размер внутреннего выходного буфера)
        /// </summary>
        int BufferOutput { get; }
        /// <summary>
        /// Таймаут ожидания приема данных
        /// </summary>
        int ReadTimeout { get; }
        /// <summary>
        /// Таймаут ожидания отправки данных
        /// </summary>
        int WriteTimeout { get; }
        /// <summary>
        /// Статус порта
        /// </summary>
        bool IsListening { get; }
        Handshake Handshake { get; set; }
        Parity Parity { get; set; }
        int DataBits { get; set; }
        StopBits StopBits { get; set; }
        bool DtrEnable { get; set; }

        
        void Send(byte[] data);
        void Start();
        /// <summary>
        /// Takes the port name and baud rate, for example "COM1" and 9600.
        /// </summary>
        void Start(string port, int speed);
        void Stop();

    }
}
